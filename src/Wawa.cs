/*
 * Loops a sprite sheet by moving the texture offset across frame equal cells at v frames per
 * second.
 */
using UnityEngine;

public class Wawa : MonoBehaviour {

	public int frame;
	float progress;
	Material m;
	float flickDistance;
	public float v = 10;
	
	// Use this for initialization
	void Start () {
		m = GetComponent<Renderer>().material;
		flickDistance = 1f / frame;
	}
	
	// Update is called once per frame
	void Update () {
		progress += Time.deltaTime * v;
		// With frame 4 and v 10, progress wraps every 0.4 s and the offsets step through 0, 0.25,
		// 0.5 and 0.75.
		progress %= frame;
		var index = Mathf.Floor(progress);

		m.SetTextureOffset ("_MainTex", new Vector2 (index * flickDistance, 0));
	}
}
