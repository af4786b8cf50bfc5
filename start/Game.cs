// The start: does the engine's part for the scripts in src/ on the stand-in engine in stubs/. It builds
// in code the scene that the scripts look up or are handed, runs frames, and takes the player's input,
// one command a line, each followed by a frame. The README lists the commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using NativeAlert;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Game {
	// The camera shows 10 units of height, so at this scale one canvas unit is one screen pixel.
	const float CanvasScale = 10f / Screen.height;

	public static void Main () {
		var game = new Game ();
		string line;
		while (!Engine.quit && (line = Console.ReadLine ()) != null) game.Execute (line);
	}

	public Game () {
		Engine.Reset ();
		GameObject camera = new GameObject ("Main Camera") { tag = "MainCamera" };
		camera.AddComponent<Camera> ();
		camera.transform.position = new Vector3 (0, 0, -10);
		new GameObject ("SoundManager").AddComponent<SoundManager> ();
		new GameObject ("Colors").AddComponent<Colors> ();
		foreach (string name in new[] { "WelcomeDialogue", "BuyDialogue", "FingerNailDialogue", "ApplyToAllDialogue", "ResetDialogue" }) {
			GameObject box = Engine.Prefab (new GameObject (name) { tag = "DialogueBox" }, name);
			box.AddComponent<Image> ();
			box.AddComponent<DialogueBoxScript> ();
		}
		Engine.Prefab (new GameObject ("TapHere") { tag = "TapHere" }, "TapHere").AddComponent<Image> ();
		Engine.Prefab (new GameObject ("jewel"), "jewel").AddComponent<Image> ();
		NavigationManager navigation = new GameObject ("NavigationManager").AddComponent<NavigationManager> ();
		navigation.launchScene = GameScene.MAINMENU;
		navigation.mainMenu = MainMenuPrefab ();
		navigation.gamePlay = GamePlayPrefab ();
		navigation.store = Engine.Prefab (new GameObject ("Store"));
		Engine.Frame ();
	}

	// A child of parent at (x, y) canvas pixels; with an Image showing sprite ("": none) unless sprite is null.
	static GameObject Node (string name, GameObject parent, float x = 0, float y = 0, string sprite = null, bool active = true, string tag = "Untagged") {
		var node = new GameObject (name) { tag = tag };
		node.transform.SetParent (parent.transform, false);
		node.transform.localPosition = new Vector3 (x, y);
		if (sprite != null) node.AddComponent<Image> ().sprite = Resources.Load (sprite, typeof (Sprite)) as Sprite;
		node.SetActive (active);
		return node;
	}

	static GameObject MainMenuPrefab () {
		GameObject root = Engine.Prefab (new GameObject ("mainMenu"));
		root.transform.localScale = Vector3.one * CanvasScale;
		MainMenu menu = root.AddComponent<MainMenu> ();
		menu.title = Node ("title", root, 0, 1200, "");
		menu.titleInactive = Node ("titleInactive", root, 0, 500, active: false);
		menu.playButton = Node ("playButton", root, 0, -1200, "");
		menu.playButtonInactive = Node ("playButtonInactive", root, 0, -300, active: false);
		return root;
	}

	// A nail with its five layers: colour, texture, sticker, one the code leaves alone, ornaments.
	static GameObject Nail (string name, GameObject parent, float x, float y) {
		GameObject nail = Node (name, parent, x, y, "Kits/nails/001");
		Node ("colorLayer", nail, sprite: "nailTextures");
		Node ("textureLayer", nail, sprite: "Kits/textures/000");
		Node ("stickerLayer", nail, sprite: "Kits/stickers/000");
		Node ("shineLayer", nail, sprite: "");
		Node ("ornamentLayer", nail, sprite: "Kits/textures/000");
		return nail;
	}

	static GameObject GamePlayPrefab () {
		GameObject root = Engine.Prefab (new GameObject ("gamePlay"));
		GamePlay play = root.AddComponent<GamePlay> ();
		GameObject canvas = Node ("Canvas", root, tag: "MainCanvas");
		canvas.transform.localScale = Vector3.one * CanvasScale;
		play.background = Node ("background", canvas, 0, 0, "Kits/Backgrounds/bg1");
		play.hand = Node ("hand", canvas, 0, -100, "hand/hand1", tag: "Hand");
		play.nails = new List<GameObject> ();
		play.rings = new List<GameObject> ();
		float[] x = { -330, -170, 0, 170, 320 }, y = { 250, 480, 540, 470, 300 };
		for (int i = 0; i < 5; i++) {
			play.nails.Add (Nail ("nail" + (i + 1), play.hand, x[i], y[i]));
			play.rings.Add (Node ("ring" + (i + 1), play.hand, x[i], y[i] - 250, "Kits/rings/000"));
		}
		play.nailSuitLayer = Node ("nailSuitLayer", play.hand, 0, 0, "Kits/NailSuit/000");
		play.fingre = Node ("fingre", canvas, 0, 0, "finger1", false);
		Nail ("bigNail", play.fingre, 0, 0);
		play.sideMenuOnFingre = Node ("sideMenuOnFingre", canvas, -440, 300, "", false);

		// Child 0 toggles the lock; child 3 shows the selected ornament; all but child 0 are buttons.
		play.ornamentMenuLayer = Node ("ornamentMenuLayer", canvas, 420, 200, active: false);
		Node ("lockButton", play.ornamentMenuLayer, 0, 0, "ornamentMenuLayer/unlocked");
		string[] tools = { "rotateLeftButton", "rotateRightButton", "selectedOrnament", "zoomInButton", "zoomOutButton", "deleteButton" };
		for (int i = 0; i < tools.Length; i++) Node (tools[i], play.ornamentMenuLayer, 0, -110 * (i + 1), "").AddComponent<Button> ();
		Node ("selectedOrnamentImage", play.ornamentMenuLayer.transform.GetChild (3).gameObject, sprite: "");

		// The panel waits below the screen, at world (0, -5), where hiding sends it.
		play.scrollViewBG = Node ("scrollViewBG", canvas, 0, -960, "");
		play.scrollView = Node ("scrollView", canvas, 0, -960);
		play.scrollView.AddComponent<ScrollRect> ();
		play.scrollViewInactiveBG = Node ("scrollViewInactiveBG", canvas, 0, -700, active: false);
		play.scrollViewInactive = Node ("scrollViewInactive", canvas, 0, -700, active: false);

		// Each kit: its GamePlay field, icon type (backgrounds have none), the handler index of its
		// first item, the tag of its lock marks and the last free item.
		(string field, BtnType? type, int first, string lockTag, int free)[] kits = {
			("bgContent", null, 1, "bgLock", 8), ("handContent", BtnType.SKINS, 1, null, 0),
			("nailTypesContent", BtnType.NAILS, 0, null, 0), ("ringsContent", BtnType.RINGS, 0, "ringLock", 7),
			("nailSuitContent", BtnType.NAILSUITE, 0, "suiteLock", 7), ("nailPolishContent", BtnType.NAILPOLISH, 0, null, 0),
			("nailPolishLinesContent", BtnType.NAILLINER, 0, null, 0), ("texturesContent", BtnType.TEXTURE, 0, "texLock", 7),
			("stikersContent", BtnType.STICKER, 0, "stickerLock", 4), ("jewelsContent", BtnType.JEWEL, 0, "jewelLock", 7),
			("metalsContent", BtnType.METAL, 0, "metalLock", 7), ("fimosContent", BtnType.FIMO, 0, "fimoLock", 7) };
		foreach (var kit in kits) {
			GameObject content = Node (kit.field, play.scrollView, active: false);
			for (int n = kit.first; n < kit.first + 10; n++) {
				GameObject item = Node (kit.field.Replace ("Content", "") + n, content, (n - kit.first) * 130 - 585, 0, "");
				if (kit.type != null) {
					SetBtnImageScript icon = item.AddComponent<SetBtnImageScript> ();
					icon.myType = kit.type.Value;
					icon.myNum = n - kit.first;
				}
				if (kit.lockTag != null && n > kit.free) Node ("lock", item, tag: kit.lockTag);
			}
			typeof (GamePlay).GetField (kit.field).SetValue (play, content);
		}
		GameObject bottomBar = Node ("bottomBar", canvas, 0, -900);
		play.bottomHandPanel = Node ("bottomHandPanel", bottomBar, 0, 0, "");
		play.bottomFingrePanel = Node ("bottomFingrePanel", bottomBar, 0, 0, "", false);

		// The settings menu: its buttons wait folded onto the menu button.
		GameObject menu = Node ("settingsMenu", canvas, 440, 860, tag: "MenuBtns");
		SettingsScript settings = menu.AddComponent<SettingsScript> ();
		menu.AddComponent<CanvasGroup> ();
		settings.menuButton = Node ("menuButton", menu, 0, 0, "");
		string[] buttons = { "homeButton", "soundButton", "handShotButton", "selfieButton", "moreGamesButton" };
		settings.buttons = buttons.Select (name => Node (name, menu, 0, 0, "")).ToArray ();
		foreach (GameObject button in settings.buttons) button.transform.localScale = Vector3.zero;
		settings.buttonsPos = buttons.Select ((name, i) => Node (name + "Pos", menu, 0, -150 * (i + 1), active: false)).ToArray ();
		settings.musicOn = settings.buttons[1];
		settings.selfiePanel = Node ("selfiePanel", canvas, 0, 0, "", false);
		GameObject cameraView = Node ("selfieCamera", settings.selfiePanel);
		cameraView.AddComponent<RawImage> ();
		cameraView.AddComponent<CameraController> ();
		settings.flash = Node ("flash", canvas, 0, 0, "", false);
		settings.flash.transform.localScale = Vector3.zero;
		settings.scrollPanel = play.scrollView;
		settings.scrollPanelBG = play.scrollViewBG;
		settings.bottomBar = bottomBar;
		return root;
	}

	// The first live object of that name (active ones only, if asked), or null.
	public GameObject Find (string name, bool activeOnly = false) =>
		Engine.Live ().FirstOrDefault (o => o.name == name && (!activeOnly || o.activeInHierarchy));

	GameObject Named (string name, bool activeOnly) => Find (name, activeOnly) ?? throw new ArgumentException ("no live object named " + name);

	public void Execute (string line) {
		string[] word = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		int frames = 1;
		try {
			switch (word[0]) {
			case "call":
				Call (word[1], word.Length > 2 ? word[2] : null);
				break;
			case "click":
				Button button = Named (word[1], true).GetComponent<Button> ();
				if (button && button.interactable) button.onClick.Invoke ();
				break;
			case "touch":
				Input.mousePosition = new Vector3 (Number (word[1]), Number (word[2]));
				Input.mouseHeld = true;
				break;
			case "release":
				Input.mouseHeld = false;
				break;
			case "drag":
				GameObject dragged = Named (word[1], true);
				Input.mousePosition = new Vector3 (Number (word[2]), Number (word[3]));
				var data = new PointerEventData ();
				foreach (IBeginDragHandler handler in dragged.GetComponents<IBeginDragHandler> ()) handler.OnBeginDrag (data);
				foreach (IDragHandler handler in dragged.GetComponents<IDragHandler> ()) handler.OnDrag (data);
				foreach (IEndDragHandler handler in dragged.GetComponents<IEndDragHandler> ()) handler.OnEndDrag (data);
				break;
			case "key":
				if (word[1] != "escape") throw new ArgumentException ("the only key is escape");
				Input.keyDown = KeyCode.Escape;
				break;
			case "answer":
				string[] labels = AndroidNativeAlert.buttons ?? throw new ArgumentException ("no alert is open");
				AndroidNativeAlert.buttons = null;
				if (labels.Contains (word[1])) NativeAlertListener.onFinish?.Invoke (word[1]);
				else NativeAlertListener.onCancel?.Invoke ();
				break;
			case "wait":
				frames = Math.Max (1, (int)MathF.Round (Number (word[1]) / Engine.step));
				break;
			case "show":
				foreach (GameObject o in word.Length > 1 ? new[] { Named (word[1], false) } : Engine.Live ().Where (o => o.transform.parent == null))
					Print (o, 0, true);
				break;
			default:
				throw new ArgumentException ("unknown command " + word[0]);
			}
		} catch (Exception e) {
			Engine.Report (e is TargetInvocationException ? e.InnerException : e);
		}
		for (int i = 0; i < frames; i++) Engine.Frame ();
		Input.keyDown = null;
	}

	static float Number (string text) => float.Parse (text, CultureInfo.InvariantCulture);

	// What a button's OnClick does: a public method of the live component, with an int or string argument.
	static void Call (string target, string argument) {
		string[] part = target.Split ('.');
		Component component = Engine.Live ().Where (o => o.activeInHierarchy).SelectMany (o => o.GetComponents<Component> ())
			.FirstOrDefault (c => c.GetType ().Name == part[0]) ?? throw new ArgumentException ("no live " + part[0]);
		MethodInfo method = component.GetType ().GetMethod (part[1]) ?? throw new ArgumentException ("no method " + target);
		object[] args = method.GetParameters ().Length == 0 ? null : new object[] { int.TryParse (argument, out int n) ? n : argument };
		method.Invoke (component, args);
	}

	// One line an object: name, tag, active, its Image's sprite and colour, screen position, scale.
	// The children of a hidden object are left out, but for the object asked for.
	static void Print (GameObject o, int depth, bool expand) {
		var text = new StringBuilder (new string (' ', depth * 2) + o.name);
		if (o.tag != "Untagged") text.Append (" [" + o.tag + "]");
		text.Append (o.activeSelf ? " active" : " inactive");
		Image image = o.GetComponent<Image> ();
		if (image) text.Append (" sprite=" + Describe (image.overrideSprite) + " color=" + image.color);
		Vector3 p = ScreenPoint (o.transform.position);
		text.Append ($" at ({p.x:F1}, {p.y:F1}) scale={o.transform.localScale}");
		Console.WriteLine (text);
		if (expand || o.activeSelf) {
			foreach (Transform child in o.transform) Print (child.gameObject, depth + 1, false);
		}
	}

	// Where a world point shows on the screen, in pixels from the bottom left.
	public static Vector3 ScreenPoint (Vector3 world) {
		Camera camera = Camera.main;
		Vector3 p = (world - camera.transform.position) * (Screen.height / (2 * camera.orthographicSize));
		return new Vector3 (p.x + Screen.width / 2f, p.y + Screen.height / 2f);
	}

	// A loaded sprite by its path; one drawn in code (the polish) by its size and two most used colours.
	static string Describe (Sprite sprite) {
		if (!sprite) return "none";
		if (sprite.name != "") return sprite.name;
		Texture2D t = sprite.texture;
		var colours = Enumerable.Range (0, t.width * t.height).GroupBy (i => t.GetPixel (i % t.width, i / t.width).ToString ())
			.OrderByDescending (g => g.Count ()).Take (2).Select (g => g.Count () + " px " + g.Key);
		return $"drawn {t.width}x{t.height}: " + string.Join (", ", colours);
	}
}
