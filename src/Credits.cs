/*
 * Plays the tap sound, then loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Credits : MonoBehaviour {
	SoundManager soundManager;

	// Use this for initialization
	void Start () {
		soundManager = SoundManager.instance.GetComponent<SoundManager>();
	}	

	public void GoToMainMenu() {
		soundManager.OnTap ();
		SceneManager.LoadScene (0);
	}
}
