using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	// Time mode: the race clock counts up in timerM:timerS.
	public void TimeMode()
	{
		PlayerPrefs.SetInt("timerM",0);
		PlayerPrefs.SetInt("timerS",0);
		StartCoroutine ("RaceClock");
	}

	IEnumerator RaceClock()
	{
		yield return new WaitForSeconds (1);
		PlayerPrefs.SetInt("timerS",PlayerPrefs.GetInt("timerS")+1);
		// Sixty seconds make one more minute.
		if (PlayerPrefs.GetInt("timerS") == 60)
		{
			PlayerPrefs.SetInt("timerS",0);
			PlayerPrefs.SetInt("timerM",PlayerPrefs.GetInt("timerM")+1);
		}
		StartCoroutine ("RaceClock");
	}
}
