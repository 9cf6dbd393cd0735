/*
 * Runs the main menu scene. On start it keeps the screen awake, resets the time scale, and writes
 * default PlayerPrefs values when they are missing. It then either sets up or shows ads, and loads
 * the saved volume into the slider. The public methods are UI handlers that write settings to
 * PlayerPrefs, load other scenes, or toggle the exit popup. Update toggles that popup when Escape
 * is released.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class MainMenu : MonoBehaviour
{
	public Slider Volume;
	public GameObject ExitPopupObject;
	public SoundManager AudioPlayer;
	private const string noads = "com.real.ameriantrafficracer.noads";

	public string PublicKey = string.Empty;

	private bool dataCleared=false;
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Time.timeScale = 1;

		// The "ads" key doubles as a first-run marker. Any stored value other than "false" keeps
		// ads enabled in the checks below.
		if (!(PlayerPrefs.HasKey("ads")))
		{
			PlayerPrefs.SetString("ads","true");
			PlayerPrefs.SetString("controller","accel");
		}

		if (!(PlayerPrefs.HasKey("score")))
		{
			PlayerPrefs.SetInt("score",0);
			PlayerPrefs.SetInt("coins",0);
			PlayerPrefs.SetInt("highScore",0);
			PlayerPrefs.SetInt("bonus",0);
			PlayerPrefs.SetInt("timerM",0);
			PlayerPrefs.SetInt("timerS",0);
			PlayerPrefs.SetInt("missile",10);
			PlayerPrefs.SetString("mute","false");
			PlayerPrefs.SetFloat("Vol",1);
			PlayerPrefs.SetInt("PlayerCar",0);
			PlayerPrefs.SetString("PlayerName","Enter Name");
			// Seeds lock entries 0 to 6 with 0, then sets only entry 0 to 1.
			CreateLocks();
		}

		// Less than ten seconds of app runtime is treated as a fresh launch, so the ad services
		// are initialised. Later visits to the menu show an ad and the banner instead.
		if (Time.realtimeSinceStartup < 10)
		{
			if(PlayerPrefs.GetString("ads") != "false")
			{
				NewAdmob.Admob.BannerStart("YOUR_ADMOB_BANNER_UNIT_ID");
				NewAdmob.Admob.InterstitialStart("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
				Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
			}
		}
		else
		{
			if(PlayerPrefs.GetString("ads") != "false")
			{
				if (Advertisement.IsReady())
					Advertisement.Show();
				NewAdmob.Admob.ShowBanner();
			}
		}
		// On first run this reads the 1 seeded above.
		Volume.value=PlayerPrefs.GetFloat("Vol");
	}

	void CreateMissions()
	{
		PlayerPrefs.SetInt("cLevel",0);
		for (int i = 1; i < 40; i++)
		{
			PlayerPrefs.SetInt("mission"+i.ToString(),0);
		}
	}
	void CreateLocks(){
		for (int i = 0; i < 7; i++)
		{
			PlayerPrefs.SetInt("lock"+i.ToString(),0);
		}
		PlayerPrefs.SetInt("lock0",1);
	}
	public void ExitGame()
	{
		print ("Exit Game");
		if (PlayerPrefs.GetString ("ads") != "false" ) {
			Application.Quit ();
		} else {
			Application.Quit ();
		}
	}
	
	public void StartGame()
	{
		PlayerPrefs.SetInt("mode",0);
		Application.LoadLevel ("CarSelection");
	}

	public void MoreGames(){
		NewAdmob.Admob.ShowInterstitial ();
	}
	
	public void RateUs()
	{
		print ("Rate us");
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.real.crazytankracing");
	}
	
	public void Missions()
	{
		Application.LoadLevel ("Missions");
	}

	public void ClearData()
	{
		PlayerPrefs.DeleteAll ();
		dataCleared = true;
		// Rerunning Start after DeleteAll reseeds every default. Once runtime is past ten seconds,
		// the ad step takes the show branch rather than initialising.
		Start ();
	}
	public void Setvolume(Slider sl){
		// Persisting here is what lets Start restore the slider on the next visit.
		PlayerPrefs.SetFloat("Vol",sl.value);
		AudioListener.volume=sl.value;
	}
	public void ExitPopup(bool status)
	{
		ExitPopupObject.SetActive(status);
	}
	public void SetController(string type)
	{
		PlayerPrefs.SetString("controller",type);
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if(ExitPopupObject.activeSelf){
				ExitPopup(false);
			}else{
				ExitPopup(true);
			}
		}
	}
}
