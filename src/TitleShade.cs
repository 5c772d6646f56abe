/*
 * Flickers a black overlay by up to 3% while its alpha eases toward alphaP, closing 20% of the gap
 * per frame at 60 fps.
 */
using UnityEngine;

public class TitleShade : MonoBehaviour {

	public float alpha;
	SpriteRenderer ren;
	public float alphaP = 0.5f;



	void Start () {
		alpha = 0;
		alphaP = 0.5f;
		ren =  GetComponent<SpriteRenderer> ();
	}

	void Update () {
		if(Music.player != null){
			ren.color = Color.black * alpha * (1 + Random.Range(-0.03f,0.03f));
		}
		alpha = Mathf.Lerp(alpha, alphaP, 1 - Mathf.Pow(0.8f, Time.deltaTime * 60));
	}
}
