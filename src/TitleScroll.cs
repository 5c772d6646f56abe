/*
 * Offsets the object from its start by the title camera's displacement from (0, 4.25, -10) times
 * parallax.
 */
using UnityEngine;

public class TitleScroll : MonoBehaviour {

	Vector3 startPos;
	Vector3 parentAnchor = new Vector3(0,4.25f,-10);
	Transform parent;
	public float parallax;

	void Awake(){
		startPos = transform.position;
	}
	
	void Start(){
		parent = TitleCam.instance.transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		transform.position = startPos + (parent.position - parentAnchor) * parallax;

	}
}
