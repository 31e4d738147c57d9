/*
 * Counts a minutes-and-seconds clock down by frame time, shows it in a UI text, and at zero
 * activates an end object and nearly halts game time.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class Timerscript : MonoBehaviour {

	public float Sec=0;
	public float min;
	public Text timer;
    public GameObject Times_ups;

    void Awake () {
	}


	// Use this for initialization
	void Start () {

		timer.text = min + ":" + Sec; 
	}
	
	// Update is called once per frame
	void Update () {
		Sec -= Time.deltaTime;


		
		if (Sec < 1 && min >= 1)
		{
			
			timer.text = min + ":" + Mathf.Round(Sec);
			// With 2 minutes and 0.8 seconds left, this borrows a minute, giving 1 minute and 60
			// seconds.
			Sec = 60;
			min--;
			
			
		}

        else if (Sec < 0.5f && min == 0)
        {
			timer.text = min + ":" + Mathf.Round(Sec);
			Times_ups.SetActive(true);
			Time.timeScale = 0.000001f;
		}

		timer.text = min + ":" + Mathf.Round(Sec);
	}
}
