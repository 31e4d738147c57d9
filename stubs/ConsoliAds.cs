// Stand-in for the ConsoliAds ad SDK: an ad service, not rebuilt. It shows no ads: it prints the ad it
// would show and each callback its network adapters send it. A rewarded video counts as watched at once.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum PlaceholderName { None }

public enum RequestState { Requested, Completed, Failed }

public enum AdNetworkName { FACEBOOKINTERSTITIAL, FACEBOOKREWARDEDVIDEO }

public enum AdFormat { INTERSTITIAL, REWARDED }

public enum AdNetworkNameNative { ADMOBNATIVEAD }

public enum NativeAdPosition { }

public class ConsoliAds : MonoBehaviour
{
	static ConsoliAds instance;

	public static event Action onRewardedVideoAdShownEvent;

	public static ConsoliAds Instance
	{
		get
		{
			if (instance == null)
			{
				var holder = new GameObject("ConsoliAds");
				DontDestroyOnLoad(holder);
				instance = holder.AddComponent<ConsoliAds>();
			}
			return instance;
		}
	}

	public void showBanner() => Debug.Log("Ad: banner");
	public void showInterstitial(int placeholderId) => Debug.Log("Ad: interstitial " + placeholderId);
	public void showExitAd() => Debug.Log("Ad: exit ad");

	public void showRewardedVideo()
	{
		Debug.Log("Ad: rewarded video");
		onRewardedVideoAdShownEvent?.Invoke();
	}

	public void onAdLoadSuccess(AdNetworkName network, AdFormat format) => Report("load success", network, format);
	public void onAdLoadFailed(AdNetworkName network, AdFormat format) => Report("load failed", network, format);
	public void onAdShowSuccess(AdNetworkName network, AdFormat format) => Report("shown", network, format);
	public void onAdClosed(AdNetworkName network, AdFormat format) => Report("closed", network, format);
	public void onAdClick(AdNetworkName network, AdFormat format) => Report("clicked", network, format);

	static void Report(string what, AdNetworkName network, AdFormat format) => Debug.Log("ConsoliAds: " + network + " " + format + " " + what);
}

/// <summary>The base of the SDK's network adapters, which the SDK creates and drives.</summary>
public abstract class AdNetwork
{
	public CodeProfiler myProfiler;
	public bool isInitialized;
	public RequestState isAdLoaded;
	public Dictionary<string, string> adIDs = new Dictionary<string, string>();

	public abstract IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent);
	public abstract void requestAd(PlaceholderName placeholder = PlaceholderName.None);
	public abstract bool showAd();
	public abstract bool isAdAvailable(PlaceholderName placeholder = PlaceholderName.None);
}

public class CodeProfiler
{
	readonly System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();

	public void Start(string className, string methodName, string extra) => watch.Restart();

	public void Stop(string className, string methodName, string extra) =>
		Debug.Log("Profiler: " + className + "." + methodName + extra + " took " + watch.Elapsed.TotalMilliseconds + " ms");
}
