using UnityEngine;

using DG.Tweening;

public class Rotatecamera : MonoBehaviour {
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Speed is in units of 60 degrees per second, so speed = 1 turns the object at 60 degrees
		// per second regardless of frame rate.
		transform.Rotate( 0,speed*60*Time.deltaTime , 0 );
	}
}
