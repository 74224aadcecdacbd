using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    // Ad event arguments fired when an ad has failed to load.
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Text describing why the ad failed, set by whoever raises the event.
        /// </summary>
        public string Message
        {
            get;
            set;
        }
    }
}
