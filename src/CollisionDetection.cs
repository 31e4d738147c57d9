/*
 * Tracks damage to the player's truck and pauses traffic vehicles it touches. Trigger and
 * collision callbacks pause the spline movement of any "Traffic" object while in contact, store it
 * in lastTraffic, and resume it five seconds after contact ends. Each physical hit by an untagged
 * or traffic object plays a sound, raises count and shows a damage animation with camera shake,
 * until the level's hit limit is passed. After that the truck and trailer are hidden, a blast
 * effect shows, and lvl_fail reports failure two seconds later. Hitting a pedestrian fails the
 * level directly, and touching the floor blows the truck up after half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CollisionDetection: MonoBehaviour {

	public Text damage_count;
	public int count;
	public GameObject gameplayscript;
	public GameObject blast_particle;
	public GameObject orginal_truck;
	public GameObject orginal_trailer;
	public GameObject Main_camera;
	public GameObject DamageAnim;
	/// <summary>
	/// Most recently touched traffic object. Resume_traffic resumes whatever this holds when its
	/// delay ends, so a later contact replaces the vehicle that will be resumed.
	/// </summary>
	GameObject lastTraffic;




	void Start () {
	count = 0;

	}
	void Update () {
	}
	void OnTriggerEnter(Collider other)
	{

		if(other.transform.gameObject.tag == "Landsliding")
		{
			GameObject.Find("Landsliding").GetComponent<AudioSource>().Play();

		}
		if(other.transform.gameObject.tag == "Traffic")
		{
			other.transform.gameObject.GetComponent<SWS.splineMove> ().Pause (0);
			lastTraffic = other.transform.gameObject;
		}
	
	}
	/// <summary>
	/// The pause is reapplied on every physics step while the trigger overlaps.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(other.transform.gameObject.tag == "Traffic")
		{
			other.transform.gameObject.GetComponent<SWS.splineMove> ().Pause (0);
			lastTraffic = other.transform.gameObject;
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.transform.gameObject.tag == "Traffic")
		{
			StartCoroutine(Resume_traffic());

		}

	}
	/// <summary>
	/// Camera shake is turned off by a separate three-second coroutine, so it lasts half a second
	/// longer than the 2.5-second damage animation.
	/// </summary>
	IEnumerator wait_for_Damage_anim()
	{
		DamageAnim.SetActive (true);
		Main_camera.GetComponent<ShakeCamera> ().enabled = true;
		StartCoroutine (Disable_CameraShake ());
		yield return new WaitForSeconds(2.5f);
		DamageAnim.SetActive (false);
	}
	void OnCollisionEnter(Collision other)
	{
		if(other.transform.gameObject.tag == "Untagged") 
		{
			
			GameObject.Find("COLLISION").GetComponent<AudioSource>().Play();
			count++;

			// Level4 allows five hits and every other level allows three. For example, outside
			// Level4, hits one to three show "1/ 3" to "3/ 3", and the fourth hit triggers the
			// blast.
			if (Application.loadedLevelName != "Level4") 
			{
				if (count <= 3) {
					StartCoroutine(wait_for_Damage_anim()); 
					damage_count.text = count + "/ 3";
				}
				else if (count > 3) {
					GameObject.Find ("BLAST").GetComponent<AudioSource> ().Play ();
					orginal_truck.SetActive (false);
					orginal_trailer.SetActive (false);
					blast_particle.SetActive (true);
					StartCoroutine (lvl_fail ());
				}
			}
			else 
			{
				if (count <= 5) {
					StartCoroutine(wait_for_Damage_anim()); 
					damage_count.text = count + "/ 5";
				}
				else if (count > 5) {
					GameObject.Find ("BLAST").GetComponent<AudioSource> ().Play ();
					orginal_truck.SetActive (false);
					orginal_trailer.SetActive (false);
					blast_particle.SetActive (true);
					StartCoroutine (lvl_fail ());
				}

			}
		}

		if (other.transform.gameObject.tag == "Traffic") 
		{	

			GameObject.Find("COLLISION").GetComponent<AudioSource>().Play();
			other.transform.gameObject.GetComponent<SWS.splineMove> ().Pause (0);
			lastTraffic = other.transform.gameObject;
			count++;

			if (Application.loadedLevelName != "Level4") 
			{
				if (count <= 3) {
					StartCoroutine(wait_for_Damage_anim()); 
					damage_count.text = count + "/ 3";
				}
				   else if (count > 3) {
						GameObject.Find("BLAST").GetComponent<AudioSource>().Play();
						orginal_truck.SetActive (false);
						orginal_trailer.SetActive (false);
						blast_particle.SetActive (true);
						StartCoroutine(lvl_fail());
					}
			}
			else 
			{
				if (count <= 5) {
					StartCoroutine(wait_for_Damage_anim()); 
					damage_count.text = count + "/ 5";
				}
				else if (count > 5) {
					GameObject.Find("BLAST").GetComponent<AudioSource>().Play();
					orginal_truck.SetActive (false);
					orginal_trailer.SetActive (false);
					blast_particle.SetActive (true);
					StartCoroutine(lvl_fail());
				}

			}
		}
			
			
		
		// Pedestrian contact fails the level without changing count or the damage display.
		if(other.transform.gameObject.tag == "pedestrian") 
		{
			other.transform.gameObject.GetComponent<SWS.splineMove> ().Pause (0);

			StartCoroutine(lvl_fail());

		}

		if (other.transform.gameObject.tag == "floor") {

			StartCoroutine (Wait1());
		}
	}
	void OnCollisionStay(Collision other)
	{
		if (other.transform.gameObject.tag == "Traffic") {
			other.transform.gameObject.GetComponent<SWS.splineMove> ().Pause (0);
			lastTraffic = other.transform.gameObject;
		}
	}

	void OnCollisionExit(Collision other)
	{
		if (other.transform.gameObject.tag == "Traffic"){
			StartCoroutine (Resume_traffic());
		}
	}

	IEnumerator lvl_fail()
	{
		yield return new WaitForSeconds(2);
		gameplayscript.GetComponent<Gameplay_Script_Handler>().level_fail_dailoug();
	}
	/// <summary>
	/// Resumes lastTraffic five seconds after contact with a traffic object ends.
	/// </summary>
	IEnumerator Resume_traffic()
	{
		yield return new WaitForSeconds(5);
		lastTraffic.GetComponent<SWS.splineMove> ().Resume();
	}

	/// <summary>
	/// Runs the same blast sequence as an over-limit hit, half a second after floor contact.
	/// </summary>
	IEnumerator Wait1()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject.Find("BLAST").GetComponent<AudioSource>().Play();
		orginal_truck.SetActive (false);
		orginal_trailer.SetActive (false);
		blast_particle.SetActive (true);
		StartCoroutine(lvl_fail());

	}
	IEnumerator Disable_CameraShake()
	{

		yield return new WaitForSeconds(3);
		Main_camera.GetComponent<ShakeCamera> ().enabled =false;

	}
}
