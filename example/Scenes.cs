// What the four scene files would hold, as the editor would have set them. Art is placeholder: sprites,
// clips and materials are empty named objects.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	// Registers the levels in build order and loads level 0.
	public static void Start()
	{
		Engine.levels = new[] { "Menu", "CarSelection", "Missions", "Race" };
		// The loader must be set before the first load, since LoadLevel hands the level's name to
		// it.
		Engine.loader = Build;
		Application.LoadLevel(0);
	}

	static void Build(string level)
	{
		// Any name other than Menu, Missions or CarSelection builds the race scene.
		if (level == "Menu")
			Menu();
		else if (level == "Missions")
			Missions();
		else if (level == "CarSelection")
			CarSelection();
		else
			Race();
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true, float z = 0)
	{
		var o = new GameObject(name);
		// The parent is set first, so the z below is an offset from it; SetActive comes last,
		// while the object has no components, so nothing wakes here.
		o.transform.parent = parent?.transform;
		o.transform.localPosition = new Vector3(0, 0, z);
		o.SetActive(active);
		return o;
	}
	/// <summary>
	/// When the parent is active or absent, a script's Awake runs inside AddComponent, before the
	/// caller sets its fields; its Start waits for the next frame, after all of them are set.
	/// </summary>
	static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();
	static T[] Named<T>(params string[] names) where T : Object, new() => names.Select(n => new T { name = n }).ToArray();

	static void Menu()
	{
		var menu = Add<MainMenu>("Menu");
		menu.Volume = Add<Slider>("Volume");
		menu.ExitPopupObject = Make("ExitPopup", active: false);
		menu.AudioPlayer = Add<SoundManager>("Audio");
		var clips = Named<AudioClip>("swipe", "button", "wrong", "popup");
		menu.AudioPlayer.Swipe = clips[0];
		menu.AudioPlayer.Button = clips[1];
		menu.AudioPlayer.Wrong = clips[2];
		menu.AudioPlayer.Popup = clips[3];
		var sound = Add<SoundButton>("Sound");
		sound.SoundSprites = Named<Sprite>("muted", "unmuted");
		// The button starts on the unmuted sprite, index 1.
		sound.gameObject.AddComponent<Image>().sprite = sound.SoundSprites[1];
		Add<MySingleton>("Music");
	}

	static void Missions()
	{
		var missions = Add<MissionsScene>("Missions");
		missions.MissionSets = new[] {
			new MissionsScene.MissionsManager { MissionsStatus = new bool[3], Missions = new[] { "Mission 1", "Mission 2", "Mission 3" } },
			new MissionsScene.MissionsManager { MissionsStatus = new bool[3], Missions = new[] { "Mission 4", "Mission 5", "Mission 6" } }
		};
		missions.trophiesName = new[] { "Bronze", "Silver" };
		missions.LevelSprites = Named<Sprite>("level1", "level2");
		missions.Icons = Named<Sprite>("tick off", "tick on");
		missions.CompleteStatus = Named<Sprite>("0 of 3", "1 of 3", "2 of 3", "3 of 3");
		missions.MissionTexts = new[] { Add<Text>("Mission1"), Add<Text>("Mission2"), Add<Text>("Mission3") };
		missions.TrophyName = Add<Text>("Trophy");
		missions.LevelsImage = Add<Image>("Level");
		missions.CompleteStatusImage = Add<Image>("Status");
		missions.TickIcons = new[] { Add<Image>("Tick1"), Add<Image>("Tick2"), Add<Image>("Tick3") };
		missions.BarObject = Make("Bar").transform;
	}

	static void CarSelection()
	{
		Add<CarSelection>("SCRIPTS").Coins = Add<Text>("Coins");
		var shop = Add<ShopController>("Shop");
		shop.FailedPopup = Make("FailedPopup", shop.gameObject, false);
	}

	static void Race()
	{
		var car = Make("Car0");
		car.tag = "Player";
		Add<GameManager>("GameManager");

		// Prefabs sit under an inactive root, so they are never active in the hierarchy: their
		// scripts do not wake and GameObject.Find skips them. Instantiate's clones copy activeSelf
		// and are roots, so they start active.
		var prefabs = Make("Prefabs", active: false);
		var smoke = Make("Smoke", prefabs);
		var traffic = Add<TrafficCar>("TrafficCar", prefabs);
		traffic.smoke = smoke;
		// Instantiate copies this body, so each traffic clone gets its own Rigidbody.
		traffic.gameObject.AddComponent<Rigidbody>();
		var coin = Make("Coin", prefabs);
		var missile = Make("Missile", prefabs);
		missile.tag = "missile";
		missile.AddComponent<Rigidbody>();
		missile.AddComponent<Collider>();

		var modes = Add<ModesManager>("Modes");
		// Both layouts start inactive; the spawners built under them stay asleep until their
		// container is activated.
		modes.OneWay = Make("OneWay", active: false);
		modes.TwoWay = Make("TwoWay", active: false);
		// Same-direction traffic uses the lanes at x 2 and 6; oncoming traffic below uses -6 and
		// -2.
		Spawn("Traffic", modes.OneWay, traffic.gameObject, 2, 60).TracksPositions = new float[] { 2, 6 };
		var coins = Spawn("Coins", modes.OneWay, coin, 5, 40);
		coins.isCoins = true;
		coins.xMinusPosition = -6;
		coins.xPlusPosition = 6;
		var oncoming = Spawn("Oncoming", modes.TwoWay, traffic.gameObject, 2, 80);
		oncoming.TracksPositions = new float[] { -6, -2 };
		oncoming.isTwoWay = true;

		var generator = Add<TracksGenerator>("Tracks");
		var manager = generator.gameObject.AddComponent<TracksManager>();
		manager.tracks = generator;
		generator.Car = car.transform;
		// Track 1's array is shared with the generator as its Tracks.
		manager.Track1 = generator.Tracks = Track(generator.gameObject, 1);
		manager.Track2 = Track(generator.gameObject, 2);
		manager.Track3 = Track(generator.gameObject, 3);
		manager.Track4 = Track(generator.gameObject, 4);
		manager.Track5 = Track(generator.gameObject, 5);
		manager.Track1Objects = new[] { Make("Decoration1", active: false) };
		manager.Track2Objects = new[] { Make("Decoration2", active: false) };
		manager.Track3Objects = new[] { Make("Decoration3", active: false) };
		manager.Track4Objects = new[] { Make("Decoration4", active: false) };
		manager.Track5Objects = new[] { Make("Decoration5", active: false) };
		// Six skyboxes, sky0 to sky5; the race test with track 2 expects sky2.
		manager.Skyboxes = Named<Material>("sky0", "sky1", "sky2", "sky3", "sky4", "sky5");

		var shooting = Add<MissileShooting>("Missiles");
		shooting.MissilePrefab = missile;
		shooting.speed = 2500;
		shooting.destroyTime = 2;
		// The target is set by a direct call after the script has already woken, since its object
		// was active when it was added.
		shooting.SetMissilesTarget(car);
		shooting.Sounds = Add<SoundManager>("Audio");
		shooting.Sounds.Wrong = Named<AudioClip>("wrong")[0];
		Add<FlyDemo>("Helicopter").Height = 5;
	}

	static Spawner Spawn(string name, GameObject mode, GameObject prefab, float waitTime, float distance)
	{
		var spawner = Add<Spawner>(name, mode);
		spawner.objects = new[] { prefab };
		spawner.waitTime = waitTime;
		spawner.onStartWaitTime = 3;
		spawner.Distance = distance;
		spawner.zPositionObjectName = "auto";
		// parentTransform is the spawner itself; the spawner test finds traffic clones parented to
		// it.
		spawner.parentTransform = spawner.transform;
		return spawner;
	}

	// Four segments, each with its activeTrigger near the far end of its 241.2 units.
	static GameObject[] Track(GameObject tracks, int number)
	{
		// Segments start inactive under the generator's object; each trigger's local z of 230
		// moves with its segment, because world position is the parent's plus the local offset.
		return Enumerable.Range(0, 4).Select(i => {
			var segment = Make("Track" + number + "-" + i, tracks, false);
			Make("activeTrigger", segment, z: 230);
			return segment;
		}).ToArray();
	}
}
