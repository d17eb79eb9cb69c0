using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Event arguments passed when an banner ad fails to load.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// A message describing the cause of the failure.
        /// </summary>
        public string Message { get; set; }
    }
}
