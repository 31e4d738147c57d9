using UnityEngine;
using System.Collections;
#if UNITY_IOS
using AudienceNetwork;
#endif

public class CAFacebookRewardedVideo : AdNetwork
{
	#region private variables
    #if UNITY_IOS
    private RewardedVideoAd rewardedVideoAd;
    #endif
	#endregion

	#region public API

	public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
    	myProfiler = new CodeProfiler();
        isInitialized = true;
        yield return "success";
    }

	public override void requestAd(PlaceholderName placeholder = PlaceholderName.None)
	{
        #if UNITY_IOS
        if (this.rewardedVideoAd != null)
        {
            this.rewardedVideoAd.Dispose();
        }

        this.rewardedVideoAd = new RewardedVideoAd(adIDs["adUnitID"]);
        this.rewardedVideoAd.Register(ConsoliAds.Instance.gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        this.rewardedVideoAd.RewardedVideoAdDidLoad = this.HandleRewardedVideoAdDidLoad;
        this.rewardedVideoAd.RewardedVideoAdDidFailWithError = this.HandleRewardedVideoAdDidFailWithError;
        this.rewardedVideoAd.RewardedVideoAdWillLogImpression = this.HandleRewardedVideoAdWillLogImpression;
        this.rewardedVideoAd.RewardedVideoAdDidClick = this.HandleRewardedVideoAdDidClick;
        this.rewardedVideoAd.RewardedVideoAdDidClose = this.HandlerewardedVideoAdDidClose;
        // Initiate a request to load an ad.
        this.rewardedVideoAd.LoadAd();
        isAdLoaded = RequestState.Requested;
        #endif
	}

	public override bool showAd()
    {
        #if UNITY_IOS
        return this.rewardedVideoAd.Show();
        #else
        return false;
        #endif
    }


    public override bool isAdAvailable (PlaceholderName placeholder = PlaceholderName.None)
	{
		return (isAdLoaded == RequestState.Completed);
	}
	#endregion

    #region Callback handlers
    #if UNITY_IOS
    // Callback handlers for Facebook ad events
    public void HandleRewardedVideoAdDidLoad()
    {
        this.isAdLoaded = RequestState.Completed;
        ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);    
    }

    public void HandleRewardedVideoAdDidFailWithError(string error)
    {
        this.isAdLoaded = RequestState.Failed;
        ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);        
    }

    public void HandleRewardedVideoAdWillLogImpression()
    {
        ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void HandlerewardedVideoAdDidClose()
    {
        ConsoliAds.Instance.onAdClosed(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);    
    }

    public void HandleRewardedVideoAdDidClick()
    {
        ConsoliAds.Instance.onAdClick(AdNetworkName.FACEBOOKREWARDEDVIDEO, AdFormat.REWARDED);    
    }
    #endif
    #endregion
}
