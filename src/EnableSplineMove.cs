using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnableSplineMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        // The object stays still for 13 seconds before it starts following its path.
        yield return new WaitForSeconds(13.0f);
        gameObject.GetComponent<SWS.splineMove>().enabled = true;
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
