/*
 * Animates the score readout on the title screen. Awake hides the texts and collapses the line;
 * TitleCam then calls ScoreAnimation, which starts either the new-record sequence or the staggered
 * fade-in of the stored best and last score, and returns that coroutine so the caller can wait on
 * it. Update flickers the new-record text and blinks the tap-to-start prompt once tapToStartSwitch
 * is set.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;





public class TitleScore : MonoBehaviour {

	public static TitleScore instance;

	public static bool isTopScored = false;
	/// <summary>
	/// Copy of the static flag taken in Awake, because ScoreAnimation clears the static one.
	/// </summary>
	bool _isTopScored;

	public TextMesh topScoreText;
	public TextMesh lastScoreText;
	public TextMesh tapToStart;

	public bool tapToStartSwitch;

	public Transform line;
	public Transform crown;

	public ParticleSystem highScorePar;
	public ParticleSystem explodePar;

	Vector3 lineScale;

	bool topScoreFlashed;

	float tapToStartProgress;



	void Awake(){
		instance = this;
		_isTopScored = isTopScored;
		tapToStartSwitch = false;
		tapToStart.color = Color.clear;
		// Unparented, keeping its world position, so it no longer follows its former parent.
		tapToStart.transform.parent = null;
		topScoreText.text = " ";
		lastScoreText.text = " ";
		
		topScoreText.color = Color.clear;
		crown.localScale = Vector3.zero;
		lineScale = line.localScale;
		// The line starts at zero width; lineScale keeps its full size for EaseLine.
		line.localScale = new Vector3(0,lineScale.y,lineScale.z);
		topScoreFlashed = isTopScored;
	}


	void Update(){
		if(topScoreFlashed){
			topScoreText.color = new Color(Random.Range(0.5f,1f),Random.Range(0.5f,1f),Random.Range(0.5f,1f),topScoreText.color.a);
		}

		if(tapToStartSwitch){
			tapToStartProgress += Time.deltaTime * Time.timeScale;
			// Hidden for half of every second, but only for an unlocked song; a locked song's
			// prompt stays lit.
			if(tapToStartProgress % 1f > 0.5f && TrophyManager.trophies[Music.player.que-1] == 1){
				tapToStart.color = Color.clear; 
			}
			else{
				if(_isTopScored){
					tapToStart.color = Color.white; 
				}
				else{
					tapToStart.color = new Color(Random.Range(0.75f,1f),Random.Range(0.75f,1f),Random.Range(0.75f,1f)); 
				}
			}
		}
	}

	/// <summary>
	/// Each step is started without waiting, so the parts overlap, each beginning 0.25 seconds
	/// after the previous one.
	/// </summary>
	IEnumerator NoNewRecordAnimation(){
		yield return StartCoroutine(WaitForExactTime(0.25f));
		StartCoroutine(EaseCrown());
		yield return StartCoroutine(WaitForExactTime(0.25f));
		StartCoroutine(EaseLine());
		yield return StartCoroutine(WaitForExactTime(0.25f));
		StartCoroutine(EaseTopScore());
		yield return StartCoroutine(WaitForExactTime(0.25f));
		StartCoroutine(EaseLastScore());
	}

	IEnumerator NewRecordAnimation(){
		Music.player.audioSoruce.mute = true;
		// The new best equals the score of the run just played.
		int topScore = LevelDesign.score;
		yield return StartCoroutine(EaseLine());
		Sfx.player.PlaySFX(SongSwitcher.instance.unlockSfx);
		CameraShake.script.Shake(0.1f,1.5f);
		yield return StartCoroutine(EaseNewRecord(topScore));
		Sfx.player.PlayVoice(PlayerBehavior.performer.highScoreVoice[Random.Range(0,PlayerBehavior.performer.highScoreVoice.Length)]);
		explodePar.Play();
		Music.player.audioSoruce.mute = false;
		CameraShake.script.Shake(0.3f,1f);
		AssetHolder.instance.distortionWave.PlayAtPos(new Vector3(0,4.5f,-9));
		yield return StartCoroutine(WaitForExactTime(0.1f));
		yield return StartCoroutine(EaseCrown());
	}



	IEnumerator EaseNewRecord(int score){
		
		float progress = 0;
		float duration = 1.5f;
		float yOffset = -8;
		float dt = 1f / duration;
		Vector3 endPos = topScoreText.transform.position;
		Vector3 endScale = topScoreText.transform.localScale;
		// The text starts 8 units low at 20 times its scale and lands with InCubic easing; alpha
		// follows raw progress.
		topScoreText.transform.position += Vector3.up * yOffset;
		while(progress < 1){
			
			progress += Time.deltaTime * dt * Time.timeScale;
			float value = DOVirtual.EasedValue(0,1,progress,Ease.InCubic);
			topScoreText.transform.position = new Vector3(endPos.x,endPos.y + Mathf.Lerp(yOffset,0,value),endPos.z);
			topScoreText.transform.localScale = Vector3.Lerp(endScale * 20,endScale * 1,value);
			topScoreText.color = new Color(topScoreText.color.r,topScoreText.color.g,topScoreText.color.b,progress);
			// Shows a random count below score * progress, e.g. score 1000 at progress 0.5 gives 0
			// to 499; the exact score is written after the loop.
			topScoreText.text = Random.Range(0,Mathf.RoundToInt(score * progress)).ToString();
			yield return null;
		}
		topScoreText.transform.localScale = endScale;
		topScoreText.text = score.ToString();
	}

	IEnumerator EaseLastScore(){	
		float progress = 0;
		float duration = 3f;
		float yOffset = 0.075f;
		float dt = 1f / duration;
		Vector3 endPos = lastScoreText.transform.position;
		// A zero score leaves the blank text set by ScoreAnimation.
		if(LevelDesign.score != 0){
			lastScoreText.text = LevelDesign.score.ToString();
		}
		while(progress < 1){
			progress += Time.deltaTime * dt * Time.timeScale;
			float value = DOVirtual.EasedValue(0,1,progress,Ease.OutQuint);
			lastScoreText.transform.position = new Vector3(endPos.x,endPos.y + Mathf.Lerp(yOffset,0,value),endPos.z);
			lastScoreText.color = new Color(lastScoreText.color.r,lastScoreText.color.g,lastScoreText.color.b,value);

			yield return null;
		}
	}




	IEnumerator EaseLine(){	
		float progress = 0;
		float duration = 1f;
		float dt = 1f / duration;
		
		
		while(progress < 1){
			progress += Time.deltaTime * dt * Time.timeScale;
			float value = DOVirtual.EasedValue(0,1,progress,Ease.OutQuint);
			line.localScale = new Vector3(value * lineScale.x,lineScale.y,lineScale.z);
			yield return null;
		}
	}



	IEnumerator EaseTopScore(){	
		

		float progress = 0;
		float duration = 3f;
		// Rises from 0.075 below into place while fading in white over 3 seconds.
		float yOffset = -0.075f;
		float dt = 1f / duration;
		Vector3 endPos = topScoreText.transform.position;

		while(progress < 1){
			progress += Time.deltaTime * dt * Time.timeScale;
			float value = DOVirtual.EasedValue(0,1,progress,Ease.OutQuint);
			topScoreText.transform.position = new Vector3(endPos.x,endPos.y + Mathf.Lerp(yOffset,0,value),endPos.z);
			topScoreText.color = new Color(1,1,1,value);

			yield return null;
		}
	}



	IEnumerator EaseCrown(){
		yield break;
	}









	IEnumerator WaitForExactTime(float time){
		float progress = 0;
		float v = 1 / time;
		while(progress < 1){
			progress += Time.deltaTime * Time.timeScale * v;
			yield return null;
		}
	}

	/// <summary>
	/// Reads the saved best under the Score key, and returns the started coroutine so TitleCam can
	/// yield on it.
	/// </summary>
	public Coroutine ScoreAnimation(){
		
		Coroutine _coroutine = null;
		int topScore = 0;
		if(PlayerPrefs.HasKey("Score")){
			topScore = PlayerPrefs.GetInt("Score");
		}
		if(isTopScored){
			
			lastScoreText.text = " ";
			_coroutine = StartCoroutine(NewRecordAnimation());

			// Cleared so the record sequence plays only once per new record.
			isTopScored = false;
			topScoreText.text = " ";
			lastScoreText.text = " ";
		}
		else{
			
			if(topScore != 0){
				topScoreText.text = PlayerPrefs.GetInt("Score").ToString();
			}
			else{
				topScoreText.text = "0";
			}
			lastScoreText.text = " ";

			topScoreText.color = Color.clear;
			
			_coroutine = StartCoroutine(NoNewRecordAnimation());
		}
		return _coroutine;
	}
}
