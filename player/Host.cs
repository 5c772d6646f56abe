/*
 * The example host: does the engine's part for the game's scripts in a console. It builds each
 * scene's objects when the scene loads (inactive, fields filled, then woken in order), runs the
 * frames at 60 a second, feeds the pointer and keys from the commands typed on standard input, and
 * prints a status line after each command. Art and sound are blank placeholders with names.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host {

	/// <summary>
	/// Indexed by the int value of UIType, so the order here must follow that enum: Title is 0 and
	/// Play is 6. UIScreen names each screen's tag from it, and Status prints the current screen
	/// from it.
	/// </summary>
	static string[] screens = { "Title", "TitleUI", "Dialog", "Ad", "AdPro", "Badge", "Play" };
	/// <summary>
	/// The UI buttons and the credits back button are put on this layer, and ScreenPoint picks the
	/// UI camera for any object on it.
	/// </summary>
	const int uiLayer = 5;

	/// <summary>
	/// Top-level objects made by Obj during the Build in progress; they stay inactive until Build
	/// has filled every field, then are switched on and forgotten.
	/// </summary>
	List<GameObject> roots = new List<GameObject>();

	public static void Main ()
	{
		var host = new Host();
		host.Start();
		string line;
		// Stops at the end of standard input or once the game has quit.
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
			host.Run(line);
	}

	/// <summary>Loads the first scene and runs until the title is up.</summary>
	public void Start ()
	{
		Screen.SetResolution(1080, 1920, true);
		// Build index 0 is Loading, 1 to 9 are Song1 to Song9, then Title and Credits, so song
		// scene i sits at build index i.
		SceneManager.scenesInBuild = new[] { "Loading" }.Concat(Enumerable.Range(1, 9).Select(i => "Song" + i)).Concat(new[] { "Title", "Credits" }).ToArray();
		// Subscribed before the first load so that the Loading scene is built too; any name other
		// than Loading, Title or Credits is built as a song scene.
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		SceneManager.LoadSceneAsync(0);
		Frames(3);
		Status();
	}

	public void Run (string line)
	{
		// An empty line gives no words, so w[0] throws IndexOutOfRangeException and the usage line
		// is printed.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
			case "tap":
			case "hold":
				// Only a three-word tap takes two numbers in screen pixels. "hold NAME SECONDS"
				// also has three words but is looked up by name, and "tap NAME" goes through
				// ScreenPoint.
				var at = w.Length == 3 && w[0] == "tap" ? new Vector2(Number(w[1]), Number(w[2])) : ScreenPoint(w[1]);
				Input.SetPointer(true, at);
				// A hold keeps the pointer down for the given seconds in frames, e.g. "hold
				// PauseButton 0.5" for 30 frames; a tap keeps it down for one frame.
				Frames(w[0] == "hold" ? Seconds(w[2]) : 1);
				Input.SetPointer(false, at);
				Frames(6);
				break;
			case "key":
				// An unknown key name makes Enum.Parse throw ArgumentException, which prints the
				// usage line.
				Input.PressKey(Enum.Parse<KeyCode>(w[1]));
				Frames(1);
				break;
			case "wait":
				Frames(Seconds(w[1]));
				break;
			case "answer":
				// With no dialog open nothing is answered, but a frame still runs.
				AndroidDialog.open?.Answer(Enum.Parse<AndroidDialogResult>(w[1]));
				Frames(1);
				break;
			default:
				throw new FormatException();
			}
		} catch (KeyNotFoundException e) {
			Console.WriteLine(e.Message);
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine("commands: tap NAME | tap X Y | hold NAME SECONDS | key Space|Z|Escape | wait SECONDS | answer RESULT");
		}
		// Printed after every command, including one that failed.
		Status();
	}

	/// <summary>
	/// Parsed with the invariant culture, so "0.5" reads the same in any locale.
	/// </summary>
	static float Number (string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// Converts seconds to frames at 60 a second, rounded: 0.5 gives 30 and 0.01 gives 1. A
	/// negative time gives a negative count, which runs no frames.
	/// </summary>
	static int Seconds (string s) => (int)Math.Round(Number(s) * 60);

	static void Frames (int count)
	{
		// Ends early if the game quits partway.
		for (int i = 0; i < count && !Application.isQuitting; i++)
			Engine.Step();
	}

	// The centre of the object on the screen, seen through the camera that renders its layer.
	static Vector2 ScreenPoint (string name)
	{
		var target = GameObject.Find(name);
		if (target == null)
			throw new KeyNotFoundException($"nothing named {name} on show");
		// The UI camera is found through the Camera that BuildUI put on the same object as the
		// UIManager.
		var cam = target.layer == uiLayer ? AssetHolder.instance.uiCamera.GetComponent<Camera>() : Camera.main;
		return cam.WorldToScreenPoint(target.transform.position);
	}

	static void Status ()
	{
		var s = $"[{SceneManager.GetActiveScene().name}] {screens[(int)UIManager.currentState]} {UIManager.currentLayer}";
		var trophies = TrophyManager.trophies;
		if (trophies != null) {
			// que counts from 1, so song 3 reads trophies[2].
			int que = Music.player.que;
			// The trophy values are joined without separators, e.g. {1,0,0} gives "100".
			s += $" | song {que} " + (trophies[que - 1] == 1 ? "unlocked" : "locked") + " | trophies " + string.Concat(trophies);
		}
		var score = TitleScore.instance;
		if (score != null)
			s += Shown(" | top ", score.topScoreText) + Shown(" | last ", score.lastScoreText) + Shown(" | ", score.tapToStart);
		var hint = TrophyHint.instance;
		// Assumes TrophyHint.instance is set, which the Loading scene's UI provides.
		if (hint.gameObject.activeSelf)
			s += $" | {hint.textMeshLineOne.text} / {hint.textMeshLineTwo.text}";
		Console.WriteLine(s);
	}

	/// <summary>
	/// Text is listed only while it has some alpha and is not blank, so a faded "Tap to start" adds
	/// nothing.
	/// </summary>
	static string Shown (string label, TextMesh text) => text.color.a > 0 && text.text.Trim() != "" ? label + text.text : "";

	void Build (string scene)
	{
		switch (scene) {
		case "Loading":
			BuildLoading();
			break;
		case "Title":
			BuildTitle();
			break;
		case "Credits":
			BuildCredits();
			break;
		default:
			BuildSong();
			break;
		}
		// Roots are switched on in the order they were made, and their children follow. Clearing
		// the list keeps the next Build from touching this scene's objects.
		foreach (var r in roots)
			r.SetActive(true);
		roots.Clear();
	}

	void BuildLoading ()
	{
		MainCamera("Main Camera", 0, 0);
		var holder = Add<AssetHolder>(Obj("AssetHolder"));
		var wave = Obj("DistortionWave", holder.transform);
		Add<ParticleSystem>(wave);
		// PlayAtPos fetches the ParticleSystem from its own object, so the particle system and the
		// wave must share one object.
		holder.distortionWave = Add<DistortionWave>(wave);
		holder.uiCamera = BuildUI();

		var music = Obj("Music");
		// Music's Awake reads its AudioSource and AudioLowPassFilter from its own object.
		Add<AudioSource>(music);
		Add<AudioLowPassFilter>(music);
		// Clip "Song 1" is songs[0], the clip for que 1.
		Add<Music>(music).songs = Enumerable.Range(1, 9).Select(i => Art<AudioClip>("Song " + i)).ToArray();

		var sfx = Add<Sfx>(Obj("Sfx"));
		sfx.sfxSource = Add<AudioSource>(Obj("SFX", sfx.transform));
		sfx.voiceSource = Add<AudioSource>(Obj("Voice", sfx.transform));
		Add<ColorChanger>(Obj("ColorChanger"));

		var ads = Add<UnityAdsIniter>(Obj("UnityAds"));
		// Private fields are filled by reflection; if a field name is wrong, GetField returns null
		// and Set throws NullReferenceException.
		Set(ads, "androidGameId", "1000001");
		Set(ads, "testMode", true);
		Add<Loading>(Obj("Loading"));
	}

	// The UI camera stands apart from the scenes' world, so its colliders never lie under theirs.
	UIManager BuildUI ()
	{
		var cam = Obj("UI Camera", null, 100, 0, -10);
		Add<Camera>(cam);

		// z 10 puts the hint ten units in front of the camera, which stands at z -10.
		var hint = Obj("TrophyHint", cam.transform, 0, 2, 10);
		Add<SpriteRenderer>(hint);
		var trophyHint = Add<TrophyHint>(hint);
		trophyHint.textMeshLineOne = Text("HintLineOne", hint.transform, 0, 0.3f);
		trophyHint.textMeshLineTwo = Text("HintLineTwo", hint.transform, 0, -0.3f);
		trophyHint.sfx = Art<AudioClip>("trophy");

		var title = UIScreen(cam, UIType.Title, 0, 1);
		Button<TitleOption>("TitleOption", title[0], 2.2f, 4.3f);
		Button<TrophyButton>("TrophyButton", title[0], -2.2f, 4.3f);
		Button<HighScoreButton>("HighScoreButton", title[0], -1.1f, 4.3f);
		var ads = Button<AdsButton>("AdsButton", title[0], 1.1f, 4.3f);
		ads.proSprite = Art<Sprite>("ads pro");
		ads.CDtext = Text("AdsCountdown", ads.transform, 0, 0);
		Button<TitleGrading>("TitleGrading", title[0], 0, 3.2f);
		for (int i = 1; i <= 9; i++)
			Button<SongSlideButton>("SongSlide" + i, title[0], -2 + 0.5f * (i - 1), -4.3f, 0.5f, 0.8f).songID = i;
		var musicButton = Button<MusicButton>("MusicButton", title[1], -1.2f, 2);
		musicButton.muted = Art<Sprite>("music off");
		musicButton.notMuted = Art<Sprite>("music on");
		var sfxButton = Button<SfxButton>("SfxButton", title[1], 0, 2);
		sfxButton.muted = Art<Sprite>("sfx off");
		sfxButton.notMuted = Art<Sprite>("sfx on");
		var voiceButton = Button<VoiceButton>("VoiceButton", title[1], 1.2f, 2);
		voiceButton.muted = Art<Sprite>("voice off");
		voiceButton.notMuted = Art<Sprite>("voice on");

		var options = UIScreen(cam, UIType.TitleUI, 0)[0];
		var medium = Button<QualitySettingUI>("QualityMedium", options, -1, 3);
		var high = Button<QualitySettingUI>("QualityHigh", options, 1, 3);
		Set(medium, "qualityOption", QualitySettingUI.Quality.Medium);
		Set(high, "qualityOption", QualitySettingUI.Quality.High);
		// Each quality button gets its own sprite as thisSprite and the other button's sprite as
		// otherSprite.
		foreach (var pair in new[] { (medium, high), (high, medium) }) {
			Set(pair.Item1, "thisSprite", pair.Item1.GetComponent<SpriteRenderer>());
			Set(pair.Item1, "otherSprite", pair.Item2.GetComponent<SpriteRenderer>());
		}
		Button<RateButton>("RateButton", options, 0, 1.8f);
		Button<DeleteDataButton>("DeleteDataButton", options, 0, 0.6f);
		Button<CreditsButton>("CreditsButton", options, 0, -0.6f);
		Button<CheatButton>("CheatButton", options, 0, -1.8f);
		Button<TitleUIBackButton>("TitleUIBack", options, 0, -4);

		var dialog = UIScreen(cam, UIType.Dialog, 0)[0];
		Button<DeleteDataCheckButton>("DeleteDataCheck", dialog, -1, 0);
		Button<DeleteDataNotCheckButton>("DeleteDataNotCheck", dialog, 1, 0);
		Button<TitleUIBackButton>("AdBack", UIScreen(cam, UIType.Ad, 0)[0], 0, -4);
		Button<TitleUIBackButton>("AdProBack", UIScreen(cam, UIType.AdPro, 0)[0], 0, -4);

		var badge = UIScreen(cam, UIType.Badge, 0)[0];
		var epic = Button<EpicBackButton>("EpicBack", badge, 0, -4);
		epic.miu = Obj("Miu", badge).transform;
		epic.distortion = Obj("Distortion", badge).transform;
		epic.stompPar = Particles("Stomp", badge);
		epic.awesome = Art<AudioClip>("awesome");
		epic.boom = Art<AudioClip>("boom");

		// Uses the GameState values as layer ids: Playing is 0 and Pause is 1, so play[0] is the
		// playing layer and play[1] the pause layer.
		var play = UIScreen(cam, UIType.Play, (int)GameState.Playing, (int)GameState.Pause);
		Button<GamePlayPauseButton>("PauseButton", play[0], 2.2f, 4.3f);
		var filter = Button<GamePlayPauseFilter>("PauseFilter", play[1], 0, 1, 5.6f, 6);
		filter.playButton = Add<SpriteRenderer>(Obj("PlayIcon", filter.transform));
		Button<GamePlayBackButton>("GamePlayBack", play[1], 0, -3.5f);

		// Added last, after every screen exists under the camera; this is what AssetHolder keeps
		// as uiCamera.
		return Add<UIManager>(cam);
	}

	// A screen of the UI with its layers, returned in the order of the ids given.
	Transform[] UIScreen (GameObject cam, UIType type, params int[] layers)
	{
		// The tag is named from screens, e.g. "Play", and each layer under it is named like "Play
		// 1".
		var tag = Obj(screens[(int)type], cam.transform, 0, 0, 10);
		Add<UITypeTag>(tag).state = type;
		return layers.Select(id => {
			var layer = Obj(tag.name + " " + id, tag.transform);
			Add<UILayerTag>(layer).layer = id;
			return layer.transform;
		}).ToArray();
	}

	T Button<T> (string name, Transform parent, float x, float y, float width = 1, float height = 1) where T : UIButton
	{
		var g = Obj(name, parent, x, y);
		var button = Add<T>(Tappable(g, width, height));
		g.layer = uiLayer;
		button.releasedSfx = new[] { Art<AudioClip>("click") };
		// Called once the button is placed and has its sprite, collider and layer.
		button.GetInitInfo();
		return button;
	}

	void BuildTitle ()
	{
		var player = Obj("Player", null, 0, 1);
		Add<PlayerBehavior>(player);
		var performer = Add<Performer>(player);
		performer.gameTitleVoice = Art<AudioClip>("title voice");
		performer.gameStartVoice = new[] { Art<AudioClip>("start voice 1"), Art<AudioClip>("start voice 2") };
		performer.highScoreVoice = new[] { Art<AudioClip>("record voice 1"), Art<AudioClip>("record voice 2") };

		var cam = MainCamera("Title Camera", 0, 4.25f);
		Add<BloomPro>(cam);
		Add<CameraShake>(cam);
		var shade = Obj("Shade", cam.transform, 0, 0, 10);
		Add<SpriteRenderer>(shade);
		Add<TitleShade>(shade);
		var titleCam = Add<TitleCam>(cam);
		var effects = Obj("Effects");
		titleCam.text = Text("TitleText", effects.transform, 0, 7.5f);
		titleCam.alphaFilter = Add<SpriteRenderer>(Obj("AlphaFilter", effects.transform));
		titleCam.maskUp = Add<SpriteRenderer>(Obj("MaskUp", effects.transform));
		titleCam.maskDown = Add<SpriteRenderer>(Obj("MaskDown", effects.transform));
		titleCam.highScoreAlphaFadeOutPar = Particles("HighScoreFade", effects.transform);
		titleCam.fadeToFull = Particles("FadeToFull", effects.transform);
		titleCam.fragile = Particles("Fragile", effects.transform);
		titleCam.textPar = Particles("TextParticles", effects.transform);
		titleCam.gameStartSfx = Art<AudioClip>("game start");
		titleCam.gameOverSfx = Art<AudioClip>("title");
		titleCam.creditsSfx = Art<AudioClip>("credits");

		var scoreObject = Obj("TitleScore", null, 0, 6);
		var score = Add<TitleScore>(scoreObject);
		score.topScoreText = Text("TopScore", scoreObject.transform, 0, 0);
		score.lastScoreText = Text("LastScore", scoreObject.transform, 0, -0.6f);
		score.tapToStart = Text("TapToStart", scoreObject.transform, 0, -3.8f);
		score.tapToStart.text = "Tap to start";
		score.line = Obj("Line", scoreObject.transform, 0, -0.3f).transform;
		score.crown = Obj("Crown", scoreObject.transform, 0, 0.6f).transform;
		score.highScorePar = Particles("HighScoreParticles", scoreObject.transform);
		score.explodePar = Particles("Explode", scoreObject.transform);

		var touch = Add<TouchController>(Obj("Touch"));
		touch.tapInPar = Particles("TapIn", touch.transform);
		touch.tapOutPar = Particles("TapOut", touch.transform);

		var switcher = Add<SongSwitcher>(Obj("SongSwitcher", null, 0, 3.2f));
		switcher.unlockSfx = Art<AudioClip>("unlock");
		switcher.songName = Text("SongName", switcher.transform, 0, 0);
		switcher.lockIcon = Add<SpriteRenderer>(Obj("Lock", switcher.transform, 0, -0.5f));
		switcher.unlockPar = Particles("UnlockParticles", switcher.transform);

		var buttons = new (TitleButtonType type, float x, float y)[] {
			(TitleButtonType.Loop, -2, 1.5f), (TitleButtonType.Option, 2, 1.5f), (TitleButtonType.Rank, 0, 1.5f),
			(TitleButtonType.PreviousSong, -2, 3.2f), (TitleButtonType.NextSong, 2, 3.2f),
		};
		foreach (var b in buttons) {
			var button = Add<TitleButton>(Tappable(Obj(b.type.ToString(), null, b.x, b.y), 1, 1));
			button.buttonType = b.type;
			// All five buttons share the same sound and the loop sprites.
			button.buttonSFX = Art<AudioClip>("loop");
			button.isLoop = Art<Sprite>("loop on");
			button.isNotLoop = Art<Sprite>("loop off");
		}

		Add<TitleScroll>(Obj("ScrollFar", null, 0, 6, 20)).parallax = 0.8f;
		Add<TitleScroll>(Obj("ScrollNear", null, 0, 2, 10)).parallax = 0.3f;
		var wawa = Obj("Wawa", null, 0, 0.5f);
		Add<SpriteRenderer>(wawa);
		Add<Wawa>(wawa).frame = 4;
		var tween = Obj("TweenOut", null, 0, 4.25f);
		Add<SpriteRenderer>(tween);
		Add<TweenOut>(tween);
	}

	void BuildSong ()
	{
		Add<CameraShake>(MainCamera("Main Camera", 0, 4));
		Add<PlayerBehavior>(Obj("Player"));
		// Two platforms, Plat1 at x 0 and Plat2 at x 3, each 2 by 0.5. They are stored on the
		// AssetHolder from the Loading scene, so that scene must have been built first.
		AssetHolder.instance.plats = new[] { 0f, 3f }.Select((x, i) => {
			var plat = Obj("Plat" + (i + 1), null, x, 0);
			plat.transform.localScale = new Vector3(2, 0.5f, 1);
			return Add<Plat>(plat);
		}).ToArray();
		var hint = Obj("TapHint");
		Add<SpriteRenderer>(hint);
		// GameController's Start calls Init on this TutorialText.
		Add<GameController>(Obj("GameController")).tutorialText = Add<TutorialText>(hint);
	}

	// The back button sits where the UI camera sees it, in layer 0 as a scene would leave it.
	void BuildCredits ()
	{
		MainCamera("Credits Camera", 0, 0);
		Add<CreditsPageController>(Obj("Credits"));
		// The UI camera stands at x 100, so this is 2 left of its centre. At 1080 by 1920 with
		// orthographicSize 5 a unit is 1920/10 = 192 pixels, which puts the button at about (156,
		// 134) on screen.
		var back = Obj("CreditsBack", null, 98, -4.3f);
		back.layer = uiLayer;
		var button = Add<CreditsBackButton>(Tappable(back, 1, 1));
		button.layer = 0;
		button.pressSFX = Art<AudioClip>("credits back");
		button.GetInitInfo();
		// The type is given as UIButton because reflection on CreditsBackButton with NonPublic
		// does not find a private field declared in a base class.
		Set<UIButton>(button, "_initPosition", button.initPosition);
	}

	GameObject Obj (string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent == null) {
			// Children need no switching off; they stay hidden under their inactive root.
			g.SetActive(false);
			roots.Add(g);
		}
		// The parent is set before the position, so x, y and z are local to it; for a root they
		// are world coordinates.
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	static T Add<T> (GameObject g) where T : Component => g.AddComponent<T>();

	GameObject MainCamera (string name, float x, float y)
	{
		var g = Obj(name, null, x, y, -10);
		// The tag lets Camera.main find this camera once its root has been switched on.
		g.tag = "MainCamera";
		Add<Camera>(g);
		return g;
	}

	static GameObject Tappable (GameObject g, float width, float height)
	{
		// The sprite takes the object's name.
		Add<SpriteRenderer>(g).sprite = Art<Sprite>(g.name);
		Add<BoxCollider2D>(g).size = new Vector2(width, height);
		return g;
	}

	TextMesh Text (string name, Transform parent, float x, float y) => Add<TextMesh>(Obj(name, parent, x, y));

	ParticleSystem Particles (string name, Transform parent) => Add<ParticleSystem>(Obj(name, parent));

	static T Art<T> (string name) where T : UnityEngine.Object, new() => new T { name = name };

	// Fills a serialized private field, as the scene file would.
	static void Set<T> (T o, string field, object value) => typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
}
