/*
 * Spawns obstacles or rows of coins ahead of a target on a repeating timer. Start launches
 * CheckPosition, which waits onStartWaitTime, finds the target by name when autoZ is on, then
 * starts generateObject. That coroutine waits waitTime, spawns once, and starts itself again, so
 * spawning repeats every waitTime.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour {

	// Use this for initialization
	public GameObject[] objects;
	public float []TracksPositions;
	public float waitTime;
	public float onStartWaitTime;
	public float xMinusPosition;
	public float xPlusPosition;
	public float yPosition;
	public Transform zPositionObject;
	public Transform parentTransform;
	public string zPositionObjectName;
	Vector3 []coinsPos;
	float coinsLeft;
	public bool isCoins=false;
	public int noOfCoins=10;
	public float Distance = 40f;
	public bool isTwoWay=false;
    public bool autoZ = true;
	void Start () 
	{
		StartCoroutine ("CheckPosition");
		if (isCoins) {
			coinsPos=new Vector3[Mathf.Max(noOfCoins,0)];
		}
	}

	public void SetSpawnerTarget(GameObject go)
	{
		zPositionObject = go.transform;
	}

	IEnumerator CheckPosition()
	{
        yield return new WaitForSeconds(onStartWaitTime);
		// The name "auto" is replaced by the selection stored under "playerSelect".
		if(zPositionObjectName=="auto" && autoZ==true)
			zPositionObjectName=PlayerPrefs.GetString("playerSelect");
        if (autoZ)
        {
            zPositionObject = GameObject.Find(zPositionObjectName).transform;
        }
		StartCoroutine ("generateObject");
	}
	IEnumerator generateObject () 
	{
		yield return new WaitForSeconds (waitTime);
		if (isCoins) {
			coinsLeft = Random.Range(xMinusPosition,xPlusPosition);
			for(int i=0;i<noOfCoins;i++)
			{
				// All coins in a row share one random x and sit one unit apart in z, starting
				// Distance ahead of the target. For example, target z 100, Distance 40 and 3 coins
				// give z values of 140, 141 and 142.
				coinsPos [i] = new Vector3 (coinsLeft, yPosition, zPositionObject.position.z + Distance+i);
				GameObject coin = Instantiate (objects [0], coinsPos[i], Quaternion.identity);
				coin.transform.parent = parentTransform;
			}
		} else {
			// Integer Random.Range excludes its upper bound, so every prefab index and track index
			// can be picked.
			GameObject spawned=Instantiate (objects [Random.Range (0, objects.Length)], new Vector3 (TracksPositions [Random.Range (0, TracksPositions.Length)], yPosition, zPositionObject.position.z + Distance), Quaternion.identity);
			spawned.transform.parent = parentTransform;
			if(isTwoWay){
				// TrafficCar handles this message by turning 180 degrees.
				spawned.SendMessage("TwoWay");
			}
		}
		StartCoroutine ("generateObject");
	}
}
