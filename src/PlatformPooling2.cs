/*
 * Each call instantiates a new copy of platform and returns it inactive.
 */
using UnityEngine;

public class PlatformPooling2 : MonoBehaviour {
	public GameObject platform;

	public GameObject getPooledPlatform() {
		GameObject obj = Instantiate (platform);
		obj.SetActive (false);
		return obj;
	}
}
