/*
 * Runs the main menu. It shows a banner and a timed loading overlay, and marks the MM object as
 * persistent across scenes. It also offers the remove-ads purchase and hides that button once the
 * RemoveAds key is 1 or the purchase succeeds. On entry it may show an interstitial ad, controlled
 * by the ChartBoastPart and MM_Ad_Call PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using DG.Tweening;

public class Main_Menu_Script_Handler : MonoBehaviour, IGSSInAppPurchases {

	public GameObject PlayButton;
	public GameObject arrows;
	public GameObject panel;
	public GameObject inAppSheet;
	public GameObject RemoveAdsButton;
	public GameObject loadingScreenObject;

	public Sprite arrow_down;
	public Sprite arrow_up;
	public int movement_up_down;

	/// <summary>
	/// When set in the inspector, every saved key, including level unlocks and the RemoveAds flag,
	/// is wiped each time this menu wakes.
	/// </summary>
	public bool ClearAll;

	void Awake () {
		if (ClearAll) {
			PlayerPrefs.DeleteAll ();
		}

		ConsoliGSSUtills.showBanner ();
		StartCoroutine (loadScreenDisplay ());
	}

	// Use this for initialization
	void Start () {

		Time.timeScale = 1.0f;

		// Level_Selection_Script_Handler destroys this object before loading any scene, so it
		// lasts only until the player leaves level selection.
		DontDestroyOnLoad (GameObject.Find ("MM"));
		Application.targetFrameRate = 100;

		/* ads purchased */
		if (PlayerPrefs.GetInt("RemoveAds",0) == 1) {

			RemoveAdsButton.SetActive (false);
		}

		if (PlayerPrefs.GetInt ("ChartBoastPart") == 1)
		{
			print ("Back to Main Menu Ad.");

			// Both branches show the same ad; they differ only in flipping MM_Ad_Call between 0
			// and 1.
			if (PlayerPrefs.GetInt ("MM_Ad_Call") == 0) {
				if (!ConsoliGSSUtills.areAdsRemoved()) {
					StartCoroutine (showAds (1));
				}
				PlayerPrefs.SetInt ("MM_Ad_Call", 1);
			} 
			else {
				if (!ConsoliGSSUtills.areAdsRemoved()) {
					StartCoroutine (showAds (1));
				}
				PlayerPrefs.SetInt ("MM_Ad_Call", 0);
			}

			// Cleared here, but showAds sets it back to 1 half a second later whenever it actually
			// shows an ad.
			PlayerPrefs.SetInt ("ChartBoastPart", 0);
		}
	}

	IEnumerator loadScreenDisplay(){
		loadingScreenObject.SetActive (true);
		// Reveals one child every 0.2 seconds before hiding the whole overlay, so five children
		// keep it up for one second.
		for (int i = 0; i < loadingScreenObject.transform.childCount; i++) {

			loadingScreenObject.transform.GetChild (i).gameObject.SetActive (true);
			yield return new WaitForSeconds (0.2f);
		}

		loadingScreenObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		AMenu.CreateInstance ();

		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (!ConsoliGSSUtills.areAdsRemoved()) {
				ConsoliGSSUtills.showExitAd();

			}
		}

	}
	//This function will show the hidden buttons by up down movement

	public void movement_of_other_Buttons()
	{
		// Odd presses open the panel and even presses close it: the counter goes to 1, then to 2,
		// then is reset to 0.
		movement_up_down+= 1;
		if(movement_up_down == 1)
		{
			arrows.GetComponent<Image>().sprite = arrow_down;
			panel.SetActive(true);
			panel.GetComponent<Animator>().SetBool("pop_up",true);
		}
		if(movement_up_down == 2)
		{
			arrows.GetComponent<Image>().sprite = arrow_up;
			panel.SetActive(true);
			panel.GetComponent<Animator>().SetBool("pop_down",true);
			panel.GetComponent<Animator>().SetBool("pop_up",false);
			// The panel stays active until the close animation finishes, then turn_off hides it
			// one second later, unless it was opened again meanwhile.
			StartCoroutine (turn_off ());
			movement_up_down = 0;
		}

	}

	IEnumerator showAds(int id){
		if (!ConsoliGSSUtills.areAdsRemoved()) {
			yield return new WaitForSeconds (0.5f);
			PlayerPrefs.SetInt ("ChartBoastPart", 1);
			Debug.Log ("***************** Show Interstitial GamePlay********************");

			ConsoliGSSUtills.showAd (id);
			Debug.Log ("AdShown" + id);
		}
	}

	IEnumerator turn_off(){
		
		yield return new WaitForSeconds(1);
		if (movement_up_down == 0)
			panel.SetActive(false);
	}

	//This function will open the store page for rating

	public void rateUSButton()
	{
		Application.OpenURL("market://details?id=" +Application.identifier);

	}

	//This function will show the more apps 

	public void moreAppsButton()
	{

		Application.OpenURL("https://play.google.com/store/apps/developer?id=Whiplash+Wellatia");

	}

	//for in App 


	public void RemoveAdsButtonPressed(){
		handlerIAPItem(GSSInAppPurchases.instance.SKUS[0].ID);
	}

	public void handlerIAPItem(string id){

		// Only the first SKU is bought; any other id is ignored.
		if (id.Equals (GSSInAppPurchases.instance.SKUS [0].ID)) {

			GSSInAppPurchases.PurchaseItem (GSSInAppPurchases.instance.SKUS [0].ID, this);
		}
	}

	public void playButton()
	{
		
		Application.LoadLevel ("LevelSelection");

	}

	//FOR RESTORE PURCHASES
	public void RestoreButtonClick(){
	}


	public void inviteFreinds()
	{
	}

	void OnApplicationQuit(){
	}

	void onApplicationPause(bool isPaused){
	}

	void onApplicationResume(bool isPaused){
	}

	public void PurchaseSuccessful(string sku){

		// Only the first SKU is acted on, for both success and failure.
		if (GSSInAppPurchases.instance.SKUS [0].ID.Equals (sku)) {
			ConsoliGSSUtills.removeAds ();
			RemoveAdsButton.SetActive (false);
		}
	}

	public void PurchaseFailed(string sku){
		if (GSSInAppPurchases.instance.SKUS [0].ID.Equals (sku)) {
			Debug.Log ("Remove ads purchase Failed");
		}
	}

}
