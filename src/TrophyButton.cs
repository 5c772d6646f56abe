/*
 * Release does only the base button's work. Each frame the sprite eases toward the theme colour at
 * half alpha, closing about 10% of the gap per frame at 60 fps.
 */
using UnityEngine;

public class TrophyButton : UIButton {
	
	private SpriteRenderer spriteRenderer;

	public override void Released () {
		base.Released();
	}

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();

	}
	public void Update()
	{
		ButtonColor();
	}

	private void ButtonColor() {
		Color orgColor = ColorChanger.instance.colorA;
		orgColor = new Color(orgColor.r, orgColor.g, orgColor.b, 0.5f);
		Color lerpColor = Color.Lerp(spriteRenderer.color, orgColor, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60));		
		spriteRenderer.color = lerpColor;		
	}
}
