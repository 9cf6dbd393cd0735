/*
 * Traffic vehicle that moves along its local forward axis at a fixed speed until it is hit. A
 * collision with the Player launches and spins it away. Missiles destroy it at once and update
 * PlayerPrefs destruction counters. Hits tagged "fire" are absorbed until its bullet count runs
 * out.
 */
using UnityEngine;

public class TrafficCar : MonoBehaviour {

	float speed=5f;
	int bonus=10;
	Vector3 velocity;
	int bullet=3;
	public GameObject smoke;
	bool hitted=false;
	// Use this for initialization
	void Start ()
	{
		velocity.z = speed;
		if (Application.platform != RuntimePlatform.Android)
		    print (bonus);
	}
	void TwoWay()
	{
		// Spawner sends this in two-way mode. The turn reverses the local forward direction that
		// Translate follows.
		transform.eulerAngles = new Vector3 (0,180f,0);
	}
	
	void LateUpdate () 
	{
		if (!hitted) {
			transform.Translate (velocity * Time.deltaTime);
		}
	}

	void OnDisable(){
	}
	void OnCollisionEnter(Collision col){
		if ((col.gameObject.CompareTag ("Player")))
		{
			GetComponent<Rigidbody> ().useGravity=false;
			GetComponent<Rigidbody> ().freezeRotation=false;
			GetComponent<Rigidbody> ().AddForce (new Vector3(0,1000,5000));
			GetComponent<Rigidbody> ().AddTorque (Vector3.right*3000);
			Destroy(gameObject,3f);
			// Stops the scripted movement, so physics alone moves the launched car during its last
			// three seconds.
			hitted=true;
		}
	}

	void OnTriggerEnter(Collider col)
	{
		if ((col.GetComponent<Collider> ().tag == ("missile")))
		{
			Destroy(col.gameObject);
			if(gameObject.CompareTag("amb") && PlayerPrefs.GetInt("currentLevel") == 11)
			{
				PlayerPrefs.SetInt("destroyAmb",PlayerPrefs.GetInt("destroyAmb")+1);
			}
			GameObject.Instantiate(smoke,transform.position,Quaternion.identity);
            if (PlayerPrefs.GetInt("cLevel") == 4)
            {
                PlayerPrefs.SetInt("destroyWithMissile", PlayerPrefs.GetInt("destroyWithMissile") + 1);
            }
			PlayerPrefs.SetInt("destroySingleRace",PlayerPrefs.GetInt("destroySingleRace")+1);
			Destroy(gameObject);
		}
		
		if ((col.GetComponent<Collider> ().tag == ("fire")))
		{
			// bullet starts at 3. The first three hits each remove the projectile and decrement
			// the count, and the fourth hit destroys the car.
			if(bullet<1){
				Destroy(gameObject);
				GameObject.Instantiate(smoke,transform.position,Quaternion.identity);
			}
			else{
				Destroy(col.gameObject);
				bullet--;
			}
		}
	}
}
