// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): a banner loads at once and stays hidden until Show.
using System;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

    public class AdSize
    {
        public int Width { get; private set; }
        public int Height { get; private set; }

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;

        private readonly string adUnitId;
        private readonly AdSize size;
        private readonly AdPosition position;
        private bool loaded, shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            // OnAdLoaded fires inside LoadAd, before it returns; the SDK raises it later, once the
            // ad has loaded over the network.
            if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (!loaded || shown) return;
            shown = true;
            Console.WriteLine("[ad] banner " + adUnitId + " " + size.Width + "x" + size.Height + " shown at " + position);
        }

        public void Hide()
        {
            if (!shown) return;
            shown = false;
            Console.WriteLine("[ad] banner " + adUnitId + " hidden");
        }

        public void Destroy()
        {
            Hide();
            loaded = false;
        }
    }
}
