/*
 * Picks a clip from MySounds by the chosen method and plays it on the object's AudioSource,
 * optionally at a random pitch. Subclasses decide when DecideNextSound is called.
 */
using UnityEngine;

public class SoundMain : MonoBehaviour {
	public AudioClip[] MySounds;

	public enum ChooseSound{OnlyOne, Random, Sequential}
public ChooseSound MyChoiceMethod;

	public AudioSource MySource;

	int SoundClipSelect;

	// Use this for initialization
	void Awake () {
		MySource = gameObject.GetComponent<AudioSource>();
	}

	/// <summary>
	/// With OnlyOne, the index never changes, so clip 0 is played each time.
	/// </summary>
	public void DecideNextSound(){
		switch(MyChoiceMethod){
		//I'm pretty sure if there's only one sound it won't run here
		case ChooseSound.Random:
			SoundClipSelect = Random.Range(0, MySounds.Length);
			break;
		case ChooseSound.Sequential:
			// The index is advanced before playing. Starting from 0 with three clips, the order is
			// 1, 2, 0, 1.
			SoundClipSelect++;
			if(SoundClipSelect == MySounds.Length){
				SoundClipSelect = 0;
			}
			break;

	}//close switch
		PlayThis(SoundClipSelect);
}


	public void PlayThis(int WhichSound){
		MySource.clip = MySounds[WhichSound];
		// The pitch is randomized only if either bound is nonzero. Otherwise the source keeps its
		// current pitch.
		if((MyAudioEdits.PitchMIN != 0f) || (MyAudioEdits.PitchMAX != 0f)){
			RandomPitch(MyAudioEdits.PitchMIN, MyAudioEdits.PitchMAX);
		}
		// The clip is always assigned, but Play is only called when the source is idle.
		if((!MySource.isPlaying)){
			MySource.Play();	
			}
	}

	public void RandomPitch(float PitchMIN, float PitchMAX){
		float RandPitch = Random.Range(PitchMIN, PitchMAX);
		MySource.pitch = RandPitch;
	}


	[System.Serializable]
	public class AudioEdit{
		public float PitchMIN = 0f;
		public float PitchMAX = 0f;

	}
public AudioEdit MyAudioEdits = new AudioEdit();
}
