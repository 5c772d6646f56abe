/*
 * Drives each job of the game through the Play helpers: Run resets the static state, starts a new
 * host and types command strings ("wait", "tap", "key", "hold", "answer"), while Then keeps typing
 * into that same host, so every Then must follow a Run in its test. Assertions read the printed
 * text, mostly the status lines that start with "[", and also inspect live engine objects,
 * PlayerPrefs and static fields directly. Some tests change static state such as LevelDesign.score
 * between commands so that the next screen reacts to it.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

// One test a job of the game (shared/jobs.md), each driven through the host as a player drives it.
public class JobTests {

	/// <summary>
	/// Looks up a live object by name and takes its component; GameObject.Find gives null for an
	/// object not present (see Job20), so this throws rather than returning null.
	/// </summary>
	static T Find<T> (string name) => GameObject.Find(name).GetComponent<T>();

	[Fact]
	public void Job01_StartLoadsTheTitleAndGreetsOnlyTheFirstTime ()
	{
		// Game plays one song and returns to the title, so the title loads twice but the voice
		// greets only on the first load.
		var o = Run(Game);
		Assert.StartsWith("scene Loading loaded\nads initialized", o);
		// Index 0 is the status line printed by the start itself, before any command.
		Assert.StartsWith("[Title] Title 0 | song 1 unlocked | trophies 100000000", Status(o)[0]);
		Assert.Equal(2, Count(o, "scene Title loaded"));
		Assert.Equal(1, Count(o, "plays title voice"));
		Assert.Equal(1, AdsManager.AdsCD);
	}

	[Fact]
	public void Job02_TitleDropsInAndShowsTheTopScore ()
	{
		// With no commands only the start runs, so the camera is read before any time passes.
		Run();
		Assert.True(Camera.main.transform.position.y < 0);
		var o = Then("wait 1.5");
		// The last argument compares to two decimal places.
		Assert.Equal(4.25f, Camera.main.transform.position.y, 2);
		Assert.Contains("| top 0", Last(o));
		// Four quarter-second waits print four status lines; the blink is proven by finding the
		// prompt in some of them and missing from others.
		var blink = Status(Then("wait 0.25", "wait 0.25", "wait 0.25", "wait 0.25"));
		Assert.Contains(blink, s => s.Contains("Tap to start"));
		Assert.Contains(blink, s => !s.Contains("Tap to start"));
	}

	[Fact]
	public void Job02_NewRecordRunsTheRecordAnimation ()
	{
		Run("wait 1");
		// Set directly between commands so that the return to the title finds a score above the
		// stored top of 0.
		LevelDesign.score = 42;
		var o = Then(With(Game, "wait 0.5"));
		// Half a second after the return the record animation is still running: music muted,
		// camera not settled.
		Assert.True(Music.player.audioSoruce.mute);
		Assert.NotEqual(4.25f, Camera.main.transform.position.y);
		o += Then("wait 4");
		Assert.Equal(4.25f, Camera.main.transform.position.y, 3);
		// Cut from the last title load so the order check covers only the record animation's
		// sounds.
		var record = o.Substring(o.LastIndexOf("scene Title loaded"));
		Assert.True(record.IndexOf("SFX plays unlock") < record.IndexOf("Voice plays record voice"));
		Assert.Contains("| top 42", Last(o));
		Assert.False(Music.player.audioSoruce.mute);
		Assert.True(AssetHolder.instance.distortionWave.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(4.5f, AssetHolder.instance.distortionWave.transform.position.y);
		Assert.DoesNotContain("dialog", o);
	}

	[Fact]
	public void Job03_SpaceOrATapStartsOnlyAnUnlockedSong ()
	{
		// Space on the locked song 2 leaves the title showing; "tap 540 960" taps a screen point
		// rather than a named object.
		var o = Run("wait 1", "tap NextSong", "key Space", "wait 1");
		Assert.StartsWith("[Title] Title 0 | song 2 locked", Last(o));
		o = Then("tap PreviousSong", "tap 540 960", "wait 1");
		Assert.Contains("SFX plays start voice", o);
		Assert.StartsWith("[Song1] Play 0", Last(o));
	}

	[Fact]
	public void Job04_BrowsingChangesTheSongAndWhatIsShown ()
	{
		var o = Run("wait 1", "tap NextSong", "tap PreviousSong", "tap PreviousSong");
		// The two skipped lines come before the taps, leaving one per tap; field 1 of " | " is the
		// song. Browsing back from song 1 wraps to song 9: 1 → 2 → 1 → 9.
		Assert.Equal(new[] { "song 2 locked", "song 1 unlocked", "song 9 locked" }, Status(o).Skip(2).Select(s => s.Split(" | ")[1]));
		// Holding a slide for half a second selects that song.
		o = Then("hold SongSlide5 0.5");
		Assert.Contains("song 5 locked", Last(o));
		Assert.Equal("Song 5", SongSwitcher.instance.songName.text);
		Assert.True(SongSwitcher.instance.lockIcon.enabled);
		Then("hold SongSlide1 0.2");
		Assert.False(SongSwitcher.instance.lockIcon.enabled);
	}

	[Fact]
	public void Job05_LoopKeepsTheSongOverTheNextTitle ()
	{
		// Deleting data reloads the title, which shows here whether the browsed song 2 survives
		// the reload.
		var reload = new[] { "tap NextSong", "tap TitleOption", "wait 1", "tap DeleteDataButton", "wait 1", "tap DeleteDataCheck", "wait 1" };
		var o = Run(With(new[] { "wait 1" }, reload));
		Assert.Contains("song 1 unlocked", Last(o));
		// With Loop on, the same reload keeps song 2 instead of falling back to song 1.
		o = Then(With(new[] { "tap Loop" }, reload));
		Assert.Contains("SFX plays loop", o);
		Assert.Contains("song 2 locked", Last(o));
		Assert.Equal("loop on", Find<SpriteRenderer>("Loop").sprite.name);
		Then("tap Loop");
		// A second tap turns looping off again and swaps the sprite back.
		Assert.False(Music.player.isLoop);
		Assert.Equal("loop off", Find<SpriteRenderer>("Loop").sprite.name);
	}

	[Fact]
	public void Job06_TitleOverlayClosesOnATapAnywhereOrEscape ()
	{
		var o = Run("wait 1", "tap Option", "tap 540 960", "tap Option", "key Escape");
		// Substring(8) drops the eight characters of "[Title] ", leaving the overlay name and its
		// 1/0 flag for each of the four inputs.
		Assert.Equal(new[] { "Title 1", "Title 0", "Title 1", "Title 0" }, Status(o).Skip(2).Select(s => s.Split(" | ")[0].Substring(8)));
		Assert.DoesNotContain("dialog", o);
	}

	[Fact]
	public void Job07_OptionsScreenOpensAndGoesBack ()
	{
		var o = Run("wait 1", "tap TitleOption", "wait 1", "tap TitleUIBack", "wait 0.5");
		// Index 2 is the line printed by the tap on TitleOption.
		Assert.StartsWith("[Title] TitleUI 0", Status(o)[2]);
		Assert.StartsWith("[Title] Title 0", Last(o));
	}

	[Fact]
	public void Job08_MutedSoundsNoLongerPlay ()
	{
		Run("wait 1", "tap Option", "tap MusicButton", "tap SfxButton", "tap VoiceButton");
		// Each toggle's state is read from the name of its sprite.
		Assert.Equal(new[] { "music off", "sfx off", "voice off" }, new[] { "MusicButton", "SfxButton", "VoiceButton" }.Select(n => Find<SpriteRenderer>(n).sprite.name));
		Assert.True(Sfx.player.isMuteVoice);
		// With all three muted, nothing at all is reported as playing.
		Assert.DoesNotContain("plays", Then("key Escape", "tap NextSong", "tap Loop"));
		// Turning only music back on brings music back while SFX stays silent.
		var o = Then("tap Option", "tap MusicButton", "key Escape", "tap NextSong");
		Assert.Contains("Music plays Song 3", o);
		Assert.DoesNotContain("SFX", o);
	}

	[Fact]
	public void Job09_QualityIsSavedAndMediumTurnsBloomOff ()
	{
		Run("wait 1");
		// A fresh game starts with bloom off.
		Assert.False(Camera.main.GetComponent<BloomPro>().enabled);
		Then("tap TitleOption", "wait 1", "tap QualityHigh");
		// High is stored as 1 and medium as 0 (see the end of this test); the chosen button is
		// fully opaque and the other is at half alpha.
		Assert.Equal(1, PlayerPrefs.GetInt("quality"));
		Assert.Equal(1f, Find<SpriteRenderer>("QualityHigh").color.a);
		Assert.Equal(0.5f, Find<SpriteRenderer>("QualityMedium").color.a);
		Then("key Z", "wait 0.1");
		// The same component reference is kept so the later check sees the same BloomPro switched
		// off.
		var bloom = Camera.main.GetComponent<BloomPro>();
		Assert.True(bloom.enabled);
		Then("tap TitleOption", "wait 1", "tap QualityMedium");
		Assert.False(bloom.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("quality"));
	}

	[Fact]
	public void Job10_DeleteDataAsksThenClearsEverything ()
	{
		var o = Run("wait 1", "key Z", "wait 1", "tap TitleOption", "wait 1", "tap DeleteDataButton", "wait 1", "tap DeleteDataNotCheck", "wait 1");
		// ^3 is the third line from the end, printed by the wait after DeleteDataButton while the
		// dialog is up; declining returns to TitleUI.
		Assert.StartsWith("[Title] Dialog 0", Status(o)[^3]);
		Assert.StartsWith("[Title] TitleUI 0", Last(o));
		o = Then("tap DeleteDataButton", "wait 1", "tap DeleteDataCheck", "wait 1");
		Assert.Contains("scene Title loaded", o);
		// After confirming, the trophies are back to their fresh-start value from Job01, the badge
		// key is gone and the score is 0.
		Assert.Contains("trophies 100000000", Last(o));
		Assert.False(PlayerPrefs.HasKey("IsGetBadge"));
		Assert.Equal(0, LevelDesign.score);
	}

	[Fact]
	public void Job11_UnlockedTrophiesAreWalkedToOnTheTitle ()
	{
		var o = Run("wait 3", "key Z", "wait 0.5");
		Assert.Contains("THEME UNLOCKED / Level One", Last(o));
		// Each pop-up of the check shows in its turn, none cut short by the next.
		o = Then(Enumerable.Repeat("wait 0.5", 50).ToArray());
		// Only pop-up lines contain " / "; a pop-up lasting over several waits repeats, so
		// Distinct leaves each title once in the order shown.
		var shown = Status(o).Where(s => s.Contains(" / ")).Select(s => s.Split(" / ")[1]).Distinct();
		Assert.Equal(new[] { "Level One", "Who Your Are", "Apocalypse", "Honesty & Time", "Doesn't Matter", "StarDrive", "LΞGΞND", "EPIC Badge", "Level Four" }, shown);
		// The unlock sound is counted over the whole 25 seconds of waits.
		Assert.Equal(8, Count(o, "SFX plays unlock"));
		// All nine trophy digits are set and the last song is playable.
		Assert.Contains("song 9 unlocked | trophies 111111111", Last(o));
		Assert.Equal(1, PlayerPrefs.GetInt("StarDrive"));
		Assert.False(SongSwitcher.instance.lockIcon.enabled);
	}

	[Fact]
	public void Job12_EpicBadgeShowsAndEndsTheAds ()
	{
		var o = Run("wait 1", "key Z", "wait 25");
		Assert.Contains("Voice plays awesome", o);
		Assert.StartsWith("[Title] Badge 0", Last(o));
		Assert.StartsWith("[Title] Title 0", Last(Then("tap EpicBack", "wait 1")));
		Assert.Equal("EPIC", Find<TextMesh>("AdsCountdown").text);
		Assert.StartsWith("[Title] AdPro 0", Last(Then("tap AdsButton", "wait 0.5")));
		// The countdown is taken after AdPro opens; a full game afterwards must show no ad and
		// leave it unchanged.
		int countdown = AdsManager.AdsCD;
		Assert.DoesNotContain("ad shown", Then(With(new[] { "tap AdProBack" }, Game)));
		Assert.Equal(countdown, AdsManager.AdsCD);
	}

	[Fact]
	public void Job13_ShortcutsUnlockTrophiesAndReloadTheTitle ()
	{
		var o = Run("wait 1", "tap TitleOption", "wait 1", "tap CheatButton", "wait 0.5");
		Assert.Contains("trophies 110111110", Last(o));
		// A second Run starts a fresh game; with the score at its fresh value CreditsButton
		// unlocks every trophy and reloads the title (two loads: start and reload) rather than
		// opening Credits as in Job14.
		o = Run("wait 1", "tap TitleOption", "wait 1", "tap CreditsButton", "wait 0.5");
		Assert.Contains("trophies 111111111", Last(o));
		Assert.Equal(2, Count(o, "scene Title loaded"));
		Assert.DoesNotContain("Credits", o);
	}

	[Fact]
	public void Job14_CreditsTakeTheTitleColourAndGoBack ()
	{
		Run("wait 1");
		// Unlike Job13, a nonzero score is set here before CreditsButton is tapped.
		LevelDesign.score = 200;
		var titleColour = new Color(0.2f, 0.1f, 0.3f);
		// The colour is set on the title camera so that the credits scene can be checked for
		// keeping it.
		Camera.main.backgroundColor = titleColour;
		var o = Then("tap TitleOption", "wait 1", "tap CreditsButton", "wait 1");
		Assert.Contains("SFX plays credits", o);
		Assert.StartsWith("[Credits]", Last(o));
		Assert.Equal(titleColour, Camera.main.backgroundColor);
		Assert.Contains("scene Title loaded", Then("tap CreditsBack", "wait 0.5"));
	}

	[Fact]
	public void Job15_AdsButtonCountsDownAndAnAdShowsAtZero ()
	{
		Run("wait 1");
		// A fresh game shows 2 on the ads countdown.
		Assert.Equal("2", Find<TextMesh>("AdsCountdown").text);
		Assert.StartsWith("[Title] Ad 0", Last(Then("tap AdsButton", "wait 0.5")));
		// Two full games after leaving the Ad screen show exactly one ad and leave AdsCD at 3.
		var o = Then(With(With(new[] { "tap AdBack", "wait 0.5" }, Game), Game));
		Assert.Equal(1, Count(o, "ad shown"));
		Assert.Equal(3, AdsManager.AdsCD);
	}

	[Fact]
	public void Job16_RateDialogAnswersAndTheTitlesPrompt ()
	{
		var o = Run("wait 1", "tap TitleOption", "wait 1", "tap RateButton", "answer REMIND");
		Assert.Contains("dialog: Like this game?", o);
		Assert.Contains("analytics RateApp rate=wait", o);
		// REMIND logs rate=wait and stores nothing; Rated appears only after the later answers.
		Assert.False(PlayerPrefs.HasKey("Rated"));
		Assert.Contains("rate=yes", Then("tap RateButton", "answer RATED"));
		Assert.Contains("rate=no", Then("tap RateButton", "answer DECLINED"));
		Assert.True(PlayerPrefs.HasKey("Rated"));

		Run("wait 1");
		LevelDesign.score = 80;
		// A new top score of 80 brings up the rate prompt on the title about 8 seconds after the
		// return; REMIND then sets the cooldown to 10.
		Assert.Contains("dialog: Like this game?", Then(With(Game, "wait 8")));
		Then("answer REMIND");
		Assert.Equal(10, TitleCam.rateCoolDown);
	}

	[Fact]
	public void Job17_EscapeAsksBeforeLeaving ()
	{
		// Answering NO keeps the app running, so the second Escape asks again.
		var o = Run("wait 1", "key Escape", "answer NO", "key Escape");
		Assert.Equal(2, Count(o, "dialog: Leave Game?"));
		Assert.False(Application.isQuitting);
		Assert.Contains("quit", Then("answer YES"));
		Assert.True(Application.isQuitting);
	}

	[Fact]
	public void Job18_PauseResumesOrEndsTheGame ()
	{
		Run("wait 1", "key Space", "wait 1");
		// The filter is off while playing and on while paused, when neither control nor camera
		// shake is active.
		Assert.False(Music.player.filter.enabled);
		Assert.StartsWith("[Song1] Play 1", Last(Then("tap PauseButton", "wait 0.5")));
		Assert.True(Music.player.filter.enabled);
		Assert.False(PlayerController.Playable || CameraShake.script.enabled);
		Assert.StartsWith("[Song1] Play 0", Last(Then("tap PauseFilter", "wait 0.2")));
		Assert.True(PlayerController.Playable);
		LevelDesign.score = 30;
		// GamePlayBack ends the game, counts one play and makes 30 the top score.
		var o = Then("tap PauseButton", "wait 0.5", "tap GamePlayBack", "wait 4");
		Assert.Contains("scene Title loaded", o);
		Assert.Equal(1, PlayerPrefs.GetInt("TotalPlayTimes"));
		Assert.Contains("| top 30", Last(o));
	}

	[Fact]
	public void Job19_TutorialHintShowsOnTheGroundAndHighOverThePlatform ()
	{
		// The hint stays hidden for the first half second of play.
		Run("wait 1", "key Space", "wait 0.5");
		var hint = Find<SpriteRenderer>("TapHint");
		Assert.False(hint.enabled);
		Then("wait 1");
		Assert.True(hint.enabled);
		var player = PlayerBehavior.instance;
		// Flags and positions are set directly: in the air hides the hint, at (3, 6) it shows, at
		// (0, 6) it hides.
		player.isInAir = true;
		Then("wait 0.1");
		Assert.False(hint.enabled);
		player.transform.position = new Vector3(3, 6, 0);
		Then("wait 0.1");
		Assert.True(hint.enabled);
		player.transform.position = new Vector3(0, 6, 0);
		Then("wait 0.1");
		Assert.False(hint.enabled);
	}

	[Fact]
	public void Job20_ButtonsScaleInBounceAndPlayTheirSound ()
	{
		Run("wait 1");
		// Options buttons do not exist until their screen opens, so Find gives null.
		Assert.Null(GameObject.Find("TitleUIBack"));
		Assert.Null(GameObject.Find("MusicButton"));
		Then("tap TitleOption", "wait 0.05");
		var high = GameObject.Find("QualityHigh").transform;
		// At 0.05 s the button is still scaling in; a second later it rests at 1.
		Assert.NotEqual(1f, high.localScale.x);
		Then("wait 1");
		Assert.Equal(1f, high.localScale.x);
		Assert.Contains("SFX plays click", Then("tap QualityHigh"));
		Assert.NotEqual(1f, high.localScale.x);
		Then("wait 1");
		Assert.Equal(1f, high.localScale.x);
	}

	[Fact]
	public void Job21_TitleVisualsMoveWithTheCameraAndTime ()
	{
		Run();
		var far = GameObject.Find("ScrollFar").transform;
		var shade = Find<SpriteRenderer>("Shade");
		Assert.True(far.position.y < 5);
		Assert.True(GameObject.Find("TweenOut").transform.localScale.x > 0.1f);
		// The select is lazy, so the eight 0.1 s waits run only when the assertion enumerates it;
		// the sorted distinct offsets must be the four quarter steps.
		var offsets = Enumerable.Range(0, 8).Select(_ => {
			Then("wait 0.1");
			return Find<Renderer>("Wawa").material.GetTextureOffset("_MainTex").x;
		}).Distinct();
		Assert.Equal(new[] { 0f, 0.25f, 0.5f, 0.75f }, offsets.OrderBy(x => x));
		Then("wait 1");
		// After another second the far layer rests at 6, the shade is at half alpha and TweenOut
		// is gone.
		Assert.Equal(6f, far.position.y, 2);
		Assert.Equal(0.5f, shade.color.a, 1);
		Assert.Null(GameObject.Find("TweenOut"));
		Assert.Equal(0.5f, Find<SpriteRenderer>("Option").color.a, 2);
		Assert.Equal(1f, Find<SpriteRenderer>("Loop").color.a, 2);
	}
}
