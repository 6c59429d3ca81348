using UnityEngine;

public class ScrollUV : MonoBehaviour {
	MeshRenderer mr;
	Material mat;
	Vector2 offset;

	public bool isScrolling;

	public static ScrollUV instance;

	void Awake() {
		instance = this;
	}
	// Use this for initialization
	void Start () {
		mr = GetComponent<MeshRenderer> ();
		// .material returns a per-renderer copy, so scrolling leaves the shared material asset
		// unchanged.
		mat = mr.material;
		offset = mat.mainTextureOffset;

	}
	
	// Update is called once per frame
	void Update () {
		Parallax ();
	}

	void Parallax() {
		if (isScrolling) {
			// Advances 1/30 per second, so the texture repeats every 30 seconds.
			offset.y += Time.deltaTime / 30f;
		}
		mat.mainTextureOffset = offset;
	}
}
