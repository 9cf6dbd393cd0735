/*
 * Mute toggle button that stores its state as the string "true" or "false" under "mute". It sets
 * the global listener volume to 0 or 1, and shows sprite 0 when muted and sprite 1 when sound is
 * on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundButton : MonoBehaviour {

	public Sprite[] SoundSprites; 
	public bool isMute;
	// Use this for initialization
	void Start () 
	{
		if (!(PlayerPrefs.HasKey ("mute")))
			PlayerPrefs.SetString ("mute", "false");
	
		// bool.Parse accepts only true or false text, ignoring case; any other stored text throws.
		isMute = bool.Parse (PlayerPrefs.GetString ("mute"));
		if(isMute)
		{
			AudioListener.volume = 0;
			GetComponent<Image> ().sprite = SoundSprites [0];
		}
	}
	
	public void SetMuteStatus()
	{
		if (isMute) 
		{
			isMute = false;
			GetComponent<Image> ().sprite = SoundSprites [1];
			AudioListener.volume = 1;
			PlayerPrefs.SetString ("mute", "false");
		} 
		else 
		{
			isMute = true;
			GetComponent<Image> ().sprite = SoundSprites [0];
			AudioListener.volume = 0;
			PlayerPrefs.SetString ("mute", "true");
		}
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}
