// The start: does the engine's part on the engine stand-in. It builds each scene as objects with
// their fields set as the scene would (the scene names are this program's), runs frames and feeds
// the commands typed on standard input. See README.md for the commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Starts a fresh session. Host.Reset drops every object and, unless keepSaves is true, every
	/// PlayerPrefs value, and Build becomes the builder for later scene loads. The managers share
	/// one root object and stay unwoken until the first frame; those that call DontDestroyOnLoad in
	/// Awake mark the whole object kept, so it outlives the menu load.
	/// </summary>
	public static void Boot(bool keepSaves = false)
	{
		Host.Reset(keepSaves);
		Host.BuildScene = Build;
		GameObject managers = Make("Managers");
		managers.AddComponent<SaveManager>();
		managers.AddComponent<GameAnalyticsScript>();
		managers.AddComponent<GPGSmanager>();
		managers.AddComponent<Purchaser>();
		managers.AddComponent<Advertisment>();
		managers.AddComponent<UnityAds>();
		managers.AddComponent<AudioSourceManager>();
		// One clip per ClipName, named after it and in the enum's order, because PlayAudio indexes
		// Clips by the enum value.
		managers.AddComponent<AudioClipCollection>().Clips = Enum.GetNames(typeof(AudioClipCollection.ClipName)).Select(n => new AudioClip { name = n }).ToArray();
		managers.AddComponent<LocalizationService>();
		// This only records scene 10. The first frame of Run wakes and starts the managers and
		// builds the menu at its end. Run(0.2f) steps about twelve frames of 1/60 s, so the menu's
		// objects get woken too.
		SceneManager.LoadScene(10);
		Host.Run(0.2f);
	}

	static GameObject Make(string name, float x = 0, float y = 0, GameObject parent = null, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(x, y, 0);
		return o;
	}

	static GameObject Solid(string name, float x, float y, string tag = "Untagged", bool isTrigger = false)
	{
		GameObject o = Make(name, x, y, null, tag);
		o.AddComponent<Collider>().isTrigger = isTrigger;
		return o;
	}

	// Adds the component and gives each of its empty object, text and particle fields a child named
	// after the field; the children named in hidden start inactive, as they are in the scene.
	static T Add<T>(GameObject o, params string[] hidden) where T : MonoBehaviour, new()
	{
		T c = o.AddComponent<T>();
		Type[] filled = { typeof(GameObject), typeof(Text), typeof(ParticleSystem) };
		// Only public fields of exactly these types that are still null get filled. Array fields
		// such as PillarObjects, and fields set by initialisers, are left alone.
		foreach (var field in typeof(T).GetFields().Where(f => filled.Contains(f.FieldType) && f.GetValue(c) == null))
		{
			// The child's name is the owner's name, a dot and the field name, as in HUD.QuitObj,
			// which is what tap and show look up; as a child it goes inactive with its owner.
			GameObject child = Make(o.name + "." + field.Name, 0, 0, o);
			child.SetActive(!hidden.Contains(field.Name));
			if (field.FieldType == typeof(GameObject)) field.SetValue(c, child);
			if (field.FieldType == typeof(Text)) field.SetValue(c, child.AddComponent<Text>());
			if (field.FieldType == typeof(ParticleSystem)) field.SetValue(c, child.AddComponent<ParticleSystem>());
		}
		return c;
	}

	static GameObject Camera()
	{
		// Tagged MainCamera so Camera.main finds it. At orthographic size 10 the screen spans 20
		// world units of height, centred on the origin from z -10.
		GameObject cam = Make("MainCamera", 0, 0, null, "MainCamera");
		cam.transform.localPosition = new Vector3(0, 0, -10);
		cam.AddComponent<Camera>().orthographicSize = 10;
		cam.AddComponent<PanZoomCamera>();
		Make("LevelSelection").AddComponent<LevelSelectionManager>();
		return cam;
	}

	static GameObject Hud()
	{
		// The child filled for GooglePlayButtonUI is returned so Menu can hand it to the sign-in
		// script; the sprites are named so show can print which one is set.
		GameHUD hud = Add<GameHUD>(Make("HUD"), "QuitObj");
		hud.SoundButton.AddComponent<Image>();
		hud.SoundOnSprite = new Sprite { name = "SoundOn" };
		hud.SoundOFFSprite = new Sprite { name = "SoundOff" };
		return hud.GooglePlayButtonUI;
	}

	static GameObject Sounding(string name, float x = 0, float y = 0)
	{
		GameObject o = Make(name, x, y);
		o.AddComponent<AudioSource>();
		o.AddComponent<PlayAudio>();
		return o;
	}

	static string Build(int index)
	{
		// Index 10 is the menu and 11 the loading scene; any other index builds a level. Scene 12
		// is named Level1 and scene 38 Level27; an index below 12, such as 5, gives Scene5.
		if (index == 10)
		{
			Menu();
			return "MainMenu";
		}
		if (index == 11)
		{
			// The loading scene holds only this; its Start sees build index 11 and loads the scene
			// the menu saved as selected.
			Make("LevelSelection").AddComponent<LevelSelectionManager>();
			return "Loading";
		}
		Level(index);
		return index >= 12 ? "Level" + (index - 11) : "Scene" + index;
	}

	static void Menu()
	{
		Camera().AddComponent<MainMenuCameraTouch>();
		MainMenuController menu = Add<MainMenuController>(Sounding("MainMenu"), "GameTitleTextObj");
		menu.InitalSceneOverEventName = "IntroOver";
		menu.PillarObjects = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			// The five pillars stand at x -4, -2, 0, 2 and 4, so PillarObjects[i] is level i + 1,
			// which the menu scripts read as Level_ - 1. The MeshRenderer goes on before
			// PillarColor, whose fade reads its material. Pillar 3 gets the theme (0.4, 0.8, 0.4).
			GameObject pillar = Solid("Pillar" + (i + 1), 2 * i - 4, -2, "PlayButton");
			pillar.AddComponent<LevelNumber>().levelnumber = i + 1;
			pillar.AddComponent<MeshRenderer>();
			pillar.AddComponent<PillarColor>().ThemeColor = new Color(0.2f * i, 0.8f, 0.4f);
			Add<PillarManager>(pillar, "GemObj", "TilesObj", "PillarUnlockEffect");
			menu.PillarObjects[i] = pillar;
		}
		// This is the top of pillar 1 as MenuPlayerController computes it, one unit above the
		// pillar.
		Make("MenuPlayer", -4, -1).AddComponent<MenuPlayerController>();
		Make("Island").AddComponent<ObjectShakeController>();
		Add<EnergyIAP>(Make("EnergyShop"), "EnergyFreePopup", "EnergyShopPopup");
		GameObject signIn = Hud();
		Make("GPGSLogin").AddComponent<GPGSLogin>().GooglePlayButtonUI = signIn;
	}

	static void Level(int index)
	{
		GameObject cam = Camera();
		MapMakerNew map = Make("Map").AddComponent<MapMakerNew>();
		map.MainCameraObj = cam;
		// The next scene is the next build index, so scene 12 leads to 13. The hint number is
		// index - 11, clamped to the 20 hint slots: scene 12 gives 1, and scene 30 or any later
		// scene gives 19.
		map.NextSceneIDToLoad = index + 1;
		map.HintNumber = Math.Clamp(index - 11, 0, 19);
		Make("GameManager").AddComponent<GameManager>();
		Make("Input").AddComponent<InputManager>();

		GameObject feedback = Sounding("Feedback");
		InputFeedbackMark mark = feedback.AddComponent<InputFeedbackMark>();
		mark.ParticleGameObject = Make("TapParticle", 0, 0, feedback);
		mark.ParticleGameObject.AddComponent<ParticleSystemRenderer>();
		mark.ParticleObj = mark.ParticleGameObject.AddComponent<ParticleSystem>();

		string[] floors = { "Floor1", "Floor2", "Floor3", "Stairs", "FOOTPath" };
		for (int i = 0; i < floors.Length; i++)
			Solid(floors[i], i - 4, -6, "Floor");
		// The box sits one unit above Floor1, which is its standing floor, with Floor3 as its
		// destination, so it starts not arrived. Find sees only active objects, and these floors
		// are active.
		GameObject box = Solid("BoxFriend", -4, -5, "BOX");
		BoxFriendMove friend = box.AddComponent<BoxFriendMove>();
		friend.StandingFloor = GameObject.Find("Floor1");
		friend.DestinationFloor = GameObject.Find("Floor3");
		box.AddComponent<InputGameobjectPlayerMove>().AssociatedFloorObj = friend.DestinationFloor;
		Make("BoxFollower", -4, -4).AddComponent<FollowBoxFriendCube>().FollowingObj = box;

		GameObject group = Make("MoveGroup", 3, -6);
		for (int i = 0; i < 2; i++)
		{
			// These are children of MoveGroup, so their world x is 3 and 4. Make takes a parent
			// and Solid does not, hence the separate Collider. Each range is two units long and
			// ends at the section's starting local x: -2 to 0 and -1 to 1.
			GameObject section = Make("MoveFloor" + (i + 1), i, 0, group, "Floor");
			section.AddComponent<Collider>();
			FloorMovement move = section.AddComponent<FloorMovement>();
			move.GroupID = 1;
			move.MinLimitPos = new Vector3(i - 2, 0, 0);
			move.MaxLimitPos = new Vector3(i, 0, 0);
		}
		Make("NPC", 3, -5).AddComponent<NPCCharacterMove>();

		GameObject platform = Solid("Platform", 3, 2, "Floor");
		platform.AddComponent<Rotating>();
		LevelRotation rotation = platform.AddComponent<LevelRotation>();
		// The platform turns about a point one unit below it, around the z axis. The player starts
		// one unit above the platform, where MoveCharacter.RecalcPlayerPos would put it.
		rotation.point = new Vector3(3, 1, 0);
		rotation.axis = Vector3.forward;
		rotation.playerRot = true;
		Solid("Player", 3, 3).AddComponent<MoveCharacter>().StandingFloor = platform;

		LifterAuto lifter = Solid("Lifter", -3, 2, "Untagged", true).AddComponent<LifterAuto>();
		lifter.UpLimitPos = new Vector3(-3, 2, 0);
		lifter.DownLimitPos = new Vector3(-3, -1, 0);
		// While inactive, the bridge is left out of Find, raycasts and trigger checks. The switch
		// one unit to its left holds the bridge, with isEnableFloorOnTrigger set.
		GameObject bridge = Solid("HiddenBridge", -2, 6, "Floor");
		bridge.SetActive(false);
		DisableFloorsTrigger floorSwitch = Solid("FloorSwitch", -3, 6, "Untagged", true).AddComponent<DisableFloorsTrigger>();
		floorSwitch.PlatformObj = bridge;
		floorSwitch.isEnableFloorOnTrigger = true;

		GameObject key = Sounding("KeyPillar", 4, -2);
		key.AddComponent<Animator>();
		GemCollectionManager gem = Add<GemCollectionManager>(key, "GemCollectionEffect");
		gem.GemObject.AddComponent<MeshRenderer>();
		gem.EventNameToListen = "KeyUnravel";
		gem.GemCollectedTriggerStr = "GemCollected";
		// The camera target keeps the key pillar's x and y and the camera's z of -10.
		gem.CamTargetPosition = new Vector3(4, -2, -10);
		gem.CamZoomValue = 4;
		gem.OtherSceneIDtoLoad = index + 1;

		GameObject dragon = Make("Dragon", 0, 8);
		Make("DragonHead", 0, 0, dragon).AddComponent<Animator>();
		Make("DragonTail", 1, 0, dragon).AddComponent<Animator>();
		dragon.AddComponent<FinalLevel_DragonController>().AnimatorEnableEventName = "DragonWake";

		Add<HintManager>(Make("Hints"), "HintButtonObj", "HintPopupObj", "WatchVideoButton");
		Hud();
		// The bar and video-icon children start active; EnergyManager's Start spends one energy
		// unless energy does not apply.
		Add<EnergyManager>(Make("EnergyBar"));
		Make("Paywall").AddComponent<PaywallController>();
	}
}

public static class Program
{
	public static void Main()
	{
		// Reads commands until input ends or a line is quit. A failing command, such as one naming
		// an object that does not exist, prints its error and the loop goes on.
		Scenes.Boot();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("Error: " + e.Message);
			}
		}
	}

	/// <summary>
	/// Searches all objects, including inactive ones, and throws when no object has the name.
	/// </summary>
	static GameObject Named(string name) => Host.All.First(o => o.name == name);

	/// <summary>
	/// Runs one frame per call. Frame clears the down and up flags at its end, so a press or
	/// release is seen for exactly that frame.
	/// </summary>
	static void Press(Vector3 point, bool held)
	{
		Host.Mouse(point.x, point.y, held);
		Host.Frame();
	}

	/// <summary>Runs one typed command, as README.md lists them.</summary>
	public static void Command(string line)
	{
		// Extra spaces are dropped, so an empty line has no first word and does nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w.FirstOrDefault())
		{
			case null:
				break;
			case "tap":
				// Two numbers are screen pixels; a single word is an object name, converted to
				// pixels through the main camera. With the menu camera, Pillar4 at (2, -2) maps to
				// 2 × 96 + 540 = 732 and -2 × 96 + 960 = 768.
				Vector3 point = w.Length > 2 ? new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0) : UnityEngine.Camera.main.WorldToScreenPoint(Named(w[1]).transform.position);
				// Two frames: the first sees the button go down, the second sees it go up.
				Press(point, true);
				Press(point, false);
				break;
			case "drag":
				Vector3 from = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0), to = new Vector3(float.Parse(w[3]), float.Parse(w[4]), 0);
				// Runs 31 held frames from from to to in thirtieths, the first of which is also
				// the press, then one release frame at to.
				for (int i = 0; i <= 30; i++)
					Press(Vector3.Lerp(from, to, i / 30f), true);
				Press(to, false);
				break;
			case "key":
				// The key counts as pressed for one frame only; KeyCode names match in lower case,
				// as in escape.
				Host.Key(w[1]);
				Host.Frame();
				break;
			case "click":
				// Picks the first active object, in creation order, that has a component with that
				// simple type name. w[2] names a public method, and w[3], when present, is its one
				// int argument. On a fresh save, click SaveManager GetNumberOfLevelUnlocked prints
				// 1.
				Component c = Host.All.Where(o => o.activeInHierarchy).Select(o => o.GetComponent(w[1])).First(x => x != null);
				object answer = c.GetType().GetMethod(w[2]).Invoke(c, w.Length > 3 ? new object[] { int.Parse(w[3]) } : null);
				if (answer != null) Console.WriteLine(w[2] + ": " + answer);
				Host.Frame();
				break;
			case "event":
				EventManager.TriggerEvent(w[1]);
				Host.Frame();
				break;
			case "move":
				Transform t = Named(w[1]).transform;
				Vector3 target = new Vector3(float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
				// MoveTowards lands exactly on the target once it is within one step, so the loop
				// ends. At 4 units a second, or 1/15 of a unit per frame, two units take 30
				// frames.
				while ((target - t.position).magnitude > 0)
				{
					t.position = Vector3.MoveTowards(t.position, target, 4 * Time.deltaTime);
					Host.Frame();
				}
				break;
			case "wait":
				Host.Run(float.Parse(w[1]));
				break;
			case "show":
				Show(Named(w[1]));
				break;
			default:
				Console.WriteLine("Unknown command: " + w[0]);
				break;
		}
	}

	static void Show(GameObject o)
	{
		string text = $"{o.name}: active {o.activeInHierarchy}, position {o.transform.position}, euler {o.transform.eulerAngles}";
		if (o.GetComponent<Collider>() != null) text += ", on screen " + UnityEngine.Camera.main.WorldToScreenPoint(o.transform.position);
		if (o.GetComponent<Animator>() != null) text += ", animator " + (o.GetComponent<Animator>().enabled ? "on" : "off");
		if (o.GetComponent<Text>() != null) text += $", text \"{o.GetComponent<Text>().text}\" {o.GetComponent<Text>().color}";
		if (o.GetComponent<Image>() != null) text += ", sprite " + o.GetComponent<Image>().sprite?.name;
		if (o.GetComponent<MeshRenderer>() != null) text += $", renderer {(o.GetComponent<MeshRenderer>().enabled ? "on" : "off")} {o.GetComponent<MeshRenderer>().material.color}";
		if (o.GetComponent<ParticleSystem>() != null) text += ", particles " + (o.GetComponent<ParticleSystem>().isPlaying ? "playing" : "stopped");
		Console.WriteLine(text);
	}
}
