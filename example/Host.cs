// The host's part that Unity plays for ShootEm: builds the four scenes in code, runs the frames and takes a player's typed commands.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// shieldLevel, bombLevel and bonusLevelInterval are handed to Startup, Levels and BombHit alike,
/// so changing one here changes it on every screen that reads it.
/// </summary>
public static class Host
{
	const int shieldLevel = 2, bombLevel = 3, bonusLevelInterval = 4;

	/// <summary>
	/// Runs Start once, then feeds each line of standard input to Command until input ends
	/// (ReadLine returns null) or a frame has set Application.quit.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		// Application.quit is checked before ReadLine, so after a quit no further line is read.
		while (!Application.quit && (line = Console.ReadLine()) != null) {
			Command(line);
		}
	}

	/// <summary>
	/// Start can be called again at any time: it re-registers the scenes, clears the quit flag and
	/// reloads the first scene, then runs one frame so that scene has already run a frame before
	/// any command arrives.
	/// </summary>
	public static void Start()
	{
		// The array order gives each scene its index, so LoadLevel(0) loads "Startup"; Build
		// treats any name other than the first three as BombHit.
		Engine.scenes = new[] { "Startup", "Main", "Levels", "BombHit" };
		Engine.build = Build;
		Application.quit = false;
		Application.LoadLevel(0);
		Engine.Frame();
	}

	// Points are pixels from the top-left, as GUI rects are.
	public static void Command(string line)
	{
		// RemoveEmptyEntries drops runs of spaces, so an empty or all-space line gives no words
		// and falls through to the help text.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Every word is parsed, the command word included; anything that is not a number becomes
		// 0, so "click 300 150" gives [0, 300, 150].
		float[] n = Array.ConvertAll(words, w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0);
		// Padding to five zero-fills missing arguments, so "swipe 10" reads as 10, 0, 0, 0; words
		// past the fifth are cut off.
		Array.Resize(ref n, 5);
		switch (words.Length > 0 ? words[0] : "") {
		case "click":
			// A click is a swipe that starts and ends at the same point.
			Mouse(n[1], n[2], n[1], n[2]);
			break;
		case "swipe":
			Mouse(n[1], n[2], n[3], n[4]);
			break;
		case "key":
			// The word after "key" is never read, so any key name acts as escape; the press and
			// the release each get a frame of their own.
			Input.escape = true;
			Engine.Frame();
			Input.escapeUp = true;
			Engine.Frame();
			break;
		case "pause":
			Pause(true);
			// With S, the game comes back S seconds later; no frame runs while it is away.
			if (words.Length > 1) {
				Time.realtimeSinceStartup += n[1];
				Pause(false);
			}
			break;
		case "wait":
			// The frame count is S divided by Engine.frameTime, rounded, and the loop stops early
			// once a frame sets Application.quit; zero or negative S runs no frame.
			for (int i = 0; i < Math.Round(n[1] / Engine.frameTime) && !Application.quit; i++) {
				Engine.Frame();
			}
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("commands: click X Y | swipe X1 Y1 X2 Y2 | key escape | pause [S] | wait S | show");
			break;
		}
	}

	/// <summary>
	/// Command points count y from the top, while Input.mousePosition counts it from the bottom, so
	/// y becomes Screen.height - y. The press and the release each take one frame.
	/// </summary>
	static void Mouse(float x1, float y1, float x2, float y2)
	{
		Input.mousePosition = new Vector3(x1, Screen.height - y1, 0);
		Input.mouseDown = true;
		Engine.Frame();
		Input.mousePosition = new Vector3(x2, Screen.height - y2, 0);
		Input.mouseUp = true;
		Engine.Frame();
	}

	static void Pause(bool away)
	{
		// ToArray walks a copy, so a handler that adds or removes objects does not change the
		// collection being iterated.
		foreach (GameObject o in Engine.objects.ToArray()) {
			o.SendMessage("OnApplicationPause", away);
		}
	}

	/// <summary>
	/// Prints the scene, then one line per object in Engine.objects order with its position,
	/// texture, alpha, offset and any TextMesh text, then each GUI.drawn entry; prefabs never
	/// appear because Prefab removed them.
	/// </summary>
	static void Show()
	{
		Console.WriteLine("scene " + Application.loadedLevelName);
		foreach (GameObject o in Engine.objects) {
			string line = "  " + o.name + " " + o.transform.position;
			if (o.renderer != null) {
				Material m = o.renderer.material;
				// The invariant format keeps decimal points as dots in every culture; "0.##"
				// prints an alpha of 1 as "1" and 0.5 as "0.5".
				line += FormattableString.Invariant($" texture {m.mainTexture.name} alpha {m.color.a:0.##} offset {m.mainTextureOffset}");
			}
			if (o.GetComponent<TextMesh>() != null) {
				line += " text " + o.GetComponent<TextMesh>().text;
			}
			Console.WriteLine(line);
		}
		foreach (string drawn in GUI.drawn) {
			Console.WriteLine("  " + drawn);
		}
	}

	/// <summary>
	/// Every scene starts with a "Main Camera" holding a Camera, and the scene's controller is
	/// added to that same object.
	/// </summary>
	static void Build(string scene)
	{
		GameObject camera = Make("Main Camera");
		camera.AddComponent<Camera>();
		if (scene == "Startup") {
			StartupScene(camera);
		} else if (scene == "Main") {
			MainScene(camera);
		} else if (scene == "Levels") {
			LevelsScene(camera);
		} else {
			BombHitScene(camera);
		}
	}

	/// <summary>
	/// The speaker gets the menu's own emptyStyle object rather than a new style.
	/// </summary>
	static void StartupScene(GameObject camera)
	{
		Startup menu = camera.AddComponent<Startup>();
		menu.background = new[] { Tex("menu0"), Tex("menu1") };
		menu.emptyStyle = Style("empty");
		menu.exitStyle = Style("close");
		menu.exitStyle2 = Style("exit");
		menu.moreStyle2 = Style("more");
		menu.rateStyle2 = Style("rate");
		menu.shieldLevel = shieldLevel;
		menu.bombLevel = bombLevel;
		menu.bonusLevelInterval = bonusLevelInterval;

		GameObject speaker = Make("AudioPlayer");
		speaker.AddComponent<AudioSource>();
		audioPlayer sound = speaker.AddComponent<audioPlayer>();
		sound.v = speaker;
		sound.muteTexture = Tex("mute");
		sound.unmuteTexture = Tex("unmute");
		sound.swipeSound = Clip("swipe");
		sound.buttonSound = Clip("button");
		sound.emptyStyle = menu.emptyStyle;

		Make("ZenmenoUnity").AddComponent<ZenmenoUnity>();
	}

	/// <summary>
	/// Objects passed through Prefab are templates kept out of the scene; copies of them show up
	/// with "(Clone)" names.
	/// </summary>
	static void MainScene(GameObject camera)
	{
		camera.AddComponent<AudioSource>();
		GameController game = camera.AddComponent<GameController>();
		game.Bottels = new[] { Tex("bottle0"), Tex("bottle1"), Tex("bottle2") };
		game.BrokenBottels = new[] { Tex("broken0"), Tex("broken1"), Tex("broken2") };
		game.BrokenBottelsAnimation = new[] { new Material { mainTexture = Tex("break0") }, new Material { mainTexture = Tex("break1") }, new Material { mainTexture = Tex("break2") } };
		game.BrokeAnimation = Prefab(Make("BreakAnimation", texture: "break0"));

		game.Player = Prefab(Make("Player", texture: "ball"));
		game.Player.AddComponent<Player>();
		game.Player.AddComponent<Rigidbody>();
		Box(game.Player, 0.25f, 0.25f, 0.25f);
		// Balls wait at (0, -1, 3), between the wall at z -2 and the bottles at z 9.
		game.SpwanPoint = Make("SpawnPoint", 0, -1, 3).transform;

		// The three popup templates and two positions are shared by every bottle.
		TextMesh score = MakePopup("ScorePopup", ""), yes = MakePopup("YesPopup", "yes"), bravo = MakePopup("BravoPopup", "bravo");
		Transform yesPos = Make("YesPos", -2, 2.5f, 8).transform, bravoPos = Make("BravoPos", 2, 2.5f, 8).transform;
		game.maxBottle = 6;
		// maxBottle must be set first because it sizes this array.
		game.BottlePlane = new GameObject[game.maxBottle];
		for (int i = 0; i < game.maxBottle; i++) {
			// Bottles sit at x = -3.75 + 1.5 i, so the six are at -3.75, -2.25, -0.75, 0.75, 2.25
			// and 3.75; Bottle3 is at 0.75.
			GameObject bottle = game.BottlePlane[i] = Make("Bottle" + i, -3.75f + 1.5f * i, 0, 9, "bottle0");
			Box(bottle, 0.6f, 1.2f, 0.2f);
			bottle.AddComponent<AudioSource>();
			bottle.AddComponent<Animation>();
			BottleColider target = bottle.AddComponent<BottleColider>();
			target.myPosition = i;
			target.BreakSound = Clip("break");
			target.HitSound = Clip("hit");
			target.scorePop = score;
			target.yesPop = yes;
			target.bravoPop = bravo;
			target.yesPos = yesPos;
			target.bravoPos = bravoPos;
		}

		game.shield = Prefab(Make("Shield", texture: "shield"));
		Box(game.shield, 0.6f, 1.5f, 0.5f);
		game.shield.AddComponent<AudioSource>();
		game.shield.AddComponent<Shield>().reflectSound = Clip("reflect");

		game.bombObj = Prefab(Make("Bomb", texture: "bomb"));
		Box(game.bombObj, 0.6f, 0.6f, 0.6f);
		game.bombObj.AddComponent<AudioSource>();
		Bomb bomb = game.bombObj.AddComponent<Bomb>();
		bomb.bombAnimation = Prefab(Make("Explosion", texture: "explosion"));
		bomb.exploisionSound = Clip("explosion");

		// All four text fields share one GUIStyle object, so a change to one is seen by all of
		// them.
		game.scoreTxt = game.timeTxt = game.targetTxt = game.levelTxt = Style("text");
		game.resumeStyle = Style("resume");
		game.quitStyle = Style("quit");
		game.timeupPos = Make("TimeupPos", 0, 0, 6).transform;
		game.TimeupObj = Prefab(Make("TimeUp", texture: "timeup"));
		game.TimeupObj.AddComponent<TimeUP>();
		game.timeAudio = Clip("timeup");
		game.wallpapers = new[] { Tex("wallpaper0"), Tex("wallpaper1") };
		game.wallObject = Make("Wallpaper", 0, 0, 20, "wallpaper0");

		Make("Cloud", 0, 5, 19, "clouds").AddComponent<cloud>().speed = 0.001f;
		// Walls at z 12, behind the bottles, and z -2, behind the spawn point, each 40 wide and
		// high since Box takes half sizes.
		foreach (float z in new[] { 12f, -2f }) {
			GameObject wall = Make("Wall", 0, 0, z);
			Box(wall, 20, 20, 0.5f);
			wall.AddComponent<PlayerDestroy>();
		}
	}

	static void LevelsScene(GameObject camera)
	{
		Levels result = camera.AddComponent<Levels>();
		result.background = Tex("levels");
		result.textStyle = Style("text");
		result.nextStyle = Style("next");
		result.retryStyle = Style("retry");
		result.restartStyle = Style("restart");
		result.quitStyle = Style("quit");
		result.shieldLevel = shieldLevel;
		result.bombLevel = bombLevel;
		result.bonusLevelInterval = bonusLevelInterval;
		Make("Admob").AddComponent<Admob>();
	}

	static void BombHitScene(GameObject camera)
	{
		BombHit result = camera.AddComponent<BombHit>();
		result.background = Tex("bombhit");
		result.textStyle = Style("text");
		result.retryStyle = Style("retry");
		result.newgameStyle = Style("newgame");
		result.quitStyle = Style("quit");
		result.shieldLevel = shieldLevel;
		result.bombLevel = bombLevel;
		result.bonusLevelInterval = bonusLevelInterval;
		Make("Admob").AddComponent<Admob>();
	}

	/// <summary>
	/// Adds a Renderer only when a texture is named, each with a new Material of its own.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, string texture = null)
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		if (texture != null) {
			o.AddComponent<Renderer>().material = new Material { mainTexture = Tex(texture) };
		}
		return o;
	}

	// Prefabs stay out of the scene.
	static GameObject Prefab(GameObject o)
	{
		// The same object is returned, so components added after this call still land on the
		// template.
		Engine.objects.Remove(o);
		return o;
	}

	static TextMesh MakePopup(string name, string text)
	{
		// A popup's texture has the same name as the popup.
		GameObject popup = Prefab(Make(name, texture: name));
		popup.AddComponent<Popup>();
		TextMesh mesh = popup.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	static void Box(GameObject o, float x, float y, float z)
	{
		// halfSize is half of each extent: Box(o, 0.25f, 0.25f, 0.25f) makes a 0.5 cube.
		o.AddComponent<Collider>().halfSize = new Vector3(x, y, z);
	}

	static Texture2D Tex(string name)
	{
		// Textures, clips and styles carry only a name, which is what Show prints; each call makes
		// a new object even for a repeated name.
		return new Texture2D { name = name };
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static GUIStyle Style(string name)
	{
		return new GUIStyle { name = name };
	}
}
