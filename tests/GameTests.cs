/*
 * Drives the game end to end through Program.Run, with the same commands the console host reads,
 * and checks saved preferences, active objects and captured console text. Each test gets a fresh
 * instance whose constructor wipes the engine's static state, sends output and error to one
 * buffer, builds level 0 and runs three frames. The lookups search only objects active in the
 * hierarchy, so an inactive or destroyed object reads as null. Tests run one at a time because the
 * engine, the preferences and the console are all static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the game does, through the scenes and commands of the example host.
public class GameTests
{
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Reset also clears the preferences, so the menu built below writes its defaults as on a
		// first launch.
		Engine.Reset();
		Console.SetOut(output);
		Console.SetError(output);
		Scenes.Start();
		// Three frames, so Start and a few Updates have run before a test begins.
		Run("wait 0.1");
	}

	static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Program.Run(line);
	}
	static GameObject Find(string name) => GameObject.Find(name);
	static float Z(string name) => Find(name).transform.position.z;
	/// <summary>
	/// Counts every active object of that name, clones included, whereas Find returns only the
	/// first.
	/// </summary>
	static int Count(string name) => Engine.objects.Count(o => o.name == name && o.active);
	static string Sprite(string name) => Find(name).GetComponent<Image>().sprite.name;
	static void Race(string mode) => Run("pref playerSelect Car0", "pref TrackNumber 2", "pref mode " + mode, "load Race");

	[Fact]
	public void MenuStartWritesTheDefaultsOnceAndStartsTheAds()
	{
		Assert.Equal("accel", PlayerPrefs.GetString("controller"));
		Assert.Equal(10, PlayerPrefs.GetInt("missile"));
		Assert.Equal("Enter Name", PlayerPrefs.GetString("PlayerName"));
		Assert.Equal(1, PlayerPrefs.GetInt("lock0"));
		Assert.Equal(0, PlayerPrefs.GetInt("lock6"));
		Assert.Equal(1, Find("Volume").GetComponent<Slider>().value);
		Assert.Contains("AdMob: banner", output.ToString());
		// A later menu load keeps values already saved: the 5 coins and tilt control survive, and
		// the banner is shown.
		Run("pref coins 5", "pref controller tilt", "wait 10", "load Menu");
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
		Assert.Equal("tilt", PlayerPrefs.GetString("controller"));
		Assert.Contains("AdMob: show banner", output.ToString());
	}

	[Fact]
	public void MenuShowsNoAdsWhenAdsIsFalse()
	{
		// The constructor already loaded the menu with ads unset, so the engine and output are
		// wiped and the menu is loaded afresh with ads set to false.
		Engine.Reset();
		output.GetStringBuilder().Clear();
		Run("pref ads false", "load Menu", "wait 10", "load Menu");
		Assert.DoesNotContain("AdMob", output.ToString());
	}

	[Fact]
	public void MenuButtons()
	{
		// Setvolume gets the word Volume, which SendMessage's conversion turns into the Slider on
		// the object of that name, set to 0.25 just before.
		Run("click Menu SetController tilt", "slide Volume 0.25", "click Menu Setvolume Volume", "click Menu MoreGames", "click Menu RateUs");
		Assert.Equal("tilt", PlayerPrefs.GetString("controller"));
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("Vol"));
		Assert.Equal(0.25f, AudioListener.volume);
		Assert.Contains("AdMob: show interstitial", output.ToString());
		Assert.Contains("open https://play.google.com/", output.ToString());
		Run("pref mission2 1", "click Menu ClearData");
		Assert.False(PlayerPrefs.HasKey("mission2"));
		Assert.Equal("accel", PlayerPrefs.GetString("controller"));
		Assert.Equal(1, Find("Volume").GetComponent<Slider>().value);
		Run("click Menu StartGame");
		Assert.Equal(0, PlayerPrefs.GetInt("mode"));
		Assert.NotNull(Find("SCRIPTS"));
		Run("load Menu", "click Menu Missions");
		Assert.NotNull(Find("Missions"));
		Run("load Menu", "click Menu ExitGame");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void EscapeShowsAndHidesTheExitPopup()
	{
		Run("key Escape");
		Assert.NotNull(Find("ExitPopup"));
		Run("key Escape");
		Assert.Null(Find("ExitPopup"));
	}

	[Fact]
	public void SoundButtonMutesUnmutesAndRestoresTheSavedMute()
	{
		Run("click Sound SetMuteStatus");
		Assert.Equal("muted", Sprite("Sound"));
		Assert.Equal(0, AudioListener.volume);
		Assert.Equal("true", PlayerPrefs.GetString("mute"));
		Run("click Sound SetMuteStatus");
		Assert.Equal("unmuted", Sprite("Sound"));
		Assert.Equal(1, AudioListener.volume);
		// The mute is saved, so a freshly loaded menu comes up on the muted sprite.
		Run("click Sound SetMuteStatus", "load Menu");
		Assert.Equal("muted", Sprite("Sound"));
	}

	[Fact]
	public void SoundManagerPlaysTheNamedClipUnlessMuteWasSaved()
	{
		Run("click Audio PlaySound Popup");
		Assert.Contains("play popup", output.ToString());
		Run("pref mute true", "load Menu", "click Audio PlaySound Button");
		Assert.DoesNotContain("play button", output.ToString());
	}

	[Fact]
	public void MissionsShowEachSetWithinBounds()
	{
		// Only mission 2 of the first set is done, which gives ticks off, on, off, a status of 1
		// of 3 and the bar at -170; every mission of the second set is done.
		Run("pref mission2 1", "pref mission4 1", "pref mission5 1", "pref mission6 1", "click Menu Missions");
		Assert.Equal(new[] { "tick off", "tick on", "tick off" }, new[] { Sprite("Tick1"), Sprite("Tick2"), Sprite("Tick3") });
		Assert.Equal("1 of 3", Sprite("Status"));
		Assert.Equal(-170, Find("Bar").transform.localPosition.x);
		// The second Next stays on the last of the two sets, and the two Previous clicks below
		// likewise stop at the first.
		Run("click Missions Next", "click Missions Next");
		Assert.Equal("Silver", Find("Trophy").GetComponent<Text>().text);
		Assert.Equal("Mission 4", Find("Mission1").GetComponent<Text>().text);
		Assert.Equal("3 of 3", Sprite("Status"));
		Assert.Equal(0, Find("Bar").transform.localPosition.x);
		Run("click Missions Previous", "click Missions Previous");
		Assert.Equal("level1", Sprite("Level"));
		Run("click Missions BackToMenu");
		Assert.NotNull(Find("Menu"));
	}

	[Fact]
	public void ModesPickTheLayoutAndTimeStartsTheClock()
	{
		Race("twoway");
		Assert.NotNull(Find("TwoWay"));
		Assert.Null(Find("OneWay"));
		Race("anything");
		Assert.NotNull(Find("OneWay"));
		Assert.Null(Find("TwoWay"));
		Race("time");
		// 61 s is 1830 frames: the clock reaches 60 s, rolls over to 1 minute, then counts one
		// more second, giving 1:01.
		Run("wait 61");
		Assert.Equal(1, PlayerPrefs.GetInt("timerM"));
		Assert.Equal(1, PlayerPrefs.GetInt("timerS"));
	}

	[Fact]
	public void TracksPlaceTheNextSegmentHideThePassedOneAndWrap()
	{
		Race("oneway");
		Assert.Equal("sky2", RenderSettings.skybox.name);
		Assert.NotNull(Find("Decoration2"));
		// Segment positions are multiples of 241.2: one lies at 241.2, then one at 482.4 and one
		// at 723.6.
		Run("move Car0 225");
		Assert.Equal(241.2f, Z("Track2-2"), 2);
		Run("move Car0 280");
		Assert.Null(Find("Track2-1"));
		Run("move Car0 466", "move Car0 521");
		Assert.Equal(482.4f, Z("Track2-3"), 2);
		Assert.Null(Find("Track2-2"));
		Run("move Car0 708", "wait 0.1");
		Assert.Equal(723.6f, Z("Track2-1"), 2);
		Assert.NotNull(Find("Track2-3"));
		Run("move Car0 763");
		Assert.Null(Find("Track2-3"));
		// 953.6 is the segment at 723.6 plus the trigger's local 230.
		Assert.Equal(953.6f, Z("activeTrigger"), 2);
	}

	[Fact]
	public void SpawnersPlaceCarsAndCoinsAheadOfTheTarget()
	{
		Race("oneway");
		Run("move Car0 100", "wait 5.5");
		var car = Find("TrafficCar(Clone)");
		Assert.Contains(car.transform.position.x, new[] { 2f, 6f });
		// The traffic spawner's distance of 60 ahead of the car at 100 gives z near 160.
		Assert.InRange(car.transform.position.z, 160, 163);
		Assert.Same(Find("Traffic").transform, car.transform.parent);
		Run("wait 3");
		Assert.Equal(10, Count("Coin(Clone)"));
		// Ten active coin clones; the first found is at z 140, the car's 100 plus the coin
		// spawner's distance of 40.
		Assert.Equal(140, Z("Coin(Clone)"), 2);
		Run("click Traffic SetSpawnerTarget Tracks", "wait 2");
		Assert.Contains(Engine.objects, o => o.name == "TrafficCar(Clone)" && o.transform.position.z < 100);
	}

	[Fact]
	public void TwoWayCarsComeTowardsThePlayer()
	{
		Race("twoway");
		Run("wait 5.5");
		float z = Z("TrafficCar(Clone)");
		Run("wait 1");
		// Oncoming cars are turned 180°, so Translate's forward moves them towards lower z, by 5
		// units in one second.
		Assert.Equal(180, Find("TrafficCar(Clone)").transform.eulerAngles.y);
		Assert.Equal(z - 5, Z("TrafficCar(Clone)"), 1);
	}

	[Fact]
	public void TrafficCarFliesOffWhenTheCarHitsIt()
	{
		Race("oneway");
		// The crashing object is tagged Player, the tag the race car carries.
		Run("wait 5.5", "crash TrafficCar(Clone) Player", "wait 1");
		var car = Find("TrafficCar(Clone)");
		Assert.True(car.transform.position.y > 10);
		Run("wait 2");
		Assert.DoesNotContain(car, Engine.objects);
	}

	[Fact]
	public void MissilesAndFireDestroyTrafficAndCountForMissions()
	{
		Race("oneway");
		Run("pref cLevel 4", "pref currentLevel 11", "wait 5.5");
		Find("TrafficCar(Clone)").tag = "amb";
		Run("hit TrafficCar(Clone) missile");
		Assert.Null(Find("TrafficCar(Clone)"));
		Assert.Equal(1, Count("Smoke(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("destroySingleRace"));
		Assert.Equal(1, PlayerPrefs.GetInt("destroyWithMissile"));
		Assert.Equal(1, PlayerPrefs.GetInt("destroyAmb"));
		Run("wait 2", "hit TrafficCar(Clone) fire", "hit TrafficCar(Clone) fire", "hit TrafficCar(Clone) fire");
		Assert.NotNull(Find("TrafficCar(Clone)"));
		Run("hit TrafficCar(Clone) fire");
		Assert.Null(Find("TrafficCar(Clone)"));
		Assert.Equal(2, Count("Smoke(Clone)"));
	}

	[Fact]
	public void MissilesFireOnceASecondFlyAndAreRemoved()
	{
		Race("oneway");
		// Both clicks fall within the same second: the second is refused with the wrong sound, so
		// one missile flies and 9 remain.
		Run("move Car0 50", "click Missiles ShootMissile", "click Missiles ShootMissile");
		Assert.Equal(1, Count("Missile(Clone)"));
		Assert.Equal(9, PlayerPrefs.GetInt("missile"));
		Assert.Contains("play wrong", output.ToString());
		Assert.True(Z("Missile(Clone)") > 50);
		Run("wait 1", "click Missiles ShootMissile");
		Assert.Equal(2, Count("Missile(Clone)"));
		Assert.Equal(8, PlayerPrefs.GetInt("missile"));
		// After 2 s more, both missiles are gone.
		Run("wait 2");
		Assert.Equal(0, Count("Missile(Clone)"));
	}

	[Fact]
	public void ShopReloadsAndClosesShowingTheSavedCoins()
	{
		// Closing the shop with Escape must leave the coin text at the saved 250, and every
		// message it sends must find a receiver.
		Run("pref coins 250", "load CarSelection", "click Shop Load");
		Assert.NotNull(Find("Shop"));
		Run("key Escape");
		Assert.Null(Find("Shop"));
		Assert.Equal("250", Find("Coins").GetComponent<Text>().text);
		Assert.DoesNotContain("no receiver", output.ToString());
	}

	[Fact]
	public void HelicopterOscillatesWithinHeight()
	{
		Race("oneway");
		// 200 single frames of 1/30 s, about 6.7 s, in which the helicopter's z swings between +5
		// and -5.
		var z = Enumerable.Range(0, 200).Select(i => { Run("wait 0.033"); return Z("Helicopter"); }).ToList();
		Assert.Equal(5, z.Max(), 1);
		Assert.Equal(-5, z.Min(), 1);
	}

	[Fact]
	public void OneMusicObjectSurvivesLoads()
	{
		// The Music object from the constructor's menu must still be the same one after two loads,
		// with no second copy.
		var music = Find("Music");
		Run("load Menu", "load Missions");
		Assert.Equal(1, Count("Music"));
		Assert.Same(music, Find("Music"));
	}
}
