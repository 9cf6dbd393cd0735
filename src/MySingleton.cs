using UnityEngine;


public class MySingleton : MonoBehaviour {
	//singleton pattern: a single instance of a class
	private static MySingleton instance = null;
	
	public static MySingleton Instance{
		get{ return instance;}
	}
	
	void Awake () {
		// A second copy loaded with a later scene destroys itself, so the first instance persists
		// across loads.
		if(instance!=null && instance!=this){
			Destroy(this.gameObject);
			return;
		}else{
			instance= this;			
		}
		DontDestroyOnLoad (this.gameObject);
	}
}
