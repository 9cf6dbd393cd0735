/*
 * Shows missions three at a time. LoadMissions reads each mission's completion flag from
 * PlayerPrefs into MissionSets. DisplayMissions then renders the set chosen by SetNumber, and Next
 * and Previous move that index within bounds and redraw. CheckPercetage turns the set's completed
 * count into a status sprite and a progress bar position.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionsScene : MonoBehaviour {

	[System.Serializable]
	public class MissionsManager
	{
		public bool[] MissionsStatus;
		public string[]Missions = new string[3];
	} 
	[Header("Missions Data")]
	public MissionsManager[] MissionSets;
	public string[] trophiesName;
	public Sprite[] LevelSprites;
	public Sprite[] Icons;
	public Sprite[] CompleteStatus; 

	[Header("UI Data")]
	public Text[] MissionTexts;
	public Text TrophyName;
	public Image LevelsImage;
	public Image CompleteStatusImage;
	public Image[] TickIcons;
	public Transform BarObject;

	[Header("Controllers")]
	int SetNumber = 0;

	public bool MissionsLoaded = false;

	void Start()
	{
		LoadMissions ();
	}
	public void LoadMissions()
	{
		// Set i covers stored missions 3i+1 to 3i+3, because Status adds one to its index; for
		// example, set 2 reads mission7, mission8 and mission9. Each MissionsStatus array needs at
		// least three entries.
		for (int i = 0; i < MissionSets.Length; i++)
		{
			MissionSets[i].MissionsStatus[0] = Status(i*3);
			MissionSets[i].MissionsStatus[1] = Status(i*3+1);
			MissionSets[i].MissionsStatus[2] = Status(i*3+2);
		}
		DisplayMissions ();
	}
		
	public void DisplayMissions()
	{
		for (int i = 0; i < MissionTexts.Length; i++)
		{
			MissionTexts[i].text = MissionSets[SetNumber].Missions[i];
			if(MissionSets[SetNumber].MissionsStatus[i])
				TickIcons[i].sprite = Icons[1];
			if(!MissionSets[SetNumber].MissionsStatus[i])
				TickIcons[i].sprite = Icons[0];
		}
		LevelsImage.sprite = LevelSprites[SetNumber];
		TrophyName.text = trophiesName[SetNumber];
		CheckPercetage ();
	}

	public void CheckPercetage()
	{
		int Count = 0;
		foreach (bool item in MissionSets[SetNumber].MissionsStatus) {
			if(item)
				Count++;
		}
		// With three missions, Count runs from 0 to 3, so CompleteStatus needs an entry for each
		// count.
		CompleteStatusImage.sprite = CompleteStatus[Count];

		if(Count == 0)
			BarObject.localPosition = new Vector3(-250,0,0);
		else if(Count == 1)
			BarObject.localPosition = new Vector3(-170,0,0);
		else if(Count == 2)
			BarObject.localPosition = new Vector3(-80,0,0);
		else if(Count == 3)
			BarObject.localPosition = new Vector3(0,0,0);

	}

	public bool Status(int n)
	{
		// Stored mission keys start at 1, while the indexes passed in start at 0.
		n=n+1;
		bool C_Status = false;
		if (PlayerPrefs.GetInt("mission"+n.ToString()) == 1)
		{
			C_Status = true;
		}
		else
			C_Status = false;
		return C_Status;
	}
	public void Next()
	{
		if (SetNumber < MissionSets.Length-1)
		{
			SetNumber ++;
			DisplayMissions();		
		}
	}
	public void Previous()
	{
		if (SetNumber > 0)
		{
			SetNumber --;
			DisplayMissions();		
		}
	}
	public void BackToMenu()
	{
		Application.LoadLevel(0);
	}
}
