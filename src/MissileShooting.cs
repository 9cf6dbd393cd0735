/*
 * Fires missile prefabs forward from a target transform, with a one-second cooldown between shots.
 * Each shot decrements the stored "missile" count. SetMissilesTarget must run before ShootMissile,
 * because the spawn point is otherwise unset.
 */
using UnityEngine;

public class MissileShooting : MonoBehaviour {

	public GameObject MissilePrefab;
	public Transform smoke;
	public float speed;
	public int destroyTime;

	public SoundManager Sounds;
	int TotalMissiles = 0; 
	int Shooted=0;
	GameObject ShootedMissile;
	Transform spawn;
	bool MissileFired = false;
    float Timing = 1f;

	// Use this for initialization
	void Start () {
		TotalMissiles = PlayerPrefs.GetInt("missiles");
		PlayerPrefs.SetInt("shootedMissiles",0);
		Shooted=0;
	}

	public void SetMissilesTarget(GameObject go)
	{
		spawn = go.transform;
	}
	public void AddMissile()
	{
		TotalMissiles++;
	}
	public void ShootMissile()
	{
		if (!MissileFired) 
		{
			if(Sounds != null)
				Sounds.PlaySound(SoundManager.Sounds.Wrong);
			// Arms the cooldown. Update counts Timing down and clears MissileFired once it reaches
			// zero, so further calls within that second are ignored.
			Timing = 1;
			MissileFired = true;
			ShootedMissile = Instantiate(MissilePrefab, spawn.position, Quaternion.identity);
			ShootedMissile.GetComponent<Rigidbody>().AddForce (Vector3.forward * speed);
			PlayerPrefs.SetInt("missile",PlayerPrefs.GetInt("missile")-1);
			// The missile removes itself destroyTime seconds later.
			Destroy (ShootedMissile,destroyTime);
		}
	}
    void Update()
    {
        if (MissileFired && Timing > 0)
        {
            Timing -= Time.deltaTime;
            if (Timing <= 0)
            {
                MissileFired = false;
            }
        }
    }
}
