/*
 * Activates the road layout that matches the string stored under "mode". "twoway" activates
 * TwoWay. "time" activates the one-way layout and switches the object named GameManager into timed
 * play. Any other value, including empty, falls back to one-way.
 */
using UnityEngine;

public class ModesManager : MonoBehaviour {
    public GameObject OneWay;
    public GameObject TwoWay;
    public string CurrentMode = string.Empty;
	// Use this for initialization
	void Start () 
    {
        CurrentMode = PlayerPrefs.GetString("mode");
        if (CurrentMode == "oneway")
            OneWay.SetActive(true);
        else if (CurrentMode == "twoway")
            TwoWay.SetActive(true);

        else if(CurrentMode == "time")
        {
            OneWay.SetActive(true);
            GameObject.Find("GameManager").GetComponent<GameManager>().TimeMode();

        }
        else
            OneWay.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
	    
	}
}
