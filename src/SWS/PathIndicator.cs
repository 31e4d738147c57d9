/*
 * Emits one path particle every 0.2 seconds, rotated to match the object's heading plus
 * modRotation.
 */
using UnityEngine;
using System.Collections;

namespace SWS {

	/// <summary>
	/// Handles default ambient particles for path.
	/// </summary>
	public class PathIndicator : MonoBehaviour {

		public float modRotation;
		ParticleSystem pSys;

		void Start() {
			pSys = GetComponentInChildren<ParticleSystem>();
			StartCoroutine("EmitParticles");
		}

		IEnumerator EmitParticles() {
			yield return new WaitForEndOfFrame();
			while (true) {
				// startRotation takes radians, so the degree sum is converted. For example, a
				// heading of 90 with modRotation 0 gives about 1.57.
				float rot = (transform.eulerAngles.y + modRotation) * Mathf.Deg2Rad;
				pSys.startRotation = rot;
				pSys.Emit(1);
				yield return new WaitForSeconds(0.2f);
			}
		}

	}

	[System.Serializable]
	public class BezierPoint {

		public Transform wp;
		public Transform[] cp = new Transform[2];

	}

}
