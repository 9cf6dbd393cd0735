/*
 * Recycles road sections ahead of the car. StartTracks resets state and activates Tracks[1]. Each
 * frame, Update measures the car's distance to the object named "activeTrigger". When the car
 * comes within distance, the next section is moved one length further along z; once the car is
 * more than 45 units past, the section left behind is deactivated.
 */
using UnityEngine;

public class TracksGenerator : MonoBehaviour {

	// Use this for initialization
	public GameObject[] Tracks;
	public Transform Car;
	public float distance = 5;
	public bool GameOverTracks;
	float length=0;
	float zPosition;
	Vector3 nextPosition;
	int currentLevel;
	int nextLevel;
	bool deActiveTr;
	public float distanceAhead;
	public float distanceAhead2;
	public bool startChange;
	bool init;
	void Start ()
	{
		if(GameOverTracks)
		StartTracks ();
	}

	public void SetTracksTarget(GameObject go)
	{
		Car = go.transform;
	}
	public void StartTracks()
	{
		deActiveTr = false;
		currentLevel = 1;
		nextLevel = 1;
		length=241.2f;
		distance = 10;
		Tracks[1].SetActive(true);
		init = true;
	}
	void Update () {
		if (init) {
			distanceAhead = Vector3.Distance (Car.position, GameObject.Find ("activeTrigger").transform.position);
			// startChange latches so each approach triggers only one change. Indexes cycle from 1
			// to Length-1 and never use 0; with four tracks, 1 goes to 2, 2 goes to 3, then 3
			// wraps back to 1.
			if (distanceAhead < distance && startChange == false) {
				startChange = true;
				if (nextLevel < Tracks.Length - 1) {
					nextLevel = nextLevel + 1;
					currentLevel = nextLevel - 1;
					changeLevel (nextLevel);
				} else {
					nextLevel = 1;
					currentLevel = Tracks.Length - 1;
					changeLevel (nextLevel);
				}
			}
			if (distanceAhead > 45 && startChange == true) {
				startChange = false;
				deActiveTr = true;
				if (deActiveTr) {
					deActive (currentLevel);
				}
			}
		}
	}
	void changeLevel(int num)
	{
		// zPosition accumulates, so successive placements land at 241.2, 482.4 and so on.
		zPosition = zPosition +(length);
		nextPosition = new Vector3 (0,0,zPosition);
		Tracks [num].transform.position = nextPosition;
		Tracks [num].SetActive (true);
	}
	void deActive(int num)
	{
		if (deActiveTr) {
			Tracks [num].SetActive (false);
		}
		deActiveTr = false;
	}
}
