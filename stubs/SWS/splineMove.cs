// Stand-in for Simple Waypoint System's path mover (an outside asset): it keeps only whether the object
// is paused on its path, and prints when that changes.
using UnityEngine;

namespace SWS
{
	public class splineMove : MonoBehaviour
	{
		public bool paused;

		public void Pause(float seconds)
		{
			if (!paused) Debug.Log(gameObject.name + " paused on its path");
			paused = true;
		}

		public void Resume()
		{
			Debug.Log(gameObject.name + " resumes its path");
			paused = false;
		}
	}
}
