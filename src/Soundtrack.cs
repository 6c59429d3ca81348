/*
 * Keeps one music player across scene loads: the first instance persists and later copies destroy
 * themselves. At Start, volume is 0.5 if background music is on, otherwise 0.
 */
using UnityEngine;

public class Soundtrack : MonoBehaviour {
	AudioSource audioSource;
	GameControl gameControl;

	public static Soundtrack instance;
	void Awake()
	{
		if (instance == null)
		{
			DontDestroyOnLoad (this.gameObject);
			instance = this;
		}
		else if (instance != null)
		{
			Destroy (this.gameObject);
		}
	}

	void Start() {
		gameControl = GameControl.instance.GetComponent<GameControl>();
		audioSource = this.GetComponent<AudioSource>();
		if (gameControl.BGMon == true) {
			audioSource.volume = 0.5f;
		} else
			audioSource.volume = 0;
	}	
}
