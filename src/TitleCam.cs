/*
 * Runs the title screen from the camera. Awake prepares settings, trophies, sounds and music;
 * TitleUI then drops the camera in, plays the score animation, steps through pending trophy
 * unlocks, may show rating or badge screens, and waits until Tap sets isStart. It then flies the
 * camera out, loads the chosen song or credits scene and activates it after a short delay.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;

public class TitleCam : MonoBehaviour {
	
	public static TitleCam instance = null;

	public bool isStart;
	public bool isInputable;

	public TitleShade shade;

	public TextMesh text;

	public SpriteRenderer alphaFilter;

	public Renderer maskUp;
	public Renderer maskDown;

	public ParticleSystem highScoreAlphaFadeOutPar;
	public ParticleSystem fadeToFull;
	public ParticleSystem fragile;
	public ParticleSystem textPar;

	public AudioClip gameStartSfx;
	public AudioClip gameOverSfx;
	public AudioClip creditsSfx;

	public bool isGotoCredits;

	public static int rateCoolDown;

	void Awake(){
		instance = this;
		if(QualitySettingUI.currentQuality == QualitySettingUI.Quality.Medium){
			BloomPro b = Camera.main.GetComponent<BloomPro>();
			if(b != null){
				b.enabled = false;
			}
		}
		UIManager.SwitchUI(UIType.Title);
		TrophyManager.Initialize();
		TrophyManager.CheckTrophyAll();
		shade = GetComponentInChildren<TitleShade> ();
		Time.timeScale = 1;
		PlayerBehavior.instance.InitPerformer();
		if(Loading.firstTime){
			Sfx.player.PlaySFX(PlayerBehavior.performer.gameTitleVoice);
			Loading.firstTime = false;
			AdsManager.Init();
		}
		AssetHolder.instance.AwakeContoller();
		Music.player.filter.enabled = true;
		Sfx.player.PlaySFX(gameOverSfx,0.7f);

		// No random song while trophies are pending, since the unlock sequence steps through the
		// songs to each unlocked one.
		if(!Music.player.isLoop){
			if(TrophyManager.trophiesReadyToUnlock.Count <= 0){
				Music.player.RandomSong();
			}
		}
	}

	// Use this for initialization
	void Start () {
		

		isGotoCredits = false;

		StartCoroutine(TitleUI());
	
	}

	IEnumerator CheckIfTrophyUnlocked(){
		// gifts refers to the same list as TrophyManager.trophiesReadyToUnlock, so each Remove
		// also shrinks the shared list.
		List<int> gifts = TrophyManager.trophiesReadyToUnlock;
		
		if(gifts.Count > 0){
			yield return StartCoroutine(WaitForExactTime(1));
		}
		
		while(gifts.Count > 0){
			TitleScore.instance.tapToStart.color = Color.white;
			yield return StartCoroutine(UnlockAnimation(gifts[0]));
			gifts.Remove(gifts[0]);
			if(gifts.Count > 0){
				yield return StartCoroutine(WaitForExactTime(0.4f));
			}
		}

		TrophyManager.trophiesReadyToUnlock.Clear();
	}

	IEnumerator UnlockAnimation(int id){
		// Music.player.que counts from 1, so trophy id 2 targets que 3; from que 5 the loop steps
		// back twice, 0.2 seconds apart.
		id ++;
		while(Music.player.que != id){
			if(Music.player.que > id){
				Music.player.PreviousSong();
			}
			else{
				Music.player.NextSong();
			}
			TitleScore.instance.tapToStart.color = Color.white;
			SongSwitcher.instance.SwitchSong();
			yield return StartCoroutine(WaitForExactTime(0.2f));
		}
		yield return StartCoroutine(WaitForExactTime(0.6f));
		yield return SongSwitcher.instance.StartCoroutine(SongSwitcher.instance.PlayUnlockVFX());
	}






	/// <summary>
	/// Counts scaled game time: progress gains deltaTime * timeScale / time per frame, so 0.4
	/// seconds at 60 fps takes about 24 frames, and a timeScale of 0 never finishes.
	/// </summary>
	IEnumerator WaitForExactTime(float time){
		float progress = 0;
		float v = 1 / time;
		while(progress < 1){
			progress += Time.deltaTime * Time.timeScale * v;
			yield return null;
		}
	}




	IEnumerator TitleUI(){
		

		// Drops the camera in from 10 units below; kept so it can be stopped if the player starts
		// before the bounce ends.
		Coroutine entry = StartCoroutine(EasingCoroutine(transform,transform.position + 10 * Vector3.down,transform.position,1.5f,Ease.OutElastic,1.7f));

		isInputable = false;
		PlayerController.Playable = true;




		bool	isTopScore = false;

		// With a new record the sequence waits for the score animation; otherwise ads are
		// requested and the animation runs alongside the rest.
		if(TitleScore.isTopScored){
			highScoreAlphaFadeOutPar.Play();
			isTopScore = true;
			yield return TitleScore.instance.ScoreAnimation();
		}
		else{
			AdsManager.CallAds();
			TitleScore.instance.ScoreAnimation();
		}


		yield return StartCoroutine(CheckIfTrophyUnlocked());
		
		
		yield return StartCoroutine(WaitForExactTime(0.66f));

		// The rating prompt needs a new record, no cooldown, the fourth dataCollector entry at 75
		// or more and no saved Rated key; every other visit lowers the cooldown by one, floored at
		// 0.
		if(isTopScore && rateCoolDown == 0 && TrophyManager.dataCollector[3] >= 75 && !PlayerPrefs.HasKey("Rated")){
			AndroidRateUsPopUp popUP = AndroidRateUsPopUp.Create("Like this game?", "Rate to support us!", "market://details?id=com.example.BeatStomperAndroid");
			popUP.ActionComplete += onRatePopUpClose;	
		}
		
		else{
			rateCoolDown -= 1;
			rateCoolDown = Mathf.Max(rateCoolDown,0);
		}

		// A value of 1 shows the badge screen once, then becomes 2 so later visits skip it.
		if(PlayerPrefs.GetInt("IsGetBadge",0) == 1){
			PlayerPrefs.SetInt("IsGetBadge",2);
			UIManager.SwitchUI(UIType.Badge);
		}

		yield return null;
		isInputable = true;

		TitleScore.instance.tapToStartSwitch = true;

		while(!isStart){
			yield return null;
		}




		StopCoroutine(entry);
		// position - 10 * down is 10 units up, so the camera exits upward.
		StartCoroutine(EasingCoroutine(transform,transform.position,transform.position - 10 * Vector3.down,0.35f,Ease.InBack,3f));
		StartCoroutine(EasingCoroutine(fragile.transform,fragile.transform.position,fragile.transform.position + 3 * Vector3.up,0.35f,Ease.InBack,1.7f));
		Sfx.player.PlaySFX(gameStartSfx,0.7f);
		if(isGotoCredits){
			ScenePreloader.LoadScene("Credits");
			CreditsPageController.bgColor = Camera.main.backgroundColor;
			Sfx.player.PlaySFX(creditsSfx);
		}
		else{
			ScenePreloader.LoadScene(Music.player.que);
			Sfx.player.PlaySFX(PlayerBehavior.performer.gameStartVoice[Random.Range(0,PlayerBehavior.performer.gameStartVoice.Length)],2);
		}
		fadeToFull.Play();

		yield return StartCoroutine(WaitForExactTime(0.36f));






		// The scene load began above; activation waits until the 0.36 second exit has played.
		ScenePreloader.async.allowSceneActivation = true;
	}


	/// <summary>
	/// Moves t along the eased curve between the two points; progress can pass 1 on the last frame,
	/// so the final line snaps exactly onto the end point.
	/// </summary>
	IEnumerator EasingCoroutine(Transform t, Vector3 from , Vector3 to , float duration, Ease easeType, float overshoot){
		float progress = 0;
		float v = 1f / duration;


		while(progress < 1){
			progress += Time.deltaTime * v * Time.timeScale;
			float value = DOVirtual.EasedValue(0,1,progress,easeType,overshoot);
			Vector3 vect = from + (to - from) * value;
			t.position = vect;

			yield return null;
		}
		t.position = to;
	}







	// Update is called once per frame
	void Update () {

		ColorChanger.instance.colorAngleTo += ColorChanger.instance.v * Time.deltaTime * Time.timeScale * 0.5f;

		text.color = ColorChanger.instance.colorA;

		textPar.startColor = new Color(ColorChanger.instance.colorA.r,ColorChanger.instance.colorA.g,ColorChanger.instance.colorA.b,0.15f);
		if(Input.GetKeyDown(KeyCode.Space)){
			Tap();
		}

		if(Input.GetKeyDown(KeyCode.Z)){
			TrophyManager.UnlockAll();
		}

		// Escape on the base layer asks to quit; on any other layer it returns to the title.
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(UIManager.currentLayer == 0){
				AndroidDialog dialog = AndroidDialog.Create ("Leave Game?",string.Empty,"Yes","No");
				dialog.ActionComplete += OnDialogClose;
			}
			else{
				UIManager.SwitchUI(UIType.Title);
			}
		}
		
	}

	private void OnDialogClose(AndroidDialogResult result) {

		switch(result)
		{
		case AndroidDialogResult.YES:
			Application.Quit();
			break;
		case AndroidDialogResult.NO:
			break;
			
		}
	}



	public void Tap(){
		// Starting needs the current song unlocked (trophies indexed by que - 1), the title on
		// layer 0 and input enabled after the intro.
		if(TrophyManager.trophies[Music.player.que-1] == 1 && UIManager.currentLayer == 0 && UIManager.currentState == UIType.Title && isInputable){
			isStart = true;
		}
	}



	void onRatePopUpClose(AndroidDialogResult result)
	{
		
		// Rated and declined both save the Rated key so the prompt is not shown again; remind sets
		// rateCoolDown to 10, which holds it back for the next ten title visits.
		switch (result)
		{
		case AndroidDialogResult.RATED:
			PlayerPrefs.SetInt("Rated",1);
			Dictionary<string,object> rateEvent = new Dictionary<string, object>();
			rateEvent.Add("rate","yes");
			Analytics.CustomEvent("RateApp",rateEvent);
			break;
		case AndroidDialogResult.REMIND:
			Dictionary<string, object> rateEvent2 = new Dictionary<string, object>();
			rateEvent2.Add("rate","wait");
			Analytics.CustomEvent("RateApp",rateEvent2);
			TitleCam.rateCoolDown = 10;
			break;
		case AndroidDialogResult.DECLINED:
			PlayerPrefs.SetInt("Rated",1);
			Dictionary<string, object> rateEvent3 = new Dictionary<string, object>();
			rateEvent3.Add("rate","no");
			Analytics.CustomEvent("RateApp",rateEvent3);
			break;
		}
	}
}
