using UnityEngine;

public class SoundTrigger : SoundMain {
	
	
	
	
	
	//being collider3D&trigger here only switches for enterTrigger, but feel free to add in 2D&stay too.
	public enum CollideType{Anything, Tag, Name}
	public CollideType LookingFor;
	
	public string NameOfTrigger;	
	public bool PlayOneTimeOnly = false;

	/// <summary>
	/// Listens only for 3D trigger entries; NameOfTrigger is compared either with the other
	/// object's name or with its tag, depending on LookingFor.
	/// </summary>
	void OnTriggerEnter(Collider other){// using collider3D & enter is all I've got right now
		
	
		bool LetsPlay = false;
		switch(LookingFor){
		case CollideType.Anything:
			LetsPlay = true;
			break;
		case CollideType.Name:
			if(other.gameObject.name == NameOfTrigger){
				LetsPlay = true;
			}
			
			break;
		case CollideType.Tag:
		if(other.gameObject.tag == NameOfTrigger){
				LetsPlay = true;
			}
			break;

	}

	if(LetsPlay){
		DecideNextSound();
		// Turning off the collider and this component stops any further trigger from playing the
		// sound.
		if(PlayOneTimeOnly){
			gameObject.GetComponent<Collider>().enabled = false;
			enabled = false;
		}
	}
	}
}
