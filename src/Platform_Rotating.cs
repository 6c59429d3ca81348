/*
 * Spins a platform about z at rotatingSpeed degrees per second and, if isRandomPosition is set,
 * pins it 7.5 units left or right of a stored position. Its collider follows the same dev-mode and
 * game-over rules as PlatformController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class Platform_Rotating : MonoBehaviour {
	float random;
	private Vector3 platformPos;
	public float rotatingSpeed = 20f;
	public bool isRandomPosition;

	[HideInInspector]
	public BoxCollider2D boxCol2D;

	Transform myTransform;

	GameControl gameControl;
	InGameManager inGameManager;

	void Start() {
		gameControl = GameControl.instance.GetComponent<GameControl>();
		inGameManager = InGameManager.gm.GetComponent<InGameManager>();
		myTransform = transform;
		StartCoroutine ("randomNumber");
		boxCol2D = GetComponent<BoxCollider2D> ();
		if (inGameManager.isEndlessMode) {
			// Outside endless mode, platformPos keeps its default of zero, so the offsets are
			// taken around world x 0.
			platformPos = PlatformGenerator2.instance.platformPosition;
		}
	}

	void Update() {
		myTransform.Rotate (0f, 0f, rotatingSpeed * Time.deltaTime);

		if (isRandomPosition) {
			
			// random is drawn once from [1, 10), so the left side is chosen about 4 times in 9.
			if (random < 5f) {
				// The platform keeps its own height while x and z come from platformPos.
				myTransform.position = new Vector3 (platformPos.x - 7.5f, myTransform.position.y, platformPos.z);
			} else {
				myTransform.position = new Vector3 (platformPos.x + 7.5f, myTransform.position.y, platformPos.z);
			}
		}
		DisableCollider ();
	}

	IEnumerator randomNumber() {
		random = Random.Range (1f, 10f);
		yield return new WaitForSeconds (2f);
	}

	void DisableCollider() {
		if (gameControl.DevMode) {
			boxCol2D.enabled = false;
		} else
			boxCol2D.enabled = true;
		if (inGameManager.isGameOver) {
			boxCol2D.enabled = false;
		}
	}
}
