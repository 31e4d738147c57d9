// Stand-in for the IronSource ad SDK: an ad service, not rebuilt; it prints each call it receives.
using UnityEngine;

public class IronSource
{
	public static readonly IronSource Agent = new IronSource();

	public void reportAppStarted() => Debug.Log("IronSource: app started");
	public void validateIntegration() => Debug.Log("IronSource: integration checked");
	public void init(string appKey) => Debug.Log("IronSource: init " + appKey);
	public void setConsent(bool consent) => Debug.Log("IronSource: consent " + consent);
}

public class IronSourceConfig
{
	public static readonly IronSourceConfig Instance = new IronSourceConfig();

	public void setClientSideCallbacks(bool status) => Debug.Log("IronSource: client-side callbacks " + status);
}
