/*
 * Plays one-shot UI sound effects at this object's position unless Mute is set. Mute is read from
 * the "mute" PlayerPrefs string only once, in Awake. Later changes to that key are therefore not
 * seen unless Mute is assigned directly.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public enum Sounds
	{
		Swipe,
		Button,
		Wrong,
		Popup
	}

	public bool Mute;
	public AudioClip Swipe;
	public AudioClip Button;
	public AudioClip Wrong;
	public AudioClip Popup;
	AudioSource BackgroundMusic;


	public void PlaySound(Sounds Clip)
	{
		if (!Mute)
		{
			switch (Clip)
			{
				case Sounds.Button:
					AudioSource.PlayClipAtPoint (Button,transform.position);
					break;
				case Sounds.Popup:
					AudioSource.PlayClipAtPoint (Popup,transform.position);
					break;
				case Sounds.Swipe:
					AudioSource.PlayClipAtPoint (Swipe,transform.position);
					break;
				case Sounds.Wrong:
					AudioSource.PlayClipAtPoint (Wrong,transform.position);
					break;
			}
		}
	}

	void Awake()
	{
		if(PlayerPrefs.HasKey("mute"))
			Mute = bool.Parse (PlayerPrefs.GetString ("mute"));
		else
			Mute = false;
	}


}
