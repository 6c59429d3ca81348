/*
 * Skin data asset: name, the number used to match purchases and equipped state, and a moonstone
 * price.
 */
using UnityEngine;

[CreateAssetMenu (menuName = "Skins")]
public class SkinObject : ScriptableObject {

	public string skinName = "Skin";

	public int skinNumber;

	public int price;

}
