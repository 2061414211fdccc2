// The host's part, which the engine's scene file and player would do: builds the game's scene on
// the engine stand-in, sets the fields a scene file would, and plays a user's action lines on it.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// One style object is handed to every display, help page and button style field below, so all
	/// of them share a single instance.
	/// </summary>
	private static readonly GUIStyle itsStyle = new GUIStyle();
	/// <summary>
	/// Build sets this first, before any Part or Vital call, because both copy it into each enemy
	/// they make; calling them earlier would store null.
	/// </summary>
	private static GameObject itsExplosion;

	/// <summary>
	/// Parents the new object before setting localPosition, so the position is taken relative to
	/// the parent; a null parent leaves it at the root, where local and world positions are the
	/// same.
	/// </summary>
	private static GameObject Make(string name, Transform parent, float x, float y, float z, params Type[] types)
	{
		GameObject o = new GameObject(name, types);
		o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		return o;
	}

	private static T Get<T>(GameObject o) where T : Component => o.GetComponent<T>();

	private static AudioClip Clip(string name, float length) => new AudioClip(name, length);

	/// <summary>
	/// Reads from a Texts folder beside the running program; a missing file throws from
	/// File.ReadAllText and Build stops at that point.
	/// </summary>
	private static TextAsset Text(string file) =>
		new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Texts", file)));

	/// <summary>
	/// An inactive object and its children are skipped by ActiveComponents, so their scripts never
	/// wake or update and their colliders are never hit. EngineHost.Clone sets each copy active, so
	/// instances made from these prefabs do play.
	/// </summary>
	private static GameObject Prefab(GameObject root)
	{
		root.SetActive(false);
		return root;
	}

	/// <summary>A part that is wounded or scored.</summary>
	private static GameObject Part(Transform parent, string name, int point, float x, float y, float z, params Type[] types)
	{
		// Each part carries its own EnemyAction with its point value and the shared explosion
		// prefab; any extra types go onto the same object.
		GameObject o = Make(name, parent, x, y, z, types);
		EnemyAction action = o.AddComponent<EnemyAction>();
		action.itsPoint = point;
		action.itsExplosion = itsExplosion;
		return o;
	}

	/// <summary>A spot that is shot, under the part it wounds.</summary>
	private static GameObject Vital(GameObject part, string name, float x, float y, float z)
	{
		// The vital is a child of the part, with a default collider of radius 0.5 and height 1,
		// which the engine treats as a sphere of radius 0.5, and a durability of 3.
		GameObject o = Make(name, part.transform, x, y, z, typeof(EnemyVital), typeof(CapsuleCollider));
		Get<EnemyVital>(o).itsExplosion = itsExplosion;
		Get<EnemyVital>(o).itsDurability = 3;
		return o;
	}

	/// <summary>One part with one vital near the wall.</summary>
	private static GameObject Simple(string name, int point, float z, params Type[] types)
	{
		// The vital sits 0.3 further along the part's own z axis. With z 0.3, the root is at z 0.3
		// and the vital at z 0.6 while both are unparented.
		GameObject root = Part(null, name, point, 0, 0, z, types);
		Vital(root, "EnemyVital", 0, 0, 0.3f);
		return Prefab(root);
	}

	private static GameObject Button(Transform console, string name, float x, bool selfUnlock, Type action)
	{
		// Every button self-locks. StartButton and QuitButton pass false for selfUnlock, so they
		// stay locked until their own code unlocks them, as StartButtonAction does once the game
		// world is gone. The shadow child sits 0.01 behind the button.
		GameObject o = Make(name, console, x, -2, 0, typeof(AudioSource), typeof(ConsoleButtonAction), typeof(ScreenManagerGui), action);
		ConsoleButtonAction button = Get<ConsoleButtonAction>(o);
		button.itsInSound = Clip("ButtonIn", 0.2f);
		button.itsOutSound = Clip("ButtonOut", 0.2f);
		button.itsSoundVolume = 1;
		button.isSelfLock = true;
		button.isSelfUnlock = selfUnlock;
		Make("ButtonShadow", o.transform, 0, 0, 0.01f, typeof(MeshFilter), typeof(UnitPlaneUtil));
		return o;
	}

	private static T Panel<T>(Transform console, string name, float x) where T : Component
	{
		// Returns the component of type T so that callers can set its fields directly.
		GameObject o = Make(name, console, x, 0, 0, typeof(AudioSource), typeof(Renderer), typeof(MeshFilter), typeof(UnitPlaneUtil), typeof(T));
		return Get<T>(o);
	}

	/// <summary>Starts a new scene and builds the game in it, seeded so that a run repeats.</summary>
	public static void Build()
	{
		// A fresh scene comes first, so a second Build starts from nothing at time 0. Random is
		// then seeded with a fixed value, so the same input lines replay the same game.
		EngineHost.NewScene();
		UnityEngine.Random.InitState(1);

		// Prefabs, kept out of play.
		itsExplosion = Prefab(Make("Explosion", null, 0, 0, 0, typeof(ExplosionAction)));
		// Setting loop makes AudioSource.Play set the end time to float.MaxValue, so the
		// zero-length clip keeps counting as playing until its object is destroyed.
		GameObject music = Prefab(Make("BgmPlayer", null, 0, 0, 0, typeof(AudioSource), typeof(BgmPlayer)));
		Get<AudioSource>(music).clip = Clip("Bgm", 0);
		Get<AudioSource>(music).loop = true;
		BgmPlayer player = Get<BgmPlayer>(music);
		player.itsBgmTitle = "縦穴の拍子";
		// At 7 beats a second each beat lasts about 0.143 s, and a 32-beat loop lasts about 4.57
		// s. GetBeatCount runs from 0 to 31, and GetLoopCount goes up by one each loop.
		player.itsBeatRate = 7;
		player.itsLoopBeats = 32;
		GameObject world = Prefab(Make("GameWorld", null, 0, 0, 0, typeof(GameWorldController)));
		// The music prefab lies outside the world's hierarchy, so Clone's MapValue leaves this
		// reference pointing at the prefab itself rather than at a copy.
		Get<GameWorldController>(world).itsBgmPlayer = music;

		// The multi-part enemies are built active and only deactivated when they are handed to the
		// EnemyMother further down; Build runs no frame in between, so none of them wakes.
		GameObject center = Part(null, "EnemyCenter", 50, 0, 0, 5);
		Vital(center, "EnemyVital", 0, 0, 0);
		GameObject bridge = Part(null, "EnemyBridge", 40, 0, 0, 5, typeof(EnemyBridgeMotor));
		Vital(bridge, "EnemyBridgeVital", 0, 0, 0);
		GameObject pole = Part(null, "EnemyPole", 30, 0, 0, 0.3f, typeof(EnemyPoleMotor));
		Vital(pole, "EnemyPoleVital", 0.5f, 0, 0.3f).transform.localEulerAngles = new Vector3(0, 0, 30);
		GameObject upipe = Part(null, "EnemyUpipe", 30, 0, 0, 0.3f, typeof(EnemyUpoleMotor));
		Vital(upipe, "EnemyUpipeVital", 0.5f, 0, 0.3f).transform.localEulerAngles = new Vector3(0, 0, 30);

		// The lid root has only its motor and no EnemyAction, so only the body and holders score.
		// The holders sit at x = i*0.5 - 1.25, which gives -0.75, -0.25, 0.25 and 0.75.
		GameObject lid = Make("EnemyLid", null, 0, 0, 0.3f, typeof(EnemyLidMotor));
		Vital(Part(lid.transform, "EnemyLidBody", 40, 0, 0, 0.3f), "EnemyVital", 0, 0, 0.3f);
		for (int i = 1; i <= 4; i++) Part(lid.transform, "EnemyLidHolder" + i, 10, i * 0.5f - 1.25f, 0, 0.1f);

		GameObject disc = Make("EnemyDisc", null, 0, 0, 0.3f, typeof(EnemyDiscMotor));
		Vital(Part(disc.transform, "EnemyDiscBody", 40, 0, 0, 0.5f), "EnemyVital", 0, 0.5f, 0);
		Part(disc.transform, "EnemyDiscFoot1", 10, -0.5f, 0, 0.1f);
		Part(disc.transform, "EnemyDiscFoot2", 10, 0.5f, 0, 0.1f);

		GameObject wiper = Make("EnemyWiper", null, 0, 0, 0.3f, typeof(EnemyWiperMotor));
		Vital(Part(wiper.transform, "EnemyWiperBase", 30, 0, 0, 0), "EnemyVital", 0, 0, 0.3f);
		Part(wiper.transform, "EnemyWiperHead", 30, 0, 0, 1);

		GameObject roter = Make("EnemyRoter", null, 0, 0, 1, typeof(EnemyRoterMotor));
		Vital(Part(roter.transform, "EnemyRoterHead", 40, 0, 0, 0), "EnemyVital", 0, 0.3f, 0);
		// Each blade is turned another 90° about y: 90, 180, 270 and 360.
		for (int i = 1; i <= 4; i++)
			Part(roter.transform, "EnemyRoterBlade" + i, 10, 0, 0, 0, typeof(EnemyRoterBladeMotor))
				.transform.localEulerAngles = new Vector3(0, i * 90, 0);

		GameObject boxer = Part(null, "EnemyBoxer", 30, 0, 0, 0.3f, typeof(EnemyBoxerMotor));
		Get<EnemyBoxerMotor>(boxer).itsHeadStroke = 1;
		Vital(Part(boxer.transform, "EnemyBoxerHead", 30, 0, 0, 3), "EnemyBoxerVital", 0.3f, 0, 0.3f)
			.transform.localEulerAngles = new Vector3(0, 0, 20);
		Part(boxer.transform, "EnemyBoxerBellows", 10, 0, 0, 1.25f);

		GameObject boss = Part(null, "EnemyBoss", 200, 0, 0, 2.5f, typeof(EnemyBossMotor));
		// The eyes sit at x = i*2 - 3, so -1 and 1, at height 1. The feet sit at x = i - 2.5, so
		// -1.5, -0.5, 0.5 and 1.5, at height -1.
		for (int i = 1; i <= 2; i++)
			Vital(Part(boss.transform, "EnemyBossEye" + i, 100, i * 2 - 3, 1, 0,
				typeof(MeshFilter), typeof(UnitPlaneUtil), typeof(EnemyBossEyeAction)), "EnemyVital", 0, 0, 0);
		for (int i = 1; i <= 4; i++) Part(boss.transform, "EnemyBossFoot" + i, 20, i - 2.5f, -1, 0);

		// The console.
		ScreenManager screen = Get<ScreenManager>(Make("ScreenManager", null, 0, 0, 0, typeof(Camera), typeof(ScreenManager)));
		// These match the 800 by 600 screen that NewScene sets.
		screen.itsStandardWidth = 800;
		screen.itsStandardHeight = 600;
		Make("ConsoleCamera", null, 0, 0, -10, typeof(Camera), typeof(ScreenManagerCamera)).tag = "MainCamera";

		// The buttons reach GameConsoleController through transform.root, so they must stay under
		// this root object.
		GameObject console = Make("GameConsole", null, 0, 0, 0, typeof(AudioSource), typeof(GameConsoleController));
		Transform c = console.transform;
		Get<AudioSource>(console).clip = Clip("ConsoleStart", 1);
		Get<GameConsoleController>(console).itsDisplayStyle = itsStyle;
		MainDisplayManager display = Get<MainDisplayManager>(Make("MainDisplay", c, 0, 1, 0, typeof(MainDisplayManager), typeof(ScreenManagerGui)));
		display.itsVersionText = Text("version.txt");
		display.itsInfoText = Text("info.txt");
		display.itsDisplayStyle = display.itsRecordStyle = itsStyle;
		// These screens have only a transform. Their negative z places them toward the console
		// camera at z -10.
		Make("BlackScreen", c, 0, 1, -0.1f);
		Make("GrayScreen", c, 0, 0, -0.2f);

		HelpButtonAction help = Get<HelpButtonAction>(Button(c, "HelpButton", -2, true, typeof(HelpButtonAction)));
		help.itsHelpText = new[] { Text("help1.txt"), Text("help2.txt"), Text("help3.txt") };
		help.itsHelpStyle = help.itsPageLtStyle = help.itsPageRtStyle = itsStyle;
		help.itsTopButtonStyle = help.itsPrevButtonStyle = help.itsNextButtonStyle = help.itsLastButtonStyle = itsStyle;
		help.itsTopButtonTexture = help.itsPrevButtonTexture = help.itsNextButtonTexture = help.itsLastButtonTexture = new Texture2D();
		GameObject bgm = Button(c, "BgmButton", -1, true, typeof(BgmButtonAction));
		// Moved to z 0.3, this button lies behind the console face. Act's dot test gives 0.3 × 1 >
		// 0, so clicking it reports out of reach while it stays there.
		bgm.transform.localPosition = new Vector3(-1, -2, 0.3f);
		Get<BgmButtonAction>(bgm).itsBgmPlayer = music;
		Get<BgmButtonAction>(bgm).itsDisplayStyle = Get<BgmButtonAction>(bgm).itsTitleStyle = itsStyle;
		Get<StartButtonAction>(Button(c, "StartButton", 1, false, typeof(StartButtonAction))).itsGameWorld = world;
		Button(c, "QuitButton", 2, false, typeof(QuitButtonAction));

		ConsoleInPanelLtAction left = Panel<ConsoleInPanelLtAction>(c, "InPanelLt", -3);
		left.itsHoldTime = 3;
		left.itsPushSound = left.itsOpenSound = left.itsCloseSound = Clip("Panel", 0.3f);
		left.itsSoundVolume = 1;
		ConsoleInPanelRtAction right = Panel<ConsoleInPanelRtAction>(c, "InPanelRt", 3);
		right.itsHoldTime = 3;
		right.itsPushSound = right.itsOpenSound = right.itsCloseSound = Clip("Panel", 0.3f);
		right.itsSoundVolume = 1;
		Make("MasterVolumeKnob", c, -1, 0.5f, 0, typeof(ConsoleKnobAction), typeof(MasterVolumeAction));
		Make("BgmVolumeKnob", c, -1, -0.5f, 0, typeof(ConsoleKnobAction), typeof(BgmVolumeAction));
		Get<AudioSource>(Make("GameLevelKnob", c, 1, 0, 0, typeof(AudioSource), typeof(ConsoleSelectorAction), typeof(GameLevelSelectAction)))
			.clip = Clip("Click", 0.1f);
		Make("NoizeScreen", c, 0, 2, 0, typeof(Renderer), typeof(MeshFilter), typeof(UnitPlaneUtil), typeof(NoizeScreenAction));

		// PlayerDisplayManager.Start finds its partner by the name "MainDisplay", so that object's
		// name must not change.
		Get<PlayerDisplayManager>(Make("PlayerDisplay", null, 0, 0, 0, typeof(PlayerDisplayManager), typeof(ScreenManagerGui))).itsDisplayStyle = itsStyle;

		// The player, looking down the shaft.
		GameObject gamePlayer = Make("GamePlayer", null, 0, 0, 0, typeof(GamePlayerController));
		Transform turret = Make("PlayerTurret", gamePlayer.transform, 0, 0, 0).transform;
		Make("PlayerCamera", turret, 0, 0, 0, typeof(Camera), typeof(ScreenManagerCamera));
		// The four guns are offset 0.49 from the turret's centre: right, down, left and up. Each
		// gun's emitter, while emit is on, casts its forward ray every frame and reports any hit
		// to its own object.
		float[,] guns = { { 0.49f, 0 }, { 0, -0.49f }, { -0.49f, 0 }, { 0, 0.49f } };
		for (int i = 0; i < 4; i++)
			Get<ParticleDamage>(Make("PlayerGun" + i, turret, guns[i, 0], guns[i, 1], 0, typeof(ParticleEmitter), typeof(ParticleDamage))).itsDamage = 1;
		// A trigger of radius 0.5 and height 1 is handled as a sphere of radius 0.5. Hits sends
		// OnTriggerEnter to both objects only on the first frame of an overlap.
		CapsuleCollider detector = Get<CapsuleCollider>(Make("PlayerCrashDetector", gamePlayer.transform, 0, 0, 0, typeof(CapsuleCollider), typeof(PlayerCrashDetector)));
		detector.isTrigger = true;
		detector.radius = 0.5f;
		detector.height = 1;

		// The shaft: anchors 5 units from the middle, facing into it.
		GameObject shaft = Make("GameShaft", null, 0, 0, 0, typeof(GameShaftController), typeof(EnemyMother));
		Make("ShaftWall", shaft.transform, 0, 0, 0);
		Transform anchor = Make("ShaftAnchor", shaft.transform, 0, 0, 0).transform;
		Make("ShaftAnchorE", anchor, 5, 0, 0).transform.localEulerAngles = new Vector3(0, 270, 0);
		Make("ShaftAnchorS", anchor, 0, 0, -5).transform.localEulerAngles = new Vector3(0, 0, 0);
		Make("ShaftAnchorW", anchor, -5, 0, 0).transform.localEulerAngles = new Vector3(0, 90, 0);
		Make("ShaftAnchorN", anchor, 0, 0, 5).transform.localEulerAngles = new Vector3(0, 180, 0);
		EnemyMother mother = Get<EnemyMother>(shaft);
		// Simple deactivates its own root, while the enemies built earlier are deactivated here by
		// Prefab.
		mother.itsEnemyRing = Simple("EnemyRing", 10, 0.3f);
		mother.itsEnemyMini = Simple("EnemyMini", 10, 0.3f);
		mother.itsEnemyDome = Simple("EnemyDome", 20, 0.3f);
		mother.itsEnemyTurner = Simple("EnemyTurner", 30, 0.3f, typeof(EnemyTurnerMotor));
		mother.itsEnemyCorn = Simple("EnemyCorn", 50, 0.3f);
		mother.itsEnemyHedron = Simple("EnemyHedron", 50, 0.3f);
		mother.itsEnemyNeedle = Simple("EnemyNeedle", 20, 0.3f);
		mother.itsEnemySector = Simple("EnemySector", 30, 0.3f);
		mother.itsEnemyDrill = Simple("EnemyDrill", 30, 0.3f, typeof(EnemyDrillMotor));
		mother.itsEnemyCenter = Prefab(center);
		mother.itsEnemyBridge = Prefab(bridge);
		mother.itsEnemyPole = Prefab(pole);
		mother.itsEnemyUpipe = Prefab(upipe);
		mother.itsEnemyLid = Prefab(lid);
		mother.itsEnemyDisc = Prefab(disc);
		mother.itsEnemyWiper = Prefab(wiper);
		mother.itsEnemyRoter = Prefab(roter);
		mother.itsEnemyBoxer = Prefab(boxer);
		mother.itsEnemyBoss = Prefab(boss);
		mother.itsGoal = Prefab(Make("EnemyGoal", null, 0, 0, 0.1f));
		mother.itsBottom = Prefab(Make("EnemyBottom", null, 0, 0, 5));

		// A 90° turn about x points the camera's forward straight down the shaft, along -y.
		Make("PrologueCamera", null, 0, -1, 0, typeof(Camera), typeof(PrologueCameraMotor)).transform.localEulerAngles = new Vector3(90, 0, 0);
		Transform epilogue = Make("GameEpilogue", null, 0, 0, 0).transform;
		Make("EpilogueCamera", epilogue, 0, 0, 0, typeof(Camera), typeof(EpilogueCameraMotor)).transform.localEulerAngles = new Vector3(90, 0, 0);
		// ScreenText prints the red channel of this renderer's _Emission. It reads 0.00 until
		// something sets that color, because Material returns black for unknown names.
		GoalPointAction goal = Get<GoalPointAction>(Make("ShaftGoal", epilogue, 0, -10, 4.9f, typeof(Renderer), typeof(GoalPointAction)));
		goal.itsEmissionOn = 255;
		goal.itsEmissionOff = 51;
	}

	/// <summary>
	/// Parsing with the invariant culture makes "0.5" read the same on any machine; text that is
	/// not a number throws FormatException, which Act catches.
	/// </summary>
	private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

	/// <summary>Plays one action line and returns the screen after it, or null for a comment or a blank line.</summary>
	public static string Act(string line)
	{
		// Only spaces separate words, and empty entries are dropped, so "click  StartButton" with
		// two spaces still works.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return null;
		try {
			switch (w[0]) {
			case "wait":
				// Run rounds seconds × 60 to a frame count: "wait 0.5" runs 30 frames, while "wait
				// 0.005" runs none and reprints the same screen.
				EngineHost.Run(Number(w[1]));
				break;
			case "click":
			case "drag":
				// A name that is not found returns a message and runs no frame.
				GameObject target = GameObject.Find(w[1]);
				if (!target) return "no object " + w[1] + "\n";
				// The console's face hides what lies behind it from the console camera in front of it.
				Vector3 behind = target.transform.position - GameObject.Find("GameConsole").transform.position;
				if (Vector3.Dot(behind, Camera.main.transform.forward) > 0) return "out of reach " + w[1] + "\n";
				// The press frame sends OnMouseDown. For a drag, ten frames each move the mouse a
				// tenth of the distance upward from where it started, sending OnMouseDrag; "drag X
				// 50" moves it to 5, 10, and so on up to 50 pixels. The release frame sends
				// OnMouseUpAsButton, then OnMouseUp. A click therefore runs two frames and a drag
				// twelve.
				EngineHost.Press(target);
				EngineHost.Frame();
				Vector3 from = Input.mousePosition;
				for (int i = 1; w[0] == "drag" && i <= 10; i++) {
					EngineHost.MoveMouse(from + Vector3.up * (Number(w[2]) * i / 10));
					EngineHost.Frame();
				}
				EngineHost.Release();
				EngineHost.Frame();
				break;
			case "key":
			case "keyup":
				// Every word after the first names a key. No frame runs here, so the change only
				// takes effect at the next wait, click or gui action.
				for (int i = 1; i < w.Length; i++) EngineHost.SetKey(w[i], w[0] == "key");
				break;
			case "button":
			case "buttonup":
				EngineHost.SetButton(w[1], w[0] == "button");
				break;
			case "axis":
				// Out-of-range values are clamped, so "axis Horizontal 3" stores 1.
				EngineHost.SetAxis(w[1], Mathf.Clamp(Number(w[2]), -1, 1));
				break;
			case "gui":
				// The point is in pixels from the top left. The next frame's OnGUI pass handles
				// the click, and then it is cleared.
				EngineHost.ClickGui(Number(w[1]), Number(w[2]));
				EngineHost.Frame();
				// One more frame, so that the screen shows what the click changed.
				EngineHost.Frame();
				break;
			case "screen":
				// The values are cut down to whole numbers, so "screen 1024.7 768" gives 1024 by
				// 768; no frame runs.
				EngineHost.SetScreen((int)Number(w[1]), (int)Number(w[2]));
				break;
			default:
				return "unknown action " + w[0] + "\n";
			}
		} catch (IndexOutOfRangeException) {
			return "missing value: " + line + "\n";
		} catch (FormatException) {
			return "not a number: " + line + "\n";
		}
		// Every action other than a comment, a blank line or an error ends by printing the screen.
		return ScreenText();
	}

	/// <summary>What the screen shows after the last frame, and what was heard since the last time.</summary>
	public static string ScreenText()
	{
		StringBuilder s = new StringBuilder();
		s.AppendLine($"time {Time.time:F2}");
		// The labels are those drawn in the last frame. Actions that run no frame, such as key or
		// screen, reprint the same ones.
		foreach ((Rect place, string text) in EngineHost.Labels)
			s.AppendLine($"label {place.x:F0},{place.y:F0} {text.TrimEnd('\n').Replace("\n", " / ")}");
		foreach (Rect place in EngineHost.Buttons)
			s.AppendLine($"button {place.x:F0},{place.y:F0} {place.width:F0}x{place.height:F0}");
		foreach (Camera camera in (Camera[])UnityEngine.Object.FindObjectsOfType(typeof(Camera)))
			if (camera.enabled) s.AppendLine($"camera {camera.gameObject.name} {camera.rect}");
		GameObject goal = GameObject.Find("ShaftGoal");
		if (goal) s.AppendLine($"goal light {goal.GetComponent<Renderer>().material.GetColor("_Emission").r:F2}");
		s.AppendLine($"listener volume {AudioListener.volume:F2}");
		foreach (string sound in EngineHost.Sounds) s.AppendLine("sound " + sound);
		// The list is cleared after printing, so each sound appears under only one action.
		EngineHost.Sounds.Clear();
		foreach (AudioSource source in (AudioSource[])UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)))
			if (source.isPlaying) s.AppendLine($"playing {source.gameObject.name} {source.clip.name} {source.volume:F2}");
		return s.ToString();
	}
}
