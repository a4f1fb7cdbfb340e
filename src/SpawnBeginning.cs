/*
 * At start, for each entry in SpawnObj, creates a named child folder and calls SpawnObjects
 * SpawnNum[i] times into it.
 */
using UnityEngine;
 

public class SpawnBeginning : SpawnMain {

	void Start () {
	
	for(int i = 0; i < SpawnObj.Length; i++){
string namer = (SpawnObj[i] + " folder");
	GameObject Folder2Use = new GameObject(namer);
	Folder2Use.transform.parent = transform;
	for(int j = 0; j < SpawnNum[i]; j++){
			SpawnObjects(SpawnObj[i], true, Folder2Use);
		}
	}//close check for when the game begins
	}

}
