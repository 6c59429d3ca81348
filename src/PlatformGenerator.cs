/*
 * Spawns platforms upward. Whenever the generator falls below point, it steps up, takes an
 * inactive platform from a randomly chosen pool, places and activates it, and sometimes spawns
 * moonstones beside it. platformPosition publishes the generator's position every frame.
 */
using UnityEngine;

public class PlatformGenerator : MonoBehaviour {
	
	public Transform point;
	public float platformDistance;

	float random;

	int platformSelectorLevel1;

	public ObjectPooling[] pooledPlatforms;

	public static PlatformGenerator instance;

	[HideInInspector]
	public Vector3 platformPosition;

	MoonstoneGenerator moonstoneGenerator;

	float msXpos;

	Transform myTransform;

	void Awake () {
		instance = this;
	}

	void Start () {
		moonstoneGenerator = MoonstoneGenerator.instance.GetComponent<MoonstoneGenerator> ();
		myTransform = transform;
	}
	
	void Update () {
		if (myTransform.position.y < point.position.y) {
			
			// The gap is platformDistance plus a value in [-2, 5), so with a distance of 10,
			// platforms land 8 to 15 units apart.
			random = Random.Range(-2f, 5f);

			platformSelectorLevel1 = Random.Range (0, pooledPlatforms.Length);

			myTransform.position = new Vector3 (myTransform.position.x,
				myTransform.position.y + platformDistance + random,
				myTransform.position.z);

			GameObject newPlatform = pooledPlatforms [platformSelectorLevel1].GetPooledObject();

			newPlatform.transform.position = myTransform.position;
			newPlatform.transform.rotation = myTransform.rotation;
			newPlatform.SetActive(true);

			// Gaps at the upper end put moonstones 5 units right, the others 5 left; a 25% roll
			// decides whether any spawn.
			if (random >= 2.5f) {
				msXpos = 5f;
			} else
				msXpos = -5f;

			if (Random.Range(0f, 100f) <= 25f) {
				moonstoneGenerator.SpawnMoonstones(new Vector3 (
					myTransform.position.x + msXpos,
					myTransform.position.y + Random.Range(-5, 5),
					myTransform.position.z));
			}
			
		}
		platformPosition = myTransform.position;
	}
}
