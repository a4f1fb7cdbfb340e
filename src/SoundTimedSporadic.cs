/*
 * Plays a sound at random intervals between TimeBetweenSounds_MIN and TimeBetweenSounds_MAX
 * seconds.
 */
using UnityEngine;

public class SoundTimedSporadic : SoundMain {
	//V1_3_4
	public float TimeBetweenSounds_MAX;
	public float TimeBetweenSounds_MIN;

public float TimeUntilNextSound;

	void Start () {
		ScheduleNextSound();
	}
	

	void Update () {
		if(Time.time > TimeUntilNextSound){
			DecideNextSound();
			ScheduleNextSound();
		}

		}
	void ScheduleNextSound(){
			// The next time is set from now, so each gap starts after a sound is chosen.
			TimeUntilNextSound = Time.time + (Random.Range(TimeBetweenSounds_MIN, TimeBetweenSounds_MAX));
	}//close sporatic sound
}
