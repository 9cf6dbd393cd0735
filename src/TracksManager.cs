/*
 * Chooses the track set stored under "TrackNumber". It sets the matching skybox, copies that set's
 * section array into the generator's Tracks, and activates the set's scenery objects. It then
 * sends StartTracks to this object.
 */
using UnityEngine;

public class TracksManager : MonoBehaviour {

	public TracksGenerator tracks;
	public int CurrentTrack = 1;
	public GameObject[] Track1;
	public GameObject[] Track1Objects;
	public GameObject[] Track2;
	public GameObject[] Track2Objects;
	public GameObject[] Track3;
	public GameObject[] Track3Objects;
	public GameObject[] Track4;
	public GameObject[] Track4Objects; 
	public GameObject[] Track5;
	public GameObject[] Track5Objects; 

	public Material[] Skyboxes;

	// Use this for initialization
	void Start ()
	{
		CurrentTrack = PlayerPrefs.GetInt("TrackNumber");
		// Skyboxes is indexed directly by the stored number, so it needs an entry at every number
		// used. A missing key reads as 0.
		RenderSettings.skybox = Skyboxes [CurrentTrack];
		if (CurrentTrack == 1) 
		{
			// The sections are copied into a new array, so the generator's Tracks is not the same
			// array as Track1.
			tracks.Tracks = new GameObject[Track1.Length];
			Track1.CopyTo(tracks.Tracks,0);

			foreach(GameObject go in Track1Objects)
				go.SetActive(true);
		}
		else if (CurrentTrack == 2) 
		{
			tracks.Tracks = new GameObject[Track2.Length];
			Track2.CopyTo(tracks.Tracks,0);
				
			foreach(GameObject go in Track2Objects)
				go.SetActive(true);
		}
		else if (CurrentTrack == 3) 
		{
			tracks.Tracks = new GameObject[Track3.Length];
			Track3.CopyTo(tracks.Tracks,0);
			
			foreach(GameObject go in Track3Objects)
				go.SetActive(true);
		}
		else if (CurrentTrack == 4) 
		{
			tracks.Tracks = new GameObject[Track4.Length];
			Track4.CopyTo(tracks.Tracks,0);
			
			foreach(GameObject go in Track4Objects)
				go.SetActive(true);
		}
		else if (CurrentTrack == 5) 
		{
			tracks.Tracks = new GameObject[Track5.Length];
			Track5.CopyTo(tracks.Tracks,0);
			
			foreach(GameObject go in Track5Objects)
				go.SetActive(true);
		}
		// This must come after Tracks is filled, because StartTracks activates Tracks[1]. Numbers
		// outside 1 to 5 leave Tracks unchanged.
		gameObject.SendMessage ("StartTracks");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
