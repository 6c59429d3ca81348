/*
 * Moves a platform back and forth, or round a loop, through waypoints set relative to its start,
 * easing each leg and pausing waitTime at each stop with an optional sound. Each frame Update
 * takes the offset to the next eased point from CalculatePlatformMovement and translates by it. It
 * then sets the collider from GameControl's dev mode and InGameManager's game-over flag.
 */
using UnityEngine;
using System;

public class PlatformController : MonoBehaviour {
	
	public Vector3[] localWaypoints;
	Vector3[] globalWaypoints;
	
	public float speed;
	public bool cyclic;
	public float waitTime;
	
	[Range(0,2)]
	public float easeAmount;
	
	int fromWaypointIndex;
	float percentBetweenWaypoints;
	float nextMoveTime;
	
	[HideInInspector]
	public BoxCollider2D boxCol2D;

	AudioSource audiosource;
	public AudioClip sfx;

	GameControl gameControl;
	InGameManager inGameManager;

	/// <summary>
	/// Fixes the waypoints in world space so the platform's own motion doesn't carry them.
	/// Re-running this on OnEnable picks up a position that was set before activation.
	/// </summary>
	void Init() {
		globalWaypoints = new Vector3[localWaypoints.Length];
		for (int i = 0; i < localWaypoints.Length; i++) {
			globalWaypoints[i] = localWaypoints[i] + transform.position;
		}
	}

	void Start () {
		Init ();
		gameControl = GameControl.instance.GetComponent<GameControl>();
		inGameManager = InGameManager.gm.GetComponent<InGameManager>();
		boxCol2D = GetComponent<BoxCollider2D> ();
		audiosource = GetComponent<AudioSource> ();
		if (audiosource != null) {
			if (gameControl.SFXon) {
				audiosource.volume = 1f;
			} else
				audiosource.volume = 0f;
		}
	}

	void OnEnable() {
		Init ();
	}

	void Update () {
		Vector3 velocity = CalculatePlatformMovement ();
		
		transform.Translate (velocity);
		DisableCollider ();
	}

	/// <summary>
	/// Bends 0–1 progress into an S-curve. With easeAmount 0 it is linear; with easeAmount 1, 0.25
	/// becomes 0.0625/(0.0625+0.5625)=0.1, and 0.5 stays 0.5.
	/// </summary>
	float Ease(float x) {
		float a = easeAmount + 1;
		return Mathf.Pow(x,a)/(Mathf.Pow(x,a) + Mathf.Pow(1-x,a));
	}
	
	Vector3 CalculatePlatformMovement() {
		
		if (Time.time < nextMoveTime) {
			return Vector3.zero;
		}

		fromWaypointIndex %= globalWaypoints.Length;
		int toWaypointIndex = (fromWaypointIndex + 1) % globalWaypoints.Length;
		float distanceBetweenWaypoints = Vector3.Distance (globalWaypoints [fromWaypointIndex], globalWaypoints [toWaypointIndex]) ;
		// Progress grows by speed over leg length, so speed 2 on a 4-unit leg takes 2 seconds.
		percentBetweenWaypoints += Time.deltaTime * speed/distanceBetweenWaypoints;
		percentBetweenWaypoints = Mathf.Clamp01 (percentBetweenWaypoints);
		float easedPercentBetweenWaypoints = Ease (percentBetweenWaypoints);
		 
		Vector3 newPos = Vector3.Lerp (globalWaypoints [fromWaypointIndex], globalWaypoints [toWaypointIndex], easedPercentBetweenWaypoints);

		if (percentBetweenWaypoints >= 1) {
			percentBetweenWaypoints = 0;
			fromWaypointIndex ++;
			
			// Non-cyclic paths ping-pong: with three waypoints, after leg 1→2 the index reaches 2,
			// resets to 0, and the reversed array leads back.
			if (!cyclic) {
				if (fromWaypointIndex >= globalWaypoints.Length - 1) {
					fromWaypointIndex = 0;
					Array.Reverse (globalWaypoints);
				}
			}

			nextMoveTime = Time.time + waitTime;
			if (audiosource != null)
				audiosource.PlayOneShot (sfx);
		}
		
		// The result is an offset for Translate, not a position.
		return newPos - transform.position;
	}
	
	void OnDrawGizmos() {
		if (localWaypoints != null) {
			Gizmos.color = Color.yellow;
			float size = .3f;
			
			for (int i = 0; i < localWaypoints.Length; i ++) {
				Vector3 globalWaypointPos = (Application.isPlaying)?globalWaypoints[i]:localWaypoints[i] + transform.position;
				Gizmos.DrawLine(globalWaypointPos - Vector3.up * size, globalWaypointPos + Vector3.up * size);
				Gizmos.DrawLine(globalWaypointPos - Vector3.left * size, globalWaypointPos + Vector3.left * size);
			}			
		}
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
