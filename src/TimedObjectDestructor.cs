using UnityEngine;

public class TimedObjectDestructor : MonoBehaviour {
	private float WhenDestruct;
	public float DestructMIN = 5.0f;
	public float DestructMAX = 10.0f;

	// Use this for initialization
	void Start () {
		// Deadline is fixed once; with the defaults the object lives between 5 and 10 seconds.
		this.WhenDestruct = Time.time + Random.Range(DestructMIN, DestructMAX);
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time > this.WhenDestruct) {
			Destroy(this.gameObject);
		}
	}
}
