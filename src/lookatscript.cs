using UnityEngine;

using DG.Tweening;

public class lookatscript : MonoBehaviour {
	public GameObject target;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Turns toward the target every frame, so target must stay assigned.
		transform.LookAt (target.transform);
	}
}
