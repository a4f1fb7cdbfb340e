using UnityEngine;

public class Cleaner : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Only objects tagged terrain are destroyed when leaving this trigger.
	/// </summary>
	void OnTriggerExit(Collider other)	{
		if(other.gameObject.tag == "terrain") {
			Destroy(other.gameObject);
		}
	}	
}
