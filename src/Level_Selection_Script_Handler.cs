/*
 * Drives the level selection screen. It reads the unlock count from the "unlockLevel" PlayerPrefs
 * key, then makes those entries of level opaque and clickable. Move_right and Move_Left page
 * through the entries one at a time. A rewarded video or the unlock-all purchase raises the count,
 * so that key is the state every path reads and writes. Level buttons and the back key destroy the
 * persistent MM object and then load a scene by name.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

using DG.Tweening;

public class Level_Selection_Script_Handler : MonoBehaviour, IGSSInAppPurchases {

	/// <summary>
	/// Entries are indexed from 0, and an unlock count of N means entries 0 to N-1 are playable, so
	/// entry N is the next locked one. Move_right and Move_Left touch indices 0 to 7, so the array
	/// needs at least eight elements.
	/// </summary>
	public GameObject[] level;
	public GameObject loadingScreenObject;
	public GameObject unlockAllButton;
	public GameObject inAppSheet;

	public GameObject WatchVideoButton;

	/// <summary>
	/// Holds the count as read in Start; later code reads PlayerPrefs directly instead.
	/// </summary>
	int playerPrefUnlockValue;
	Color aplhaValue;
	Image img;

	void Awake(){
		// WaitForSeconds runs on scaled time, so if a previous scene left timeScale at 0, the
		// loading coroutine started below would never finish.
		Time.timeScale = 1;

		// There is no default here, so a missing key reads as 0 and both buttons stay visible;
		// they are hidden once the count covers every entry.
		if (PlayerPrefs.GetInt ("unlockLevel") >= level.Length) {

			WatchVideoButton.SetActive (false);
			unlockAllButton.SetActive (false);
		}

		StartCoroutine (loadScreenDisplay ());
	}

	/// <summary>
	/// The handler is subscribed only while enabled, and OnDisable removes the same handler, so a
	/// finished rewarded video never calls into a disabled or destroyed selection screen.
	/// </summary>
	void OnEnable(){
		// subscribing to the events
		ConsoliAds.onRewardedVideoAdShownEvent += UnlockLevelOnRewardedVideo;
	}

	void OnDisable(){
		// unsubscribing from the events
		ConsoliAds.onRewardedVideoAdShownEvent -= UnlockLevelOnRewardedVideo;
	}

	/// <summary>
	/// Unlocks exactly one entry, the first locked one. With the key at 3, index 3 becomes opaque
	/// and interactable and the key becomes 4. A missing key counts as 1, as in Start.
	/// </summary>
	public void UnlockLevelOnRewardedVideo(){
		
		int tempIndex = PlayerPrefs.GetInt ("unlockLevel", 1);
		PlayerPrefs.SetInt ("unlockLevel", PlayerPrefs.GetInt ("unlockLevel", 1) + 1);

		// Only the alpha channel changes and the image's own RGB is kept, so a locked entry is
		// shown as a faded version of itself.
		level[tempIndex].GetComponent<Image> ().color = new Color (level[tempIndex].GetComponent<Image> ().color.r, level[tempIndex].GetComponent<Image> ().color.g, level[tempIndex].GetComponent<Image> ().color.b, 1f);
		level[tempIndex].GetComponent<Button> ().interactable = true;

		// Hidden after one unlock because the paging methods show this button only when the
		// visible entry is the first locked one, and that entry is now unlocked.
		WatchVideoButton.SetActive (false);


		// Once the count covers the whole array, unlock-all is made non-interactable rather than
		// hidden.
		if (PlayerPrefs.GetInt ("unlockLevel") >= level.Length) {
			unlockAllButton.GetComponent<Button> ().interactable = false;
		}
	}

	public void onClickShowRewardedVideo(){
		ConsoliGSSUtills.showRewardedVideo ();
	}

	// Use this for initialization
	void Start () {
	
		// The default of 1 keeps entry 0 playable when the key is missing.
		playerPrefUnlockValue = PlayerPrefs.GetInt ("unlockLevel", 1);
		for (int i = 0; i < playerPrefUnlockValue ; i++) {

			level[i].GetComponent<Image> ().color = new Color (level[i].GetComponent<Image> ().color.r, level[i].GetComponent<Image> ().color.g, level[i].GetComponent<Image> ().color.b, 1f);
			level [i].GetComponent<Button> ().interactable = true;
		}
	}


	/// <summary>
	/// The loading overlay stays up for two seconds of game time and then hides itself.
	/// </summary>
	IEnumerator loadScreenDisplay(){
		loadingScreenObject.SetActive (true);
		yield return new WaitForSeconds (2.0f);
		loadingScreenObject.SetActive (false);
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyDown (KeyCode.Escape)) {

			backButton ();

		}
	}
	//This function will activate the level 1


	public void level1Button()
	{
		// Main_Menu_Script_Handler.Start marks the object named MM with DontDestroyOnLoad, so
		// without this it would carry into the level scene.
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level1");
	}

	public void level2Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level2");
	}


	public void level3Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level3");

	}

	public void level4Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level4");
	}

	public void level5Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level5");
	}

	public void level6Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level6");
	}

	public void level7Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level7");
	}

	public void level8Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level8");
	}

	public void level9Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level9");
	}
	public void level10Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level10");
	}

	public void level11Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level11");
	}


    public void level12Button()
	{
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel("Level12");
	}


	void setWatchVideoButton(bool input){
		WatchVideoButton.SetActive(input);
	}

	/// <summary>
	/// Finds the first visible entry from index 0 upward, hides it and shows the next one. The
	/// else-if chain allows one step per call, and when entry 7 is visible nothing changes. The
	/// watch-video button appears only when the newly shown index equals the unlock count: moving
	/// from entry 2 to entry 3 with the key at 3 offers a video for the locked entry 3.
	/// </summary>
	public void Move_right()
	{
		if (level [0].activeSelf == true) 
		{
			
			level [0].SetActive (false);
			level [1].SetActive (true);

			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 1)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else 
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 

		else if (level [1].activeSelf == true) 
		{
			print ("ThisRight true");
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 2)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		else if (level [2].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 3)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		else if (level [3].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 4)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		}
		else if (level [4].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 5)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [6].SetActive (false);
			level [7].SetActive (false);
		}
		else if (level [5].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 6)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [7].SetActive (false);
		}
		else if (level [6].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 7)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
		}
	}

	/// <summary>
	/// Steps one entry back. These are separate ifs rather than an else-if chain, yet only one runs
	/// per call, because each branch shows a lower index than any check after it. Moving to entry 0
	/// always hides the watch-video button; any other move shows it when the new index equals the
	/// unlock count.
	/// </summary>
	public void Move_Left()
	{
		if (level [1].activeSelf == true) 
		{
			level [0].SetActive (true);
			setWatchVideoButton (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		if (level [2].activeSelf == true) 
		{
			print ("Thisleft true");
			level [0].SetActive (false);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 1)
			{
				setWatchVideoButton (true);
				print("in left if");
			}
			else
			{
				print("in left else");
				setWatchVideoButton (false);
			}
			level [1].SetActive (true);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		if (level [3].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 2)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		if (level [4].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 3)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		if (level [5].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 4)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [5].SetActive (false);
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		if (level [6].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 5)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [6].SetActive (false);
			level [7].SetActive (false);
		} 
		if (level [7].activeSelf == true) 
		{
			level [0].SetActive (false);
			level [1].SetActive (false);
			level [2].SetActive (false);
			level [3].SetActive (false);
			level [4].SetActive (false);
			level [5].SetActive (false);
			level [6].SetActive (true);
			if (PlayerPrefs.GetInt ("unlockLevel", 1) == 6)
			{
				print("in ifright");
				setWatchVideoButton (true);
			}
			else
			{
				print("in elseright");
				setWatchVideoButton (false);
			}
			level [7].SetActive (false);
		} 
	}

	/// <summary>
	/// The Escape key in Update also goes through here.
	/// </summary>
	public void backButton(){
		
		Destroy (GameObject.Find ("MM"));
		Application.LoadLevel ("Main_Menu");
	}

	//MARK:   - In AppPurchases
	public void PurchaseSuccessful(string Id)
	{
		// Any purchase success reported here unlocks all levels; the id is not compared with a
		// SKU.
		UnlockAllLevels ();
	}

	public void PurchaseFailed(string id){
		Debug.Log("Purchase Failed" + id);
	}

	public void unlockAllButtonPressed(){
		
		// Buys the second SKU in the list; the result comes back through PurchaseSuccessful or
		// PurchaseFailed.
		handlerIAPItem (GSSInAppPurchases.instance.SKUS[1].ID);
	}


	/// <summary>
	/// Raises the unlock count to the array length, then makes every entry opaque and interactable
	/// the same way Start does.
	/// </summary>
	public void UnlockAllLevels(){

		PlayerPrefs.SetInt ("unlockLevel", level.Length);

		unlockAllButton.SetActive (false);
		for (int i = 0; i < PlayerPrefs.GetInt ("unlockLevel"); i++) {

			level[i].GetComponent<Image> ().color = new Color (level[i].GetComponent<Image> ().color.r, level[i].GetComponent<Image> ().color.g, level[i].GetComponent<Image> ().color.b, 1f);
			level [i].GetComponent<Button> ().interactable = true;
		}
	}

	public void handlerIAPItem(string id){
		// Passes this object as the IGSSInAppPurchases receiver for the result.
		GSSInAppPurchases.PurchaseItem (id, this);
	}
}
