/*
 * Hides all child platforms at Start, then activates each child once it is below the "Generator
 * Point" object's height plus 10 units.
 */
using UnityEngine;

public class PlatformHandlerInTrialMode : MonoBehaviour {

	GameObject activatePoint;
	Transform myTransform;

	void Start () {
		myTransform = transform;
		activatePoint = GameObject.Find ("Generator Point");

		foreach (Transform child in myTransform) {
			child.gameObject.SetActive (false);
		}
	}
	
	void Update () {
		foreach (Transform child in myTransform) {
			// This code never turns an activated child off again.
			if (child.position.y < (activatePoint.transform.position.y + 10f)) {
				child.gameObject.SetActive (true);
			}
		}
	}
}
