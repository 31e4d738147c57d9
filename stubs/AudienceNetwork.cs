// Stand-in for Facebook's Audience Network SDK (an ad service, not rebuilt): no ad is fetched or drawn.
// As the SDK answers through the registered object, a load is answered on the next frame: loaded for a
// non-empty placement id, failed for an empty one. Show shows a loaded ad, which logs its impression
// and is closed by the player.
using System;
using System.Collections;
using UnityEngine;

namespace AudienceNetwork
{
	public abstract class AdBase : IDisposable
	{
		readonly string placementId;
		bool loaded;
		GameObject host;
		protected Action didLoad, willLogImpression, didClick, didClose;
		protected Action<string> didFailWithError;

		protected AdBase(string placementId) => this.placementId = placementId;

		public void Register(GameObject gameObject) => host = gameObject;

		public void LoadAd() => host.GetComponent<MonoBehaviour>().StartCoroutine(Answer());

		IEnumerator Answer()
		{
			yield return null;
			loaded = !string.IsNullOrEmpty(placementId);
			if (loaded) didLoad?.Invoke(); else didFailWithError?.Invoke("No fill: empty placement id");
		}

		public bool Show()
		{
			if (!loaded) return false;
			loaded = false;
			willLogImpression?.Invoke();
			didClose?.Invoke();
			return true;
		}

		public void Dispose() => loaded = false;
	}

	public class InterstitialAd : AdBase
	{
		public InterstitialAd(string placementId) : base(placementId) { }
		public Action InterstitialAdDidLoad { set => didLoad = value; }
		public Action<string> InterstitialAdDidFailWithError { set => didFailWithError = value; }
		public Action InterstitialAdWillLogImpression { set => willLogImpression = value; }
		public Action InterstitialAdDidClick { set => didClick = value; }
		public Action InterstitialAdDidClose { set => didClose = value; }
	}

	public class RewardedVideoAd : AdBase
	{
		public RewardedVideoAd(string placementId) : base(placementId) { }
		public Action RewardedVideoAdDidLoad { set => didLoad = value; }
		public Action<string> RewardedVideoAdDidFailWithError { set => didFailWithError = value; }
		public Action RewardedVideoAdWillLogImpression { set => willLogImpression = value; }
		public Action RewardedVideoAdDidClick { set => didClick = value; }
		public Action RewardedVideoAdDidClose { set => didClose = value; }
	}
}
