namespace GoogleMobileAds.Api
{
    using System;

    /// <summary> Class that holds the information available in AdFailedToLoad events. </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Cause of the loader failure.
        /// </summary>
        public string Message { get; set; }
    }
}
