/*
 * A menu button that opens the ad screen, or the pro screen once ads are off, and each frame shows
 * the ad countdown while easing its sprite toward the theme colour at half alpha.
 */
using UnityEngine;
using UnityEngine.Analytics;
using System;

public class AdsButton : UIButton {

	private SpriteRenderer spriteRenderer;
	public Sprite proSprite;
	public TextMesh CDtext;

	void Awake () {
		spriteRenderer = GetComponent<SpriteRenderer>();

	}

	public override void Released () {
		base.Released();
		if(!AdsManager.NoAds)
		{
			UIManager.SwitchUI(UIType.Ad);

		}
		else
		{
			UIManager.SwitchUI(UIType.AdPro);
		}

	}

	public void Update()
	{
		CDtext.text = AdsManager.AdsCD.ToString();
		ButtonColor();
	}

	private void ButtonColor() {
		Color orgColor = ColorChanger.instance.colorA;
		orgColor = new Color(orgColor.r, orgColor.g, orgColor.b, 0.5f);
		// The factor 1 - 0.9^(deltaTime*60) keeps the easing speed independent of frame rate: at
		// 60 fps it is 0.1, at 30 fps 0.19, so the same share of the gap closes each second.
		Color lerpColor = Color.Lerp(spriteRenderer.color, orgColor, 1 - Mathf.Pow(0.9f, Time.deltaTime * 60));		
		spriteRenderer.color = lerpColor;	

		// With ads off, the countdown set in Update is overwritten every frame by the fixed label,
		// a half-random colour and the pro sprite.
		if(AdsManager.NoAds)
		{
			CDtext.text = "EPIC";
			CDtext.color = Color.Lerp(lerpColor,new Color(UnityEngine.Random.Range(0f,1f),UnityEngine.Random.Range(0f,1f),UnityEngine.Random.Range(0f,1f),1),0.5f);
			spriteRenderer.sprite = proSprite;
		}
		else
		{
			// Subtracting from white inverts the text against the button; since the button alpha
			// settles at 0.5, the text alpha settles at 0.5 too.
			CDtext.color = Color.white - lerpColor; 
		}
	}
}
