/*
 * Tracks each mouse or touch press in an endless coroutine. Tap-in particles follow the pointer,
 * projected 1 unit in front of the camera, and tap-out particles play on release. A short press
 * that no title button handled calls TitleCam.Tap and closes layer 1.
 */
using UnityEngine;
using System.Collections;

public class TouchController : MonoBehaviour {

	public static TouchController script;


	public ParticleSystem tapOutPar;
	public ParticleSystem tapInPar;

	public bool isTouching;

	public Vector2 startPos;
	public Vector2 currentPos;
	public Vector2 endPos;
	public Vector2 lastDelta;
	public bool isTouchingAnyWhere;

	public Vector3 projectPoint;



	void Awake(){
		script = this;
	}

	void Start () {
		StartCoroutine(TouchDetect());

	}

	void Update(){
		isTouching = Input.GetMouseButton(0);

	}

	IEnumerator TouchDetect(){
		while(true){
			while(!isTouching){
				yield return null;
			}

			startPos = Input.mousePosition;
			
			tapInPar.transform.position = projectPoint;
			
			tapInPar.Play();
			isTouchingAnyWhere = false;
			while(isTouching){
				currentPos = Input.mousePosition;
				lastDelta = currentPos - startPos;

				projectPoint = Camera.main.ScreenToWorldPoint(new Vector3(currentPos.x,currentPos.y,1));
				tapInPar.transform.position = projectPoint;

				yield return null;
			}
			
			endPos = Input.mousePosition;
			lastDelta = endPos - startPos;

			tapOutPar.transform.position = projectPoint;

			tapOutPar.Play();

			// Less than 10 pixels of movement counts as a tap, unless a title button set
			// isTouchingAnyWhere during this press.
			if(lastDelta.magnitude < 10 && !isTouchingAnyWhere){
				TitleCam.instance.Tap();
				if(UIManager.currentLayer == 1){
					UIManager.SwitchUI(UIType.Title);
				}
			}

			
			startPos = Vector2.zero;
			currentPos = Vector2.zero;
			endPos = Vector2.zero;
			lastDelta = Vector2.zero;

			yield return null;
		}
	}
}
