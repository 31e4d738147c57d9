/*
 * A trigger zone that measures how long a truck stays inside it. A fill image rises by 0.25 per
 * second while an object whose root is tagged Truck stays, so a full bar takes four seconds, and
 * leaving resets it. When the bar is full, the truck is frozen and the level completes after a
 * delay. In Level4 and Level8, the zone named "parking area1" only opens the second destination,
 * and "parking area2" completes the level.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class ParkingScript : MonoBehaviour {
	public Image Parking_filler_bg, parking_front;
	public GameObject Gameplayscript;
	public GameObject completeCamera ;
	public GameObject Maincamera;
	public Text objective_text;
	public GameObject Objective_dialog;
	//
	public bool display_once;
	//
	public GameObject Destination2;
	public GameObject Destination1;
	public GameObject Mapindi1;
	public GameObject MapCamera;
	//
	public GameObject Arrow;

	// Use this for initialization
	void Start () {



	}

	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter(Collider other)
	{

		print ("enter in trigger");
		if (other.transform.root.tag == "Truck") {
			// Entering shows the background but keeps the fill hidden and at zero until
			// OnTriggerStay runs.
			Parking_filler_bg.enabled = true;
			parking_front.fillAmount = 0.0f;
			parking_front.enabled = false;

		}

	}
	void OnTriggerStay(Collider other){
		if(other.transform.root.tag == "Truck")
		{
			Parking_filler_bg.enabled = true;
			parking_front.enabled = true;
			Debug.Log ("停车大杂烩");
			if(parking_front.fillAmount < 1)
			{
				parking_front.fillAmount += 0.25f*Time.deltaTime;
			}
			// Image clamps fillAmount to 1, so this exact comparison is met after the last
			// increment.
			if(parking_front.fillAmount == 1)
			{
				//Level completed
				
				if(Application.loadedLevelName != "Level4" &&  Application.loadedLevelName != "Level8")
				{
					Maincamera.SetActive(false);

                    MapCamera.SetActive (false);
					other.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = true;
					completeCamera.SetActive(true);
					StartCoroutine(LevelComPlete());
				}

                if(Application.loadedLevelName == "Level4" ||  Application.loadedLevelName == "Level8")
				{
					print ("lvel name is " + Application.loadedLevelName);
					if(this.gameObject.name == "parking area1")
					{
						
						display_once = true;

						objective_text.text = ("现在把油送到另一个泵!");
						Objective_dialog.SetActive(true);
						// Disabling its own collider stops further trigger callbacks from this
						// zone, so this branch runs once.
						gameObject.GetComponent<SpriteRenderer>().enabled = false;
						gameObject.GetComponent<BoxCollider>().enabled = false;
						Mapindi1.SetActive(false);


						Destination2.SetActive(true);
						parking_front.fillAmount = 0f;
						Parking_filler_bg.enabled = false;
						parking_front.enabled = false;

						Arrow.GetComponent<Arrowm>().ChangeLocation();
					}
						else if (this.gameObject.name == "parking area2") {
						Maincamera.SetActive (false);

						MapCamera.SetActive (false);
						other.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = true;
						completeCamera.SetActive(true);
						StartCoroutine(LevelComPlete());
					}
				}
				
			}
		}
	}
	


	void OnTriggerExit(Collider other)
	{
		if (other.transform.root.tag == "Truck") {
			Parking_filler_bg.enabled = false;
			parking_front.fillAmount = 0.0f;
			parking_front.enabled = false;
		}
	}

	
	IEnumerator LevelComPlete()
	{
		// These lines run inside the StartCoroutine call, before the first yield. The collider is
		// therefore already off, and later OnTriggerStay calls do not start completion again.
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		gameObject.GetComponent<BoxCollider>().enabled = false;
		Parking_filler_bg.enabled = false;
		parking_front.enabled = false;
		yield return new WaitForSeconds(4);
		Gameplayscript.GetComponent<Gameplay_Script_Handler>().level_complete_dailoug();
	}
}
