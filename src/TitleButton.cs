/*
 * Drives a clickable sprite button on the title screen. Each frame it tests the pointer against
 * its own collider, picks an idle, hover or pressed state and eases the sprite colour toward that
 * state's colour. A release over the button runs the action for its buttonType, such as toggling
 * looping, opening options or stepping songs. Input counts only while UIManager shows the title on
 * layer 0.
 */
using UnityEngine;

public class TitleButton : MonoBehaviour { 
	
	Collider2D coll;
	public TitleButtonType buttonType;
	public AudioClip buttonSFX;
	SpriteRenderer spriteRenderer;

	// Button State.
	// 0. Idle.
	// 1. hover.
	// 2. Click.
	int buttonState;
	/// <summary>
	/// Resting state when the button is not pressed; the Loop button sets it to 1 while looping is
	/// off, so its resting look is the full-alpha hover colour.
	/// </summary>
	int _buttonIdleState;

	Vector3 _initPosition;

	public Sprite isLoop;
	public Sprite isNotLoop;

	// Use this for initialization
	void Awake () {
		coll = GetComponent<Collider2D> ();
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}
	void Start(){
		Initialized ();
	}
	
	// Update is called once per frame
	void Update () {

		Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		Vector2 _point = new Vector2(point.x,point.y);

		if(coll == Physics2D.OverlapPoint(_point) && UIManager.currentState == UIType.Title && UIManager.currentLayer == 0){

			if(Input.GetMouseButtonUp(0)){
				ButtonReleased();
			}
			// On the release frame GetMouseButton is already false, so the state drops back to
			// idle in the same frame the action runs.
			if(Input.GetMouseButton(0)){
				buttonState = 2;
			}

			else{
				buttonState = _buttonIdleState;
			}
		
		}
		else{
			buttonState = _buttonIdleState;
		}

		if(buttonType == TitleButtonType.Option){
			// Keeps the Option button (2 - initial x) to the left of 2 * screenRatioAdjust:
			// initial x 1.5 and ratio 1.2 give 2.4 - 0.5 = 1.9. It also spins 60 degrees per
			// second.
			transform.position = new Vector3(2 * AssetHolder.screenRatioAdjust - (2 - _initPosition.x), _initPosition.y,_initPosition.z);
			transform.Rotate(Vector3.forward * -60 * Time.deltaTime);
		}



		ButtonColor ();

	}

	void ButtonColor(){
		switch(buttonState){
		// IDLE
		case 0:
			Color colorI = ColorChanger.instance.colorA;
			colorI = new Color(colorI.r,colorI.g,colorI.b,0.5f);
			// 1 - 0.9^(dt*60) keeps the easing frame-rate independent: at 60 fps each frame closes
			// 10% of the remaining gap.
			Color _currentColorI = Color.Lerp(spriteRenderer.color,colorI,1 - Mathf.Pow(0.9f,Time.deltaTime * 60));
			spriteRenderer.color = _currentColorI;
			break;
		// HOVER
		case 1:
			Color colorH = ColorChanger.instance.colorA;
			colorH = new Color(colorH.r,colorH.g,colorH.b,1);
			Color _currentColorH = Color.Lerp(spriteRenderer.color,colorH,1 - Mathf.Pow(0.9f,Time.deltaTime * 60));
			spriteRenderer.color = _currentColorH;
			break;
		// CLICK
		case 2:
			Color colorC = Color.white;
			colorC = new Color(colorC.r,colorC.g,colorC.b,1);
			Color _currentColorC = Color.Lerp(spriteRenderer.color,colorC,1 - Mathf.Pow(0.9f,Time.deltaTime * 60));
			spriteRenderer.color = _currentColorC;
			break;
		}
	}

	void Initialized(){
		switch(buttonType){
		case TitleButtonType.Loop:
			if(Music.player.isLoop){
				_buttonIdleState = 0;
				spriteRenderer.sprite = isLoop;
			}
			else{
				_buttonIdleState = 1;
				spriteRenderer.sprite = isNotLoop;
			}
			break;
		case TitleButtonType.Option:
			break;
		case TitleButtonType.Rank:
			break;
		}
		_initPosition = transform.position;
	}







	void ButtonReleased(){
		if(TouchController.script != null){
			// Set during Update, before TouchController's coroutine resumes this frame, so its
			// release check sees the flag and does not also treat this release as a tap to start.
			TouchController.script.isTouchingAnyWhere = true;
		}



		switch(buttonType){
		case TitleButtonType.Loop:
			Music.player.isLoop =! Music.player.isLoop;
			if(Music.player.isLoop){
				_buttonIdleState = 0;
				spriteRenderer.sprite = isLoop;
			}
			else{
				_buttonIdleState = 1;
				spriteRenderer.sprite = isNotLoop;
			}
			Sfx.player.PlaySFX(buttonSFX);
			break;


		case TitleButtonType.Option:
			UIManager.SwitchUI(1);
			break;

		case TitleButtonType.Rank:
			break;

		case TitleButtonType.PreviousSong:
			Music.player.PreviousSong();
			SongSwitcher.instance.SwitchSong();
			break;

		case TitleButtonType.NextSong:
			Music.player.NextSong();
			SongSwitcher.instance.SwitchSong();
			break;
		}
	}



}
