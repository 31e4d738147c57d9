/*
 * Runs a level's gameplay UI: on scene load it shows a loading screen for 1.5 seconds, then an
 * objective dialog whose text depends on the active scene name. Pressing OK on that dialog
 * releases the truck's physics, starts the timer and brings the control buttons back after two
 * seconds. Pause, fail and complete each hide the controls, show their dialog and start showAds,
 * which nearly freezes time; resume, restart and home set Time.timeScale back to 1.
 * level_complete_or_fail_event lets only the first of fail or complete run in a scene, and
 * completion moves the unlockLevel and already_level_unlocked PlayerPrefs forward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Gameplay_Script_Handler : MonoBehaviour {

	public GameObject objective_dailoug;
	public GameObject gp_1;
	public GameObject gp_2;
	public GameObject gp_3;
	public GameObject main_camera;
	public GameObject second_camera;
	public GameObject third_camera;

	public GameObject loadingScreenObject;
	public GameObject pause_dailoug;
	public GameObject level_fail;
	public GameObject level_complete;
	public GameObject GP_sound;

	/// <summary>
	/// Set by whichever of level_fail_dailoug or level_complete_dailoug runs first, so later calls
	/// to either do nothing until the scene reloads.
	/// </summary>
	public bool level_complete_or_fail_event;
	public bool displayAdsOnce;
	public AudioListener[] audio;
	public GameObject rate_us_dialoug;

	public GameObject Truck;
	public GameObject Timer;


	/// <summary>
	/// Active scene name captured in Awake, used only as a label in analytics events.
	/// </summary>
	string levelName;


	void Awake()
	{
		// Time.timeScale is global and survives scene loads, so a value left near zero by showAds
		// in an earlier scene is reset here.
		Time.timeScale = 1;
		PlayerPrefs.SetInt ("ChartBoastPart",1);
		levelName = SceneManager.GetActiveScene ().name;
		CustomAnalytics.logLevelStarted ("Level Started ",levelName);
		StartCoroutine (loadScreenDisplay ());
	}

	IEnumerator loadScreenDisplay()
	{
		loadingScreenObject.SetActive (true);
		// This wait is in scaled time, which is correct only because Awake has just set timeScale
		// to 1.
		yield return new WaitForSeconds (1.5f);
		loadingScreenObject.SetActive (false);

		if (Application.loadedLevelName != "Level2" || Application.loadedLevelName != "Level4") {
			display_objective_dailoug ();
		}
	}

	void Update()
	{
		// On Android the system back button arrives as KeyCode.Escape, so it also opens the pause
		// dialog.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			pause_game_play ();
		}
	}

    public void rateUSButton()
    {
		Application.OpenURL("market://details?id=" +Application.identifier);
    }
		
	public void hide_all_game_play_buttons()
	{
		gp_1.SetActive (false);
		gp_2.SetActive (false);
		gp_3.SetActive (false);
	}

	public void show_all_game_play_buttons()
	{
		gp_1.SetActive (true);
		gp_2.SetActive (true);
		gp_3.SetActive (true);
	}

	void display_objective_dailoug()
	{
		objective_dailoug.SetActive (true);
		objective_text ();
	}
		
	/// <summary>
	/// Writes into the Text on the first child of the dialog's first child; a scene name with no
	/// matching branch leaves whatever text the dialog already had.
	/// </summary>
	void objective_text()
	{
		if (Application.loadedLevelName == "Level1") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "开卡车去炼油厂";
		}

		if (Application.loadedLevelName == "Level2") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "现在把油送到加油站去 ";
		}

		if (Application.loadedLevelName == "Level3") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "开卡车到目的地";
		}

		if (Application.loadedLevelName == "Level4") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "把油送到加油站去!";
		}

		if (Application.loadedLevelName == "Level5") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "驾驶卡车完成任务";
		}

		if (Application.loadedLevelName == "Level6") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "将石油运送到多个目的地";
		}

		if (Application.loadedLevelName == "Level7") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "开卡车到目的地";
		}

		if (Application.loadedLevelName == "Level8") {
			objective_dailoug.transform.GetChild (0).GetChild (0).GetComponent<Text> ().text = "将石油输送到多个加油站";
		}

	}
		
	public void Ok_dailoug_pressed()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();
		// The truck stays kinematic, held still by physics, until the player closes the objective
		// dialog.
		Truck.GetComponent<Rigidbody> ().isKinematic = false;
		Timer.SetActive (true);
		objective_dailoug.SetActive (false);
		// The controls come back after two seconds of scaled time, so a pause opened in between
		// delays them further.
		StartCoroutine (disable_game_play_buttons_on_start (2f));
	}

	IEnumerator disable_game_play_buttons_on_start(float disable_time)
	{
		yield return new WaitForSeconds (disable_time);
		show_all_game_play_buttons ();
	}

	/// <summary>
	/// Cycles main to second to third and back to main; if none of the three cameras is active, no
	/// branch matches and nothing changes.
	/// </summary>
	public void change_camera_prespective()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();


		if (main_camera.activeSelf) 
		{
			main_camera.SetActive (false);
			second_camera.SetActive (true);
			third_camera.SetActive (false);
		} 
		else if (second_camera.activeSelf) 
		{
			main_camera.SetActive (false);
			second_camera.SetActive (false);
			third_camera.SetActive (true);
		}
		else if(third_camera.activeSelf)
		{
			main_camera.SetActive (true);
			second_camera.SetActive (false);
			third_camera.SetActive (false);
		}
	}

	public void pause_game_play()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();

		GP_sound.SetActive (false);
		// Pause mutes through AudioListener.volume, a global setting that outlives this scene.
		// Resume, restart and home set it back to 1.
		AudioListener.volume = 0f;
		hide_all_game_play_buttons ();
		CustomAnalytics.logDesignEvent("Game Paused,Level"+levelName);

		pause_dailoug.SetActive (true);
		// timeScale is not set here; showAds does the near-freeze that resume_game_play undoes.
		StartCoroutine (showAds (3));
	}

	public void resume_game_play()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();

		AudioListener.volume = 1f;
		GP_sound.SetActive (true);	
		show_all_game_play_buttons ();
		// Undoes the near-freeze that showAds applied when the pause dialog opened.
		Time.timeScale = 1;
		pause_dailoug.SetActive (false);
	}

	public void restart_game_play()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();

		Time.timeScale = 1;
		AudioListener.volume = 1f;
		// Reloads the current scene, so Awake runs again and level_complete_or_fail_event starts
		// false once more.
		Application.LoadLevel (Application.loadedLevelName);
	}

	public void home()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();

		Time.timeScale = 1;
		Application.LoadLevel ("Main_Menu");
		AudioListener.volume = 1f;
	}

	/// <summary>
	/// Dismissing the rate-us dialog goes straight on to the next level.
	/// </summary>
	public void not_now_rate()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();

		next_button_pressed ();
	}

	/// <summary>
	/// The guard makes this run once per scene, and a later level_complete_dailoug call is then
	/// ignored too.
	/// </summary>
	public void level_fail_dailoug()
	{
		if(!level_complete_or_fail_event)
		{
			level_complete_or_fail_event = true;

			CustomAnalytics.logLevelFailed("level Failed ",levelName);

			GP_sound.SetActive (false);
			GameObject.Find ("Level Fail Sound").GetComponent<AudioSource> ().Play ();
			hide_all_game_play_buttons ();
			Handheld.Vibrate ();

			level_fail.SetActive (true);
			StartCoroutine (showAds (2));
		}
	}

	public void level_complete_dailoug()
	{
		if (!level_complete_or_fail_event) 
		{	
			level_complete_or_fail_event = true;
			CustomAnalytics.logLevelCompleted("level Completed",levelName);

			// Only Level1 reads the key with a default of 1, so on a first play, when the key is
			// absent, completing Level1 unlocks level 2. Every other branch needs the stored value
			// to equal that level's number, so replaying an earlier level unlocks nothing.
			if (Application.loadedLevelName == "Level1" && PlayerPrefs.GetInt("already_level_unlocked",1) ==1) {
				PlayerPrefs.SetInt ("unlockLevel", 2);
				PlayerPrefs.SetInt ("already_level_unlocked",2);
			}

			else if (Application.loadedLevelName == "Level2" && PlayerPrefs.GetInt("already_level_unlocked")==2) {
				PlayerPrefs.SetInt ("unlockLevel", 3);
				PlayerPrefs.SetInt ("already_level_unlocked",3);
			}

			else if (Application.loadedLevelName == "Level3" && PlayerPrefs.GetInt("already_level_unlocked")==3) {
				// rate_dialoug is set to 1 the first time, so the rate-us dialog opens at most
				// once across sessions.
				if (Application.loadedLevelName == "Level3" && PlayerPrefs.GetInt ("rate_dialoug") == 0) 
				{
					PlayerPrefs.SetInt ("rate_dialoug", 1);
					rate_us_dialoug.SetActive (true);
				}
			

				PlayerPrefs.SetInt ("unlockLevel", 4);
				PlayerPrefs.SetInt ("already_level_unlocked",4);
			}

			else if (Application.loadedLevelName == "Level4" && PlayerPrefs.GetInt("already_level_unlocked")==4) {
				PlayerPrefs.SetInt ("unlockLevel", 5);
				PlayerPrefs.SetInt ("already_level_unlocked",5);
			}

			else if (Application.loadedLevelName == "Level5" && PlayerPrefs.GetInt("already_level_unlocked")==5) {
				PlayerPrefs.SetInt ("unlockLevel", 6);
				PlayerPrefs.SetInt ("already_level_unlocked",6);
			}

			else if (Application.loadedLevelName == "Level6" && PlayerPrefs.GetInt("already_level_unlocked")==6) {
				PlayerPrefs.SetInt ("unlockLevel", 7);
				PlayerPrefs.SetInt ("already_level_unlocked",7);
			}

			else if (Application.loadedLevelName == "Level7" && PlayerPrefs.GetInt("already_level_unlocked")==7) {
				PlayerPrefs.SetInt ("unlockLevel", 8);
				PlayerPrefs.SetInt ("already_level_unlocked",8);
			}

			else if (Application.loadedLevelName == "Level9" && PlayerPrefs.GetInt("already_level_unlocked")==8) {
				PlayerPrefs.SetInt ("unlockLevel", 9);
				PlayerPrefs.SetInt ("already_level_unlocked",9);
			}

			else if (Application.loadedLevelName == "Level10" && PlayerPrefs.GetInt("already_level_unlocked")==9) {
				PlayerPrefs.SetInt ("unlockLevel", 10);
				PlayerPrefs.SetInt ("already_level_unlocked",10);
			}

			// Everything below runs on every first completion in a scene, whether or not a new
			// level was unlocked.
			GP_sound.SetActive (false);
			Handheld.Vibrate ();
			GameObject.Find ("Level Complete Sound").GetComponent<AudioSource> ().Play ();
			hide_all_game_play_buttons ();
			level_complete.SetActive (true);
			StartCoroutine (showAds (2));
		}
	}

	/// <summary>
	/// Each known level loads the next scene in turn, and Level8 returns to LevelSelection; any
	/// other scene name only plays the button sound.
	/// </summary>
	public void next_button_pressed()
	{
		GameObject.Find ("Button Sound").GetComponent<AudioSource> ().Play ();

		if (Application.loadedLevelName == "Level1") {
			Application.LoadLevel ("Level2");
		} 

		else if (Application.loadedLevelName == "Level2") {
			Application.LoadLevel ("Level3");
		} 

		else if (Application.loadedLevelName == "Level3") {
			Application.LoadLevel ("Level4");
		} 

		else if (Application.loadedLevelName == "Level4") {
			Application.LoadLevel ("Level5");
		} 

		else if (Application.loadedLevelName == "Level5") {
			Application.LoadLevel ("Level6");
		} 

		else if (Application.loadedLevelName == "Level6") {
			Application.LoadLevel ("Level7");
		} 

		else if (Application.loadedLevelName == "Level7") {
			Application.LoadLevel ("Level8");

		} 

		else if (Application.loadedLevelName == "Level8") {
			Application.LoadLevel ("LevelSelection");
		} 
	}


	 /// <summary>
	 /// The id is passed unchanged to ConsoliGSSUtills.showAd: pause uses 3, and fail and complete
	 /// use 2.
	 /// </summary>
	 IEnumerator showAds(int id)
	 {
		// The game stays almost frozen after this, even when ads are removed, until resume,
		// restart or home sets timeScale to 1.
		Time.timeScale = 0.0000001f;

		if (ConsoliGSSUtills.areAdsRemoved ()==false) 
		{
			// WaitForSeconds counts scaled time, so at a timeScale of 0.0000001 this wait of
			// 0.00000005 seconds lasts about 0.5 real seconds before the ad is requested.
			yield return new WaitForSeconds (0.00000005f);
			PlayerPrefs.SetInt ("ChartBoastPart", 1);
			Debug.Log ("***************** Show Interstitial GamePlay********************");
			ConsoliGSSUtills.showAd(id);
			Debug.Log ("AdShown"+id);
		}

	 }


}
