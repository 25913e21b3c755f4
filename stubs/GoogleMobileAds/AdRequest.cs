// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): an ad request; the stand-in's ads ignore its targeting.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public Builder AddExtra(string key, string value) { return this; }

            public Builder TagForChildDirectedTreatment(bool tag) { return this; }

            public AdRequest Build() { return new AdRequest(); }
        }
    }
}
