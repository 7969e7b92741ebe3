// Stand-in for the Google Mobile Ads plug-in: no ad service here. Ads load at once, and an ad
// that is shown or taken down prints one line saying so. A rewarded video that is shown counts
// as watched to its end and hands over the reward set below, as the ad unit would be set up.
using System;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId) { }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class BannerView
    {
        readonly AdPosition position;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }
        public void LoadAd(AdRequest request) => Console.WriteLine("Ad: banner shown at the " + position);
        public void Destroy() => Console.WriteLine("Ad: banner taken down");
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("Ad: interstitial shown");
            loaded = false;
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class RewardBasedVideoAd
    {
        /// <summary>What every rewarded video gives.</summary>
        public static Reward reward = new Reward { Type = "balls", Amount = 5 };
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        bool loaded;
        public event EventHandler<Reward> OnAdRewarded;
        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;
        public bool IsLoaded() => loaded;

        public void Show()
        {
            Console.WriteLine("Ad: rewarded video shown");
            loaded = false;
            OnAdRewarded?.Invoke(this, reward);
        }
    }
}
