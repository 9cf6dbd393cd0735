using UnityEngine;

public class FlyDemo : MonoBehaviour {

	public float Speed =1;
	public float Height=1;
	float time;
	Transform t;
	// Use this for initialization
	void Start () 
	{
		t = transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		time += Time.deltaTime;
		// Oscillates in local z between -Height and +Height; a larger Speed slows the cycle.
		float distZ = Mathf.Cos(time/Speed);
		t.localPosition = new Vector3(0,0,distZ*Height);
	}
}
