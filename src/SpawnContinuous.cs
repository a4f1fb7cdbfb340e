/*
 * Calls SpawnObjects at random intervals, using one randomly picked SpawnObj entry each time.
 */
using UnityEngine;

public class SpawnContinuous : SpawnMain {

	//V1_3_4
	float NextSpawn;
	public float TimeBetweenMIN = 5f;
	public float TimeBetweenMAX = 10f;
	public bool Grounded = true;

	void Start () {
		NextTime();
	}
	

	void Update () {
		if(Time.time > NextSpawn){
			int SpawnSelect;
			if(SpawnObj.Length > 1){
				SpawnSelect = Random.Range(0, SpawnObj.Length);
			} else{
				SpawnSelect = 0;
			}
				
			// SpawnNum must have an entry for every SpawnObj index, because it is read at the same
			// index.
			for(int j = 0; j < SpawnNum[SpawnSelect]; j++){
				SpawnObjects(SpawnObj[SpawnSelect], Grounded, gameObject);
			}

			NextTime();
		}
	}


	void NextTime(){
		NextSpawn = Time.time + Random.Range(TimeBetweenMIN, TimeBetweenMAX);
	}
}
