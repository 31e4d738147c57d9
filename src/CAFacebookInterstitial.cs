using System.Collections;
using UnityEngine;

using Debug = UnityEngine.Debug;
#if UNITY_IOS
using AudienceNetwork;
#endif

public class CAFacebookInterstitial : AdNetwork
{
    #region private variables

    #if UNITY_IOS
    private InterstitialAd interstitialAd;
    #endif

    #endregion

    #region public API
    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
        myProfiler = new CodeProfiler();
        myProfiler.Start(GetType().Name, "initialize", string.Empty);
        isInitialized = true;
        myProfiler.Stop(GetType().Name, "initialize", string.Empty);
        yield return "success";
        
    }

    public override void requestAd(PlaceholderName placeholder = PlaceholderName.None)
    {
        myProfiler.Start(GetType().Name, "requestAd", string.Empty);
        #if UNITY_IOS
        if (this.interstitialAd != null)
        {
            this.interstitialAd.Dispose();
        }
        
        this.interstitialAd = new InterstitialAd(adIDs["adUnitID"]);
        this.interstitialAd.Register(ConsoliAds.Instance.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        this.interstitialAd.InterstitialAdDidLoad = this.HandleInterstitialAdDidLoad;
        this.interstitialAd.InterstitialAdDidFailWithError = this.HandleInterstitialAdDidFailWithError;
        this.interstitialAd.InterstitialAdWillLogImpression = this.HandleInterstitialAdWillLogImpression;
        this.interstitialAd.InterstitialAdDidClick = this.HandleInterstitialAdDidClick;
        this.interstitialAd.InterstitialAdDidClose = this.HandleinterstitialAdDidClose;
        // Initiate a request to load an ad.
        this.interstitialAd.LoadAd();
        isAdLoaded = RequestState.Requested;
        #endif
    }

    public override bool showAd()
    {
        myProfiler.Start(GetType().Name, "showAd", string.Empty);
        #if UNITY_IOS
        return this.interstitialAd.Show();
        #else
        return false;
        #endif
    }

    public override bool isAdAvailable(PlaceholderName placeholder = PlaceholderName.None)
    {
        return (isAdLoaded == RequestState.Completed);
    }

    #endregion

    #region Callback handlers
    #if UNITY_IOS
    // Callback handlers for Facebook ad events

    public void HandleInterstitialAdDidLoad()
    {
        this.isAdLoaded = RequestState.Completed;
        ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);   
    }

    public void HandleInterstitialAdDidFailWithError(string error)
    {
        this.isAdLoaded = RequestState.Failed;
        ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);       
    }

    public void HandleInterstitialAdWillLogImpression()
    {
        ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);   
    }

    public void HandleinterstitialAdDidClose()
    {
        ConsoliAds.Instance.onAdClosed(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);
    }

    public void HandleInterstitialAdDidClick()
    {
        ConsoliAds.Instance.onAdClick(AdNetworkName.FACEBOOKINTERSTITIAL, AdFormat.INTERSTITIAL);   
    }
    #endif
    #endregion
}
