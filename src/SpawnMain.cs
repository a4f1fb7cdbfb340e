/*
 * Creates copies of a given object at random points within the EnvironmentMain bounds and parents
 * each copy under a folder object.
 */
using UnityEngine;

public class SpawnMain : MonoBehaviour {
	protected Transform EnvironmentMain;
	protected EnvironmentMainScript EMS;

	public Transform[] SpawnObj;
	public int[] SpawnNum;

	void Awake() {
		// EMS must be set here before RandomLocation runs, because that method reads the bounds
		// from it.
		EnvironmentMain = GameObject.Find("EnvironmentMain").transform;
		EMS = EnvironmentMain.gameObject.GetComponent<EnvironmentMainScript>();
	}

	protected void SpawnObjects(Transform MyObj, bool Grounded, GameObject Folder) {
		Vector3 RandomSpawn = RandomLocation(Grounded);
		Transform SpawnedStuff = Instantiate(MyObj, RandomSpawn, transform.rotation);
		SpawnedStuff.parent = Folder.gameObject.transform;
	}

	public Vector3 RandomLocation(bool Grounded) {
		Vector3 RandomPos;
		
		RandomPos.x = Random.Range(EMS.ENV_MIN.x, EMS.ENV_MAX.x);
		RandomPos.z = Random.Range(EMS.ENV_MIN.z, EMS.ENV_MAX.z);

		if (!Grounded) {
			RandomPos.y = Random.Range(EMS.ENV_MIN.y, EMS.ENV_MAX.y);
		}
		else {
			// Grounded spawns keep this spawner's own height.
			RandomPos.y = transform.position.y;
		}
		
		return RandomPos;
	}	
}
