/*
 * Resets the Toggle to off at Start, and copies its state into GameControl.DevMode when
 * DevModeMobile is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DevMode : MonoBehaviour {

	Toggle devMode;
	GameControl gameControl;

	void Start () {
		gameControl = GameControl.instance.GetComponent<GameControl>();
		devMode = GetComponent<Toggle>();
		devMode.isOn = false;
	}

	public void DevModeMobile () {
		if (devMode.isOn) {
			gameControl.DevMode = true;
		} else
			gameControl.DevMode = false;
	}
}
