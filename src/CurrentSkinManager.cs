/*
 * Asset, created from the Skins menu, that holds an array of skin objects.
 */
using UnityEngine;

[CreateAssetMenu (menuName = "Skins/CurrentSkin")]
public class CurrentSkinManager : ScriptableObject {

	public GameObject[] skinObjects;

}
