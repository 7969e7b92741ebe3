/*
 * Initializes the mobile ads SDK and preloads an interstitial on start. ManagerGame creates and
 * destroys the bottom banner as overlays open and close, with activo recording whether a banner
 * exists, and calls MuestroInterstitial after eight counted taps.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds;

public class PublicidadAdmob : MonoBehaviour
{
    public ManagerGame mg;

    public bool activo;

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    void Start ()
    {
        string id = "YOUR_ADMOB_APP_ID";
        MobileAds.Initialize(id);

        RequestInterstitial();
    }

    

    public void RequestBanner()
    { 
        string id = null;
        //PRODUCCION
        id = "YOUR_ADMOB_BANNER_ID";
        bannerView = new BannerView(id, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        activo = true;
        
    }

    public void DestroyBanner()
    {
        bannerView.Destroy();
        activo = false;
    }

    private void RequestInterstitial()
    {
        string id = null;
        //PRODUCCION
        id = "YOUR_ADMOB_INTERSTITIAL_ID";
        interstitial = new InterstitialAd(id);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    /// <summary>
    /// Shows the interstitial only if it has loaded, then always starts loading a new one for the
    /// next call.
    /// </summary>
    public void MuestroInterstitial()
    {
        if (this.interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        RequestInterstitial();
    }

}
