// A plain stand-in for the Google Mobile Ads SDK, not the real thing: no network and no ads.
// Each banner and interstitial keeps what it was asked, so that a test can read it.
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public readonly List<string> TestDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                request.TestDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build() => request;
        }
    }

    public class BannerView
    {
        /// <summary>The banner made last.</summary>
        public static BannerView Last;
        public readonly string AdUnitId;
        public readonly AdPosition Position;
        public AdRequest Request;
        public bool Shown, Destroyed;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Position = position;
            Last = this;
        }

        public void LoadAd(AdRequest request) => Request = request;
        public void Show() => Shown = true;
        public void Hide() => Shown = false;
        public void Destroy() => Destroyed = true;
    }

    public class InterstitialAd
    {
        /// <summary>The interstitial made last.</summary>
        public static InterstitialAd Last;
        public readonly string AdUnitId;
        public AdRequest Request;
        public bool Shown, Destroyed;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
            Last = this;
        }

        public void LoadAd(AdRequest request) => Request = request;
        /// <summary>True once a request was loaded.</summary>
        public bool IsLoaded() => Request != null;
        public void Show() => Shown = true;
        public void Destroy() => Destroyed = true;
    }
}
