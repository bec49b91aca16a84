using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does Unity's part for the game: builds each scene as the editor would, runs the frames, and turns
/// typed commands into taps, swipes, catches and the back key, printing what the screen shows.
/// </summary>
public static class Host {

	/// <summary>
	/// Seconds per simulated frame. Every command runs at least one frame of this length, and wait
	/// turns seconds into a frame count with it.
	/// </summary>
	const float FRAME = 0.02f;
	const string USAGE = "commands: tap NAME | swipe X1 Y1 X2 Y2 | catch N | wait SECONDS | back | leave | return";

	public static void Main() {
		Console.WriteLine(Start("Home"));
		string line;
		while((line = Console.ReadLine()) != null) {
			Console.WriteLine("> " + line);
			Console.WriteLine(Do(line));
		}
	}

	/*--------RUNNING--------*/
	public static string Start(string scene) {
		// This also drops objects a previous run kept with DontDestroyOnLoad, so a second Start
		// does not inherit the old Sound.
		Engine.Reset();
		Engine.scenes["Home"] = Home;
		Engine.scenes["Level"] = Level;
		Engine.scenes["Main"] = () => Game(false);
		Engine.scenes["Help"] = () => Game(true);
		Engine.scenes["About"] = Common;
		// LoadLevel only marks the scene as pending. The frame below builds, wakes and starts it
		// at its end, so Screen sees the new scene.
		Application.LoadLevel(scene);
		Engine.Frame(FRAME);
		return Screen();
	}

	public static string Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Each word after the first is read as an invariant-culture float, and a non-number
		// becomes NaN. Their count keys the command, so "swipe 1 2 3 4" becomes "swipe 4" and "tap
		// Play" becomes "tap 1".
		float[] n = w.Skip(1).Select(s => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
		string command = w.Length == 0 ? "" : w[0] + " " + n.Length;
		// Only tap takes a word. Any other command with a non-number gets the usage text here, and
		// an empty line gets it through the default case.
		if(n.Any(float.IsNaN) && command != "tap 1") {
			return USAGE;
		}
		switch(command) {
		case "tap 1":
			// Buttons under an inactive parent are not found, so a tap reaches only what is on
			// screen. Level buttons are named by their numbers, so "tap 12" parses as a number and
			// still works.
			Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.gameObject.name == w[1] && b.enabled);
			if(button == null) {
				return w[1] + ": no such button shown and enabled";
			}
			button.onClick();
			break;
		case "swipe 4":
			// A swipe spans two frames. The press is seen in this frame's Update and cleared at
			// its end, and the release is seen in the frame run after the switch.
			Input.mouseDown = true;
			Input.mousePosition = new Vector3(n[0], n[1], 0f);
			Engine.Frame(FRAME);
			Input.mouseUp = true;
			Input.mousePosition = new Vector3(n[2], n[3], 0f);
			break;
		case "catch 1":
			BaseCollider zone = Object.FindObjectsOfType<BaseCollider>().FirstOrDefault();
			// The cast truncates, so 1.9 names shape 1. An index with no live shape gives a
			// default pair whose Value is null.
			Transform shape = Shapes().FirstOrDefault(s => s.Key == (int) n[0]).Value;
			if(zone == null || shape == null) {
				return "no catch zone or no shape " + n[0];
			}
			// The zone is handed the shape as if it had touched it, so the game's catch handling
			// runs without physics.
			zone.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = shape.gameObject });
			break;
		case "wait 1":
			// With the frame after the switch, this runs Math.Round(seconds / FRAME) frames, but
			// never fewer than one. For example, wait 1 runs 49 frames here plus 1 after, so 50 in
			// all, while wait 0 runs only the final frame.
			for(int i = 1; i < Math.Round(n[0] / FRAME); i++) {
				Engine.Frame(FRAME);
			}
			break;
		case "back 0":
			Input.escape = true;
			break;
		case "leave 0":
		case "return 0":
			// leave passes true and return passes false to OnApplicationPause on each behaviour of
			// an active object that declares it.
			Object.FindObjectsOfType<MonoBehaviour>().ToList().ForEach(b => b.Call("OnApplicationPause", w[0] == "leave"));
			break;
		default:
			return USAGE;
		}
		// This frame lets the game react to the command before the screen is read.
		Engine.Frame(FRAME);
		return Screen();
	}

	// The live entries of GameManager.listShape, by their index there.
	static IEnumerable<KeyValuePair<int, Transform>> Shapes() {
		if(GameManager.instance == null) {
			return new KeyValuePair<int, Transform>[0];
		}
		// Indices are taken before null or destroyed entries are dropped, so the number a shape is
		// printed with is the one catch looks up.
		return GameManager.instance.listShape.Cast<Transform>().Select((t, i) => new KeyValuePair<int, Transform>(i, t)).Where(p => p.Value != null);
	}

	public static string Screen() {
		StringBuilder o = new StringBuilder("[" + Application.loadedLevelName + "]");
		// Popups are tagged UI, so this lists those shown under active parents.
		o.Append("\n showing: " + string.Join(" ", Object.FindObjectsOfType<Transform>().Where(t => t.tag == "UI").Select(t => t.gameObject.name)));
		// Texts whose parent is a button are left out, which drops the level numbers.
		o.Append("\n texts: " + string.Join(" | ", Object.FindObjectsOfType<Text>().Where(t => t.transform.parent?.GetComponent<Button>() == null).Select(t => t.text)));
		// Level buttons, whose names start with a digit, appear on the levels line instead. A
		// toggle shows :on or :off by the active state of its child 1, the icon.
		o.Append("\n buttons: " + string.Join(" ", Object.FindObjectsOfType<Button>().Where(b => b.enabled && !char.IsDigit(b.gameObject.name[0]))
			.Select(b => b.gameObject.name + (b.transform.childCount > 1 ? (b.transform.GetChild(1).gameObject.activeSelf ? ":on" : ":off") : ""))));
		if(LevelEvent.instance != null) {
			// currentPage counts from 0, while the printed page counts from 1.
			o.Append("\n levels, page " + (ScrollSnapRect.instance.currentPage + 1) + ": ");
			// A level prints # while its lock child is active. Otherwise it prints its number text
			// plus one * for each star image that has a sprite, so a level with two stars reads
			// 5**.
			o.Append(string.Join(" ", LevelEvent.instance.tempLevel.Select(t => t.GetChild(0).gameObject.activeSelf ? "#" :
				t.GetChild(4).GetComponent<Text>().text + new string('*', Enumerable.Range(1, 3).Count(i => t.GetChild(i).GetComponent<Image>().sprite != null)))));
		}
		foreach(KeyValuePair<int, Transform> s in Shapes()) {
			o.Append("\n shape " + s.Key + ": " + s.Value.tag + " area " + GameManager.instance.AreaOfPolygon(s.Value) + " at " + s.Value.position);
		}
		if(GameManager.instance != null && GameManager.instance.tempCutEffect.activeSelf) {
			o.Append("\n cut effect at " + GameManager.instance.tempCutEffect.transform.position);
		}
		foreach(Rotate r in Object.FindObjectsOfType<Rotate>()) {
			o.Append("\n spinning part at " + r.transform.eulerAngles.z + " degrees");
		}
		Ads ads = Ads.instance;
		o.Append("\n ads: banner " + (ads.bannerUp ? "up" : "down") + ", interstitial " + (ads.interstitialLoaded ? "loaded" : "none") + ", " + ads.interstitialsShown + " shown");
		o.Append(AudioSource.played.Count > 0 ? "\n played: " + string.Join(" ", AudioSource.played) : "");
		o.Append(Application.opened.Count > 0 ? "\n opened: " + string.Join(" ", Application.opened) : "");
		o.Append(Application.quit ? "\n the application quit" : "");
		// Cleared after printing, so the next screen lists only sounds and URLs since this one.
		// The quit flag is not cleared.
		AudioSource.played.Clear();
		Application.opened.Clear();
		return o.ToString();
	}

	/*--------SCENES--------*/
	static GameObject Make(string name, Transform parent, bool active = true) {
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.SetActive(active);
		return g;
	}

	// A popup, hand or star, hidden at first: the screen lists it while it shows.
	static GameObject Popup(string name, Transform parent) {
		GameObject g = Make(name, parent, false);
		g.tag = "UI";
		return g;
	}

	static GameObject Btn(string name, Transform parent, Action click) {
		GameObject g = Make(name, parent);
		g.AddComponent<Button>().onClick = click;
		return g;
	}

	// A toggle button: child 0 its frame, child 1 its icon.
	static GameObject Toggle(string name, Transform parent, Action click) {
		GameObject g = Btn(name, parent, click);
		Make("Frame", g.transform);
		Make("Icon", g.transform);
		return g;
	}

	static Text Txt(string text, Transform parent, bool active = true) {
		Text t = Make("Text", parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static void Common() {
		// Every scene builds this, and the first Sound keeps itself across loads. A later scene's
		// copy destroys itself in Awake, which also plays the music, so the clip and sources must
		// be set here first.
		GameObject sound = Make("Sound", null);
		Sound s = sound.AddComponent<Sound>();
		s.audioBtnTap = new AudioClip { name = "tap" };
		s.audioStar = new AudioClip { name = "star" };
		s.audioMusic = sound.AddComponent<AudioSource>();
		s.audioMusic.clip = new AudioClip { name = "music" };
		s.audioSfx = sound.AddComponent<AudioSource>();
		Make("CameraEffect", null).AddComponent<CameraEffect>();
	}

	static void Home() {
		Common();
		Transform canvas = Make("Canvas", null).transform;
		HomeEvent home = Make("HomeEvent", canvas).AddComponent<HomeEvent>();
		Btn("Play", canvas, home.BtnPlay);
		Btn("Help", canvas, home.BtnHelp);
		Btn("Settings", canvas, home.BtnSetting);
		Btn("More", canvas, home.BtnMore);
		Btn("About", canvas, home.BtnAbout);
		home.tempScreen = Popup("Screen", canvas);
		home.tempSetting = Popup("Setting", canvas);
		// The toggles sit inside the settings popup, so they can be tapped only while it shows.
		home.btnSound = Toggle("Sound", home.tempSetting.transform, home.BtnSound);
		home.btnMusic = Toggle("Music", home.tempSetting.transform, home.BtnMusic);
		home.btnVibrate = Toggle("Vibrate", home.tempSetting.transform, home.BtnVibrate);
		Btn("Close", home.tempSetting.transform, home.BtnSettingCross);
		home.tempExit = Popup("Exit", canvas);
		Btn("Yes", home.tempExit.transform, home.BtnYes);
		Btn("No", home.tempExit.transform, home.BtnNo);
	}

	// 60 level buttons, 15 a page: child 0 the lock, 1 to 3 the stars, 4 the number.
	static void Level() {
		Common();
		Transform canvas = Make("Canvas", null).transform;
		LevelEvent level = Make("LevelEvent", canvas).AddComponent<LevelEvent>();
		ScrollSnapRect scroll = Make("Scroll", canvas).AddComponent<ScrollSnapRect>();
		scroll.content = Make("Content", scroll.transform).transform;
		// One page is 10 units wide, matching the 10-unit step for every 15 levels in the
		// positions below.
		scroll.pageWidth = 10f;
		level.spriteStar = new Sprite { name = "star" };
		level.tempLevel = new Transform[60];
		for(int i = 0; i < 60; i++) {
			// The lambda captures this copy. Capturing the single shared i would give every button
			// 60.
			int index = i;
			Transform b = Btn((i + 1).ToString(), scroll.content, () => level.BtnLevel(index)).transform;
			// Each page has five columns and three rows, 2 units apart. For example, index 22
			// falls on page 1 (22 / 15), column 2 (22 % 5) and row 1 (7 / 5), so it sits at (14,
			// -2).
			b.localPosition = new Vector3(i / 15 * 10f + i % 5 * 2f, -(i % 15 / 5) * 2f, 0f);
			// Children must be added in this order (lock, three stars, then the text), because
			// Screen reads them by these child indices.
			Make("Lock", b);
			for(int k = 1; k <= 3; k++) {
				Make("Star", b).AddComponent<Image>();
			}
			Txt("", b);
			level.tempLevel[i] = b;
		}
		Btn("Home", canvas, level.BtnHome);
	}

	// The blank placeholder level: a green 2x2 square, a red and a yellow square, and a spinning part.
	static GameObject LevelPart() {
		// The template hangs under an inactive root, so the engine neither wakes nor updates it
		// and searches do not find it.
		GameObject assets = Make("Assets", null, false);
		GameObject part = Make("LevelPart", assets.transform);
		string[] tags = { "GREEN", "RED", "YELLOW" };
		for(int i = 0; i < 3; i++) {
			GameObject shape = Make(tags[i], part.transform);
			shape.tag = tags[i];
			// The shapes sit at x = -4, 0 and 4, and each outline spans -1 to 1. So each square
			// has area 4, with gaps of 2 between them.
			shape.transform.localPosition = new Vector3(i * 4f - 4f, 0f, 0f);
			shape.AddComponent<Rigidbody2D>();
			shape.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-1f, -1f), new Vector2(1f, -1f), new Vector2(1f, 1f), new Vector2(-1f, 1f) };
		}
		Make("Spinner", part.transform).AddComponent<Rotate>().rotationSpeed = 90f;
		return part;
	}

	static void Game(bool help) {
		Common();
		Transform canvas = Make("Canvas", null).transform;
		GameManager game = Make("GameManager", null).AddComponent<GameManager>();
		game.isLive = true;
		game.tempCutEffect = Make("CutEffect", null, false);
		// Repeat puts the one object from a single LevelPart call in all 60 slots, so every level
		// index gets the same placeholder.
		game.tempLevel = Enumerable.Repeat(LevelPart(), 60).ToArray();
		Make("CatchZone", null).AddComponent<BaseCollider>();
		Make("Input", null).AddComponent<MouseInputRepresentationBehaviour>();

		GamePlayUI ui = Make("GamePlayUI", canvas).AddComponent<GamePlayUI>();
		ui.textHUD = new[] { Txt("", canvas), Txt("", canvas), Txt("", canvas) };
		// The help lines start hidden.
		ui.textHelp = new[] { "Swipe to cut the shapes", "Red pieces must not fall", "Spinning parts move the pieces" }.Select(t => Txt(t, canvas, false)).ToArray();
		Btn("Pause", canvas, ui.BtnPause);
		ui.tempPause = Popup("Pause", canvas);
		Transform pause = ui.tempPause.transform;
		Btn("Resume", pause, ui.BtnResume);
		Btn("Restart", pause, ui.BtnRestart);
		Btn("Levels", pause, ui.BtnLevel);
		Btn("Home", pause, ui.BtnHome);
		ui.btnSound = Toggle("Sound", pause, ui.BtnSound);
		ui.btnMusic = Toggle("Music", pause, ui.BtnMusic);
		ui.btnVibrate = Toggle("Vibrate", pause, ui.BtnVibrate);
		ui.tempLoss = Popup("Loss", canvas);
		Btn("Restart", ui.tempLoss.transform, ui.BtnRestart);
		Btn("Levels", ui.tempLoss.transform, ui.BtnLevel);
		Btn("Home", ui.tempLoss.transform, ui.BtnHome);
		ui.tempWon = Popup("Won", canvas);
		Transform won = ui.tempWon.transform;
		ui.tempStar = new Transform[3];
		for(int i = 0; i < 3; i++) {
			ui.tempStar[i] = Make("Star" + (i + 1), won).transform;
			// Each star slot holds a hidden FullStar popup, so an earned star appears on the
			// showing line.
			Popup("FullStar" + (i + 1), ui.tempStar[i]);
		}
		ui.btnNext = Btn("Next", won, ui.BtnNext);
		ui.btnRate = Btn("Rate", won, ui.BtnRateYes);
		Btn("Restart", won, ui.BtnRestart);
		Btn("Levels", won, ui.BtnLevel);
		Btn("Home", won, ui.BtnHome);
		ui.tempRate = Popup("RatePopup", canvas);
		Btn("Yes", ui.tempRate.transform, ui.BtnRateYes);
		Btn("No", ui.tempRate.transform, ui.BtnRateNo);

		// The Help scene is the same game scene with the tutorial added on top.
		if(help) {
			Help h = Make("Help", canvas).AddComponent<Help>();
			h.tempHelpHand = new[] { Popup("Hand1", canvas), Popup("Hand2", canvas), Popup("Hand3", canvas) };
			h.btn = new[] { Btn("Home", canvas, h.BtnHome), Btn("Skip", canvas, h.BtnSkip) };
		}
	}
}
