/*
 * Fires the cached Animator's "Cancelling" trigger when Cancel is called; Start must run first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ConfirmationScreen : MonoBehaviour {

	Animator anim;
	Scene scene;

	// Use this for initialization
	void Start () {
		anim = GetComponent<Animator> ();	
	}

	public void Cancel(){
		anim.SetTrigger ("Cancelling");
	}
}
