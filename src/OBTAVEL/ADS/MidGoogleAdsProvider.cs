/*
 * Configures the Google provider for the mid tier: it tags the provider as AdNetwork.MidGoogle and
 * points the base's settings lookup at the MIDGAD banner and interstitial keys.
 */
using UnityEngine;

namespace OBTAVEL.ADS
{
    public class MidGoogleAdsProvider : GoogleAdsProvider
    {
        private const string banner_param = "MIDGAD_BANNER_ID";
        private const string interstitial_param = "MIDGAD_INTERSTITIAL_ID";

        /// <summary>
        /// Returned as is by GetNecessaryParams.
        /// </summary>
        private string[] necessary_params = new string[] { banner_param, interstitial_param };

        private AdNetwork net = AdNetwork.MidGoogle;

        public override AdNetwork GetNetworkType() { return net; }

        protected override string GetBannerParam()
        {
            return banner_param;
        }

        protected override string GetInterstitialParam()
        {
            return interstitial_param;
        }

        public override string[] GetNecessaryParams()
        {
            return necessary_params;
        }
    }
}
