/*
 * Loads the coin balance on start. Escape or UnloadLevel closes the shop by sending CloseShop to
 * the object named "SCRIPTS" and then destroying this object. Load reloads the current scene.
 */
using UnityEngine;

public class ShopController : MonoBehaviour {
	
	// product identifier for Product
	private const string coinspack1 = "com.renridex.citytrafficracer.coinspack1";
	private const string coinspack2 = "com.renridex.citytrafficracer.coinspack2";
	private const string coinspack3 = "com.renridex.citytrafficracer.coinspack3";
    public GameObject FailedPopup;
    
	int availableMoney = 0;
	int currentPurchased = 1;
	// Use this for initialization
	void Start () 
	{
		availableMoney = PlayerPrefs.GetInt ("coins");
	}
	
	void OnEnable() {
	}
	
	void OnDisable() {
	}
	
	public void Failed(string arg1,int arg2){
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			UnloadLevel();
		}
	}
	
	public void Load()
	{
        Application.LoadLevel(Application.loadedLevel);
	}
	
	public void UnloadLevel()
	{
		// The message is sent first, while this object still exists; Destroy takes effect at the
		// end of the frame.
		GameObject.Find ("SCRIPTS").SendMessage ("CloseShop");
		Destroy (this.gameObject);
	}

	
}
