/*
 * A lazily created single instance that starts the IronSource SDK once and passes the user's
 * consent choice straight to it.
 */
using UnityEngine;
internal class CASupersonicManager 
{
	#region private vars

	bool IsStarted;
	bool isInitialized;

	#endregion

	#region sigleton

	static private CASupersonicManager _instance;

	// Enforce private constructor
	private CASupersonicManager ()
	{

	}

	// Singleton logic + lazy initialization
	static public CASupersonicManager Instance {
		get {
			if (_instance == null) {
				_instance = new CASupersonicManager ();
			}
			return _instance;
		}
	}

	#endregion

	public void startSupersonic(string appKey)
	{
		// The IsStarted flag makes repeat calls do nothing, so init runs only with the first app
		// key given.
		if (!IsStarted) {
			IsStarted = true;
			IronSource.Agent.reportAppStarted ();
			IronSourceConfig.Instance.setClientSideCallbacks (true);
			IronSource.Agent.validateIntegration ();

			IronSource.Agent.init (appKey);
		}
	}
		
	public void setUserConsent (bool consent)
	{
		IronSource.Agent.setConsent (consent);
	}
}
