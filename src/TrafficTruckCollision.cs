/*
 * When an object tagged Truck hits this vehicle, the referenced Truck's spline movement is paused
 * and its collider becomes a trigger. After 0.3 seconds the body is swapped for a blast effect,
 * which is switched off two seconds later.
 */
using UnityEngine;
using System.Collections;

using DG.Tweening;

public class TrafficTruckCollision : MonoBehaviour {
	public GameObject original_body;
	public GameObject blast_particles;
	public GameObject Truck;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnCollisionEnter(Collision other)
	{
		if(other.transform.gameObject.tag == "Truck")
		{
			Truck.GetComponent<SWS.splineMove> ().Pause (0);
			Truck.GetComponent<BoxCollider> ().isTrigger = true;

			StartCoroutine (wait ());
		}
	}
	IEnumerator wait(){
		yield return new WaitForSeconds (0.3f);
		original_body.SetActive (false);
		blast_particles.SetActive (true);
		StartCoroutine (wait1 ());
	}
	IEnumerator wait1(){
		yield return new WaitForSeconds (2);
		blast_particles.SetActive (false);
	}
}
