using UnityEngine;

/// <summary>
/// The game's calls to the ad SDK. Removing ads stores "RemoveAds" = 1, which the menus read back.
/// </summary>
public static class ConsoliGSSUtills {

	public static void showBanner () {
		if (!areAdsRemoved ()) {
			ConsoliAds.Instance.showBanner ();
		}
	}

	public static void showAd (int id) {
		ConsoliAds.Instance.showInterstitial (id);
	}

	public static void showExitAd () {
		ConsoliAds.Instance.showExitAd ();
	}

	public static void showRewardedVideo () {
		ConsoliAds.Instance.showRewardedVideo ();
	}

	public static void removeAds () {
		PlayerPrefs.SetInt ("RemoveAds", 1);
	}

	public static bool areAdsRemoved () {
		return PlayerPrefs.GetInt ("RemoveAds", 0) == 1;
	}
}
