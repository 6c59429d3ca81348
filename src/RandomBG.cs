/*
 * In Awake, picks a random prefab from Resources "BG", instantiates it here and parents it to the
 * main camera so it follows the view.
 */
using UnityEngine;

public class RandomBG : MonoBehaviour {

	public GameObject[] backgrounds;

	void Awake() {
		GenerateBackground ();
	}

	void GenerateBackground() {
		backgrounds = Resources.LoadAll<GameObject> ("BG");
		GameObject newBG = backgrounds [(Random.Range (0, backgrounds.Length))];

		newBG = Instantiate (newBG, transform.position, Quaternion.identity);
		newBG.transform.SetParent (Camera.main.transform);
	}
}
