/*
 * Chains clips by starting the next one whenever the source stops playing.
 */
using UnityEngine;
 
public class SoundBackToBack : SoundMain {
	//V1_3_4

	void Update () {

		if(!MySource.isPlaying){
			DecideNextSound();
		}
	
	}//close update
}
