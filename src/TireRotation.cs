using UnityEngine;

using DG.Tweening;

public class TireRotation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins the wheel at 540 × 60 = 32400 degrees per second, independent of frame rate.
		transform.Rotate (540*60*Time.deltaTime,0,0);
	}
}
