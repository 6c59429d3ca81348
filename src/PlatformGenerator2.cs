/*
 * Works like PlatformGenerator, but draws from every prefab in the Resources "Platforms" folder.
 * Each prefab must carry a PlatformPooling2 component, which supplies a new inactive copy for the
 * generator to place and activate. platformPosition is set once, in Start.
 */
using UnityEngine;
public class PlatformGenerator2 : MonoBehaviour {
	public Transform point;
	public float platformDistance;

	float random;

	int platformSelectorLevel1;

	public static PlatformGenerator2 instance;

	[HideInInspector]
	public Vector3 platformPosition;

	public GameObject[] platformPrefabs;

	GameObject newPlatform;

	MoonstoneGenerator moonstoneGenerator;

	float msXpos;

	Transform myTransform;

	void Awake () {
		instance = this;
	}
	void Start () {
		myTransform = transform;
		// The prefab set is loaded at runtime, so adding a prefab to that folder adds it to the
		// random choice.
		platformPrefabs = Resources.LoadAll<GameObject> ("Platforms");
		moonstoneGenerator = MoonstoneGenerator.instance.GetComponent<MoonstoneGenerator> ();
		platformPosition = myTransform.position;
	}

	void Update () {
		if (myTransform.position.y < point.position.y) {
			
			random = Random.Range(-2f, 5f);

			platformSelectorLevel1 = Random.Range (0, platformPrefabs.Length);

			myTransform.position = new Vector3 (myTransform.position.x,
				myTransform.position.y + platformDistance + random,
				myTransform.position.z);

			// Returns a freshly instantiated copy each time rather than reusing earlier ones.
			newPlatform = platformPrefabs [platformSelectorLevel1].GetComponent<PlatformPooling2>().getPooledPlatform();

			newPlatform.transform.position = myTransform.position;
			newPlatform.transform.rotation = myTransform.rotation;
			newPlatform.SetActive(true);

			if (random >= 2.5f) {
				msXpos = 5f;
			} else
				msXpos = -5f;

			// The roll passes for any value up to 99 out of 100, so moonstones appear almost every
			// time.
			if (Random.Range(0f, 100f) <= 99f) {
				moonstoneGenerator.SpawnMoonstones(new Vector3 (
					myTransform.position.x + msXpos,
					myTransform.position.y + Random.Range(-5, 5),
					myTransform.position.z));
			}
			
		}
	}
}
