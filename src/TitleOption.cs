/*
 * Releasing opens the title menu. Each frame the button turns -60 degrees per second about its
 * forward axis and eases its sprite toward the theme colour at half alpha, closing about 10% of
 * the gap per frame at 60 fps.
 */
using UnityEngine;

public class TitleOption : UIButton {

	private SpriteRenderer spriteRenderer;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();

	}

	public override void Released () {

		UIManager.SwitchUI(UIType.TitleUI);
	}

	public void Update()
	{
		transform.Rotate(Vector3.forward * -60 * Time.deltaTime);
		ButtonColor();
	}

	private void ButtonColor() {
		Color orgColor = ColorChanger.instance.colorA;
		orgColor = new Color(orgColor.r, orgColor.g, orgColor.b, 0.5f);
		Color lerpColor = Color.Lerp(spriteRenderer.color, orgColor, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60));		
		spriteRenderer.color = lerpColor;		
	}
}
