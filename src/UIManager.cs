/*
 * Routes the UI statically. Init indexes each UITypeTag by its UIType and initialises the tree.
 * SwitchUI records the current type and layer and flushes every type. Each frame, Update finds the
 * button under the first touch and passes on press, hold or release only when its layer matches
 * currentLayer.
 */
using UnityEngine;

public class UIManager : MonoBehaviour {

	public static int currentLayer = 0;

	public static UIType currentState;
	public static UITypeTag[] types;
	static Camera uiCamera;
	public static LayerMask layerMask;

	public static UIManager instance;
	public static bool isPressing;
	public static bool isInitialized;

	public ParticleSystem fadeToFull;
	public ParticleSystem fadeToAlpha;

	public void Init ()
	{	
		if (!isInitialized) {
			instance = this;

			layerMask = LayerMask.GetMask("UI");

			var typeTags = GetComponentsInChildren<UITypeTag>();
			types = new UITypeTag[typeTags.Length];
			foreach (var _type in typeTags) {
				// Each UIType must appear exactly once, with an int value below the tag count.
				types[(int)_type.state] = _type;
				_type.Init();
			}
			uiCamera = GetComponent<Camera>();

			gameObject.SetActive(true);
			DontDestroyOnLoad(gameObject);
		}
	}

	public static void SwitchUI (UIType type, int layerID = 0)
	{	
		// Does nothing until AssetHolder is initialised, while the layer-only overload has no such
		// check.
		if (AssetHolder.isInitialized) {

			currentState = type;
			currentLayer = layerID;

			UIStateFlush();
		}
	}

	public static void SwitchUI (int layerID)
	{
		currentLayer = layerID;
		UIStateFlush();
	}
	
	static void UIStateFlush ()
	{
		foreach (var _type in types) {
			_type.Flush(currentState, currentLayer);
		}
	}

	public static void AddButton (UIButton button, UIType type, int layer)
	{

		// The layer argument is a position in this type's layers array, not a UILayerTag.layer
		// value.
		types[(int)type].layers[layer].buttons.Add(button);

		button.transform.parent = types[(int)type].layers[layer].transform;
		button.initScale = button.transform.localScale;
		button.initPosition = button.transform.localPosition;
	}

	void Update ()
	{
		bool isPressed = false;
		bool isReleased = false;		
		isPressing = false;

		UIButton touchedButton = null;

		if (Input.touchCount > 0) {
			isPressed = Input.GetTouch(0).phase == TouchPhase.Began;
			isReleased = Input.GetTouch(0).phase == TouchPhase.Ended;
			isPressing = Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved;

			touchedButton = CheckButtonHit();
		}

		if (isPressed && touchedButton != null && currentLayer == touchedButton.layer)
			touchedButton.SetPressed();

		if (isPressing && touchedButton != null && currentLayer == touchedButton.layer)
			touchedButton.Pressing();

		if (isReleased && touchedButton != null && currentLayer == touchedButton.layer)
			touchedButton.SetReleased();
	}
	
	public static UIButton CheckButtonHit ()
	{
		Vector2 touchPosition = new Vector2 ();
			
		touchPosition = Input.GetTouch(0).position;
		
		UIButton i = null;	
		var v3 = uiCamera.ScreenToWorldPoint(touchPosition);
		// Tests one world point, converted with this object's camera, against 2D colliders on the
		// UI layer.
		Collider2D col = Physics2D.OverlapPoint( new Vector2(v3.x, v3.y), layerMask);
		if (col != null) {
			i = col.gameObject.GetComponent<UIButton>();
		}
		 
		return i;
	}

}
