/*
 * Reads the play-area bounds from six scene marker objects, each giving one axis of ENV_MIN or
 * ENV_MAX, and reloads the SunPrototype scene once the level has run longer than EndTime. The
 * bounds are filled in Awake, so scripts such as ObjectMovement can use them from their own Start.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
 
public class EnvironmentMainScript : MonoBehaviour {
	//MIN AND MAX FOR OBJECTS TO SPAWN
	public Vector3 ENV_MIN;
	public Vector3 ENV_MAX;

	//ENV MIN MAX
	Transform ENV_MIN_X; 
	Transform ENV_MIN_Y;
	Transform ENV_MIN_Z;

	Transform ENV_MAX_X; 
	Transform ENV_MAX_Z;
	Transform ENV_MAX_Y;
	
	//to limit the game. experimental
	public float EndTime;



	void Awake () {
	// Each marker must exist in the scene; if one is missing, Find returns null and the .transform
	// access throws.
	ENV_MIN_X = GameObject.Find("ENV_MIN_X").transform;
	ENV_MIN_Y = GameObject.Find("ENV_MIN_Y").transform;
	ENV_MIN_Z = GameObject.Find("ENV_MIN_Z").transform;

	ENV_MAX_X = GameObject.Find("ENV_MAX_X").transform;
	ENV_MAX_Y = GameObject.Find("ENV_MAX_Y").transform;
	ENV_MAX_Z = GameObject.Find("ENV_MAX_Z").transform;

	ENV_MIN.x = ENV_MIN_X.transform.position.x;
	ENV_MIN.y = ENV_MIN_Y.transform.position.y;
	ENV_MIN.z =ENV_MIN_Z.transform.position.z; 

	ENV_MAX.x = ENV_MAX_X.transform.position.x;
	ENV_MAX.y = ENV_MAX_Y.transform.position.y;
	ENV_MAX.z = ENV_MAX_Z.transform.position.z;
	}

	void Update(){
		// Time.timeSinceLevelLoad restarts with every scene load, so each reload gets a full
		// EndTime seconds.
		if(Time.timeSinceLevelLoad > EndTime){
			SceneManager.LoadScene("SunPrototype");
	}
}
}
