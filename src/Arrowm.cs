using UnityEngine;

public class Arrowm : MonoBehaviour {

	public Transform[] target;
	private int currentLoaction;

	// Use this for initialization
	void Start () {
	currentLoaction = 0;
	}
	
	// Update is called once per frame
	void Update () {
	
			// Re-aimed every frame at the current entry of target.
			this.transform.LookAt (target[currentLoaction]);
	
	}

	/// <summary>
	/// Advances the arrow to the next entry of target.
	/// </summary>
	public void ChangeLocation()
	{
		currentLoaction = currentLoaction + 1; 
	}
}
