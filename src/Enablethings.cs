using UnityEngine;

public class Enablethings : MonoBehaviour {
    public GameObject things;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        // Checks the root tag, so any collider on the truck's children counts.
        if (other.transform.root.tag == "Truck")
        {
            things.SetActive(true);
        }
    }
}
