/*
 * A trigger that ends the level in failure. A truck whose root is tagged Truck is frozen by making
 * its Rigidbody kinematic, and 0.5 seconds later its body is swapped for blast particles. Two
 * seconds after that the fail dialog is requested, 2.5 seconds in all.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;

public class TurckDown : MonoBehaviour {

	public GameObject gameplayscript;
	public GameObject BlastParticles;
	public GameObject Orginal_truckbody;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "Truck")
		{
			other.transform.root.gameObject.GetComponent<Rigidbody>().isKinematic = true;
			StartCoroutine (Wait1 ());
		}
	}
	IEnumerator Wait1(){
		yield return new WaitForSeconds (0.5f);
		Orginal_truckbody.SetActive (false);
		BlastParticles.SetActive (true);
		StartCoroutine (Wait ());
	}
	IEnumerator Wait()
	{
		yield return new WaitForSeconds (2);
		gameplayscript.GetComponent<Gameplay_Script_Handler>().level_fail_dailoug();
	}
}
