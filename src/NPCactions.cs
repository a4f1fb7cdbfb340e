using UnityEngine;

/// <summary>
/// Drives a creature through the actions listed in myAction, one switch branch per entry each
/// frame; state, actioner and the per-action index all share the same slot number.
/// </summary>
public class NPCactions : MonoBehaviour {
	//array containing types of actions. More than 1 action can be used. order of type in array determines order of actions
	//examples include follow, run away, fade in/out, spinning, and growing in size. more can be added
	public ActionType[] myAction;

	//type of actions defined above
	public enum ActionType {follow, fadeInAndOut, randomSize, randomRotation, runAway, reproduce, changeMind, spinning, collector, scale, randomizer, cloner};


	//end state determines if the object is destroyed after the sequence ends or continues to loop it.
	public enum EndState{destruction, looping};
	/// <summary>
	/// destruction removes the object when a fade-out finishes; looping waits timeAppear at zero
	/// alpha and fades in again.
	/// </summary>
	public EndState myEnd;
	
	//an array of objects mathing up with the actions. 
	public Transform[] actioner;
	
	//general parameters for an affect - such as move speed or fade out speed
	public float moveSpeed = 5f;
	public float turnSpeed = 5f;
	public float transitionSpeed = 1f;
	public float timeAppear = 3f;
	/// <summary>
	/// Passed to Random.Range as (max, min); the order of the bounds makes no difference to the
	/// result for floats.
	/// </summary>
	public float MAX_SIZE = 2f;
	public float MIN_SIZE = .5f;
	
	//ratio can be unchanged when scaling
	public bool preserveRatio = true;
	
	//the distance between actioner and action 
	public float beginDistance = 5;

	//follow ###########################################################
	private Vector3 moveDirection;
	//end follow


	//fadeInAndOut & randomSize & randomRotation ######################################
	private SpriteRenderer myRender;
	private Color myColor;
	/// <summary>
	/// Time at which the current visible or hidden pause ends.
	/// </summary>
	private float endAppear;
	
	//state is used for fading and reproduction
	private int[] state;
	//end fadeInAndOut

	
	//runAway #############################################################
	private Vector3 currentPosition;
	private Vector3 moveAway;
	//end runAway


	//reproduce #######################################################
	public float reproInterval = 1f;
	private float nextRepro;
	private Transform NPCholder;
	public bool dieAfterBirth;
	//end reproduce


	//changeMind & changeImage#########################################
	public ActionType[] alterAction;
	public bool returnToPrevious;
	private float nextAct;
	/// <summary>
	/// Counts the children still to be made; each birth takes one, and reproduction stops once it
	/// reaches zero.
	/// </summary>
	public int numRepros = 1;
	private bool doneChanging;
	private bool changed;
	public float tilNextMin = 1f;
	public float tilNextMax = 3f;
	public ActionType previous;
	public string[] animation;
	private Animator anim;
	//end changeMind



	//spinning ######################################################
	[System.Serializable]
	public class Spinning{
		public float spinSpeed = 50f;
	}
	public Spinning MySpinning = new Spinning();
	//end spinning




	//dontCreateMe #######################################################
	public float dontCreateMeUntil;
	public float dontCreateMeAfter;
	private GameWorldScript GWS;
	private Transform GameWorld;
	//end dontCreateme


	//getting hit ######################################################
	public bool getHit;
	public ActionType[] hitAction;
	public int hitReplace;
	//end getting hit


	//collector ####################################################################################################
	[System.Serializable]
	
	public class Collector{
		public int numObjects = 1;
		public string objTag = "NPC";
		public Transform[] myObjects;
		public int objectCollected;
		public bool forceAction;
		public ActionType action;
		public Transform actioner;
		public bool haveAlterAction;
	}
	public Collector MyCollection = new Collector();
	//end collector



	//scale  ##########################################################
	private Vector2 endScale;
	public float scaleSpeed = .1f;

	public Vector2 scaleRange;

	public Vector2 randomRange = new Vector2(-20, 20);

	public int numClones = 10;
	/// <summary>
	/// A clone takes its source's name plus "(Clone)", so a hit from any object whose name starts
	/// with the last cloned name is ignored, which stops clones of clones from multiplying.
	/// </summary>
	private string lastClone = "mom";//this is so when it gets hit during cloning the images don't overwhelm however many clones I think are cool
	//end scale



	void Awake(){
		// Runs before the time checks, because an object spawned outside its time window still has
		// to report its position to GameWorldScript before it goes away.
		GameWorld = GameObject.Find("GameWorld").transform;
		GWS = GameWorld.gameObject.GetComponent<GameWorldScript>();
	
//if this is not to be created at this time then move it out of the way
	if(dontCreateMeUntil > Time.time){
		GWS.AddObjects(this.transform.position, 1f, 1f);
			Destroy(gameObject);
		}



	// Zero here means no upper limit; any other value is a time after which the object is not
	// kept.
	if((dontCreateMeAfter != 0f) && (Time.time > dontCreateMeAfter)){
	GWS.AddObjects(this.transform.position, 1f, 1f);
	Destroy(gameObject);
	}

 

		// Sized before InitializeAction runs so that each slot starts at step 0.
		state = new int[myAction.Length];
		for(int i = 0; i < myAction.Length; i++){
			InitializeAction(i);
		}
	}
	


	/// <summary>
	/// Sets up slot i for its action type; it is called again whenever changeMind or a hit swaps a slot, so
	/// every case has to be safe to run more than once.
	/// </summary>
	void InitializeAction(int i){
		ActionType useThis = myAction[i];
		switch(useThis){
		case ActionType.fadeInAndOut:
			myRender = gameObject.GetComponent<SpriteRenderer>();
			myColor = myRender.color;
			myColor.a = 0;
			myRender.color = myColor;
			break;
		case ActionType.randomSize:
			// With the defaults, each axis gets a size between 0.5 and 2.
			float ranSizeX = Random.Range(MAX_SIZE, MIN_SIZE);
			float ranSizeY = 1f;
			if(preserveRatio){
				ranSizeY = ranSizeX;
			}
			else{
				ranSizeY = Random.Range(MAX_SIZE, MIN_SIZE);
			}
			transform.localScale = new Vector3(ranSizeX, ranSizeY, 1f);
			break;
		case ActionType.randomRotation:
			Vector3 currentRot = transform.eulerAngles;
			currentRot.z = Random.value * 360f;
			transform.eulerAngles = currentRot;
			break;

		case ActionType.follow:
		case ActionType.runAway:
			
			// An empty follow or runAway target falls back to the object named "player".
			if(actioner[i] == null){
				actioner[i] = GameObject.Find("player").transform;
			}
			break;
			
			
		case ActionType.reproduce:
			NPCholder = GameObject.Find("NPCs").transform;
			break;


		case ActionType.changeMind:
			nextAct = Time.time + Random.Range(tilNextMin, tilNextMax);
			anim = gameObject.GetComponent<Animator>();
			break;

		case ActionType.collector:
			MyCollection.myObjects = new Transform[MyCollection.numObjects];
			break;

		case ActionType.scale:
			float scaleChanger = Random.Range(scaleRange.x, scaleRange.y);
			// For example, a scale of (1,1) with a scaleChanger of 1.5 gives an endScale of
			// (1.5,1.5); z is not used.
			endScale = (Vector2)transform.localScale * scaleChanger;
			break;

		}
	}

	void Start () {
	}
	

	void Update () {

		for(int i = 0; i < myAction.Length; i++){
			ActionType useThis = myAction[i];
			switch(useThis){
			
			//###########################################################################
			//follow
			case ActionType.follow:
				if(actioner[i] != null){
				//code source: http://wiki.unity3d.com/index.php/FollowObject
				Vector3 pos = transform.position;
				Vector3 target = actioner[i].transform.position;
				moveDirection = target - pos;
              	// Within 0.5 units the follower stops, so it does not jitter on top of its target.
              	if (moveDirection.magnitude > .5f) {
               	moveDirection.z = 0;
               	moveDirection.Normalize();
               	// The Lerp by deltaTime toward a point moveSpeed away moves the object about
               	// moveSpeed units per second.
               	Vector3 newCharPosition = (moveDirection * moveSpeed) + pos;
                transform.position = Vector3.Lerp( pos, newCharPosition, Time.deltaTime );
                    
               	// Point character in the right direction
               	float angleDir = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;
               	// Forcing the character's rotation to be orthonormal
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, angleDir),
                turnSpeed * Time.deltaTime );
					} //close magnitude - may cause problems with other actions...if the object is stuck in an infinite loop
				}
				else{
					//if the actioner has died then move on
					Destroy(gameObject);
				}

				break;

			//###################################################################################################
				case ActionType.fadeInAndOut:
				// Steps: 0 fade in, 1 hold visible, 2 fade out, 3 hold hidden (looping only), then
				// back to 0.
				switch(state[i]){//state is helps us know what we're doing
				case 0://if it's not quite appeared then fade it in
					if(myColor.a < 1){
						myColor.a += transitionSpeed * Time.deltaTime;
						myRender.color = myColor;
					} else {//otherwise, update the state and set the timer
						state[i]++;
						endAppear = Time.time + timeAppear;
					}
					break;
				case 1:
					if(Time.time > endAppear){
						state[i]++;
					}
					break;
				case 2:
					if(myColor.a > 0){
						myColor.a -= transitionSpeed * Time.deltaTime;
						myRender.color = myColor;
					} else if(myEnd == EndState.destruction){
						Destroy(gameObject);
					} else if(myEnd == EndState.looping){
						state[i]++;
						endAppear = Time.time + timeAppear;
					}
					break;
				case 3:
					if(Time.time > endAppear){
						state[i] = 0;
					}
					break;
				}
						break;

			//###################################################################################################
			case ActionType.runAway:
				if(actioner[i] != null){
				switch(state[i]){
				case 0://if it's not far away then come closer
					float curDist = Vector3.Distance(transform.position, actioner[i].transform.position);
					if(curDist < beginDistance){
						state[i]++;
					}
					break;

				case 1://once they're close, move away
					currentPosition = transform.position;
					Vector3 target = actioner[i].transform.position;

					// The flee direction points away from the actioner once it is normalised; z is
					// dropped first so the object stays on its plane.
					moveDirection = currentPosition - target;

               		moveDirection.z = 0;

               		moveDirection.Normalize();

               		Vector3 newCharPosition = (moveDirection * moveSpeed) + currentPosition;
                
					transform.position = Vector3.Lerp(currentPosition, newCharPosition, Time.deltaTime);
                    
               		// Point character in the right direction
               		float angleDir = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;
               		// Forcing the character's rotation to be orthonormal
                	transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, 0, angleDir),
                    turnSpeed * Time.deltaTime );
					break;
				}
				} else{
					//if the actioner has died then move on
					Destroy(gameObject);
				}
				break;



				//###################################################################################################
			case ActionType.reproduce:
				// Steps: 0 set the timer, 1 wait reproInterval, 2 spawn a copy of actioner[i], 3
				// loop back while numRepros remains.
				switch(state[i]){
				case 0:
					//the parent waits a bit and creates a child
					nextRepro = Time.time + reproInterval;
					state[i]++;
					break;
				case 1:
					if(Time.time > nextRepro){
						state[i]++;
					}
					break;
				case 2:
					Transform baby = Instantiate(actioner[i], transform.position, transform.rotation);
					// The child copies the parent's current scale and is placed under the "NPCs"
					// object.
					baby.transform.localScale = transform.localScale;
					baby.transform.parent = NPCholder;

					numRepros --;
					if(dieAfterBirth){
						Destroy(gameObject);
					}
					
					state[i]++;
					break;
				case 3:
					if(numRepros > 0){
					state[i] = 0;
					}
					break;
				}
				break;


				//###################################################################################################
				//changeMind
				case ActionType.changeMind:
			// changeMind acts on the slot just before its own, so it must never be the first entry
			// in myAction.
			if(!doneChanging){
					if(Time.time > nextAct){
					int zeroIt = i-1;
					state[zeroIt] = 0;
					if(alterAction.Length == 1){
						
					switch(returnToPrevious){
						case false:
					myAction[zeroIt] = alterAction[0];
					InitializeAction(zeroIt);
					doneChanging = true;
							break;
						case true:
						// With returnToPrevious set, the first change saves the old action and the
						// next change restores it and ends the changing.
						if(!changed){
						previous = myAction[zeroIt];
						myAction[zeroIt] = alterAction[0];
						changed = true;
						InitializeAction(zeroIt);
						
						} else{
								myAction[zeroIt] = previous;
								InitializeAction(zeroIt);
								doneChanging = true;
							}
							break;
						}
						
					} else{
					// With several alternatives the swap repeats forever, and InitializeAction is
					// called for each new action.
					int changeAct = Random.Range(0, alterAction.Length);
					myAction[zeroIt] = alterAction[changeAct];
					InitializeAction(zeroIt);
					}

					nextAct = Time.time + Random.Range(tilNextMin, tilNextMax);
					if(animation.Length > 0){
						int changeImg = Random.Range(0, animation.Length);
						anim.Play(animation[changeImg]);
					}
				}
			}
				break;

			//###################################################################################################
			//spinning
			//WARNING!!! CAN BE VERY DIZZYING
				case ActionType.spinning:
				float actRot = MySpinning.spinSpeed * Time.deltaTime;
					transform.Rotate(0, 0, actRot);
				break;

				//###################################################################################################

				case ActionType.scale:
				float distFromDstX;
				distFromDstX = Mathf.Abs(transform.localScale.x - endScale.x);

				// Growth stops once the x scale is within scaleSpeed of the goal; y follows x, so
				// y ends wherever x stops.
				if(distFromDstX < scaleSpeed){//this means we're close enough to reaching the target

				} else {
					
					Vector3 scaleSize = transform.localScale;
						if(transform.localScale.x < endScale.x){

						// Both axes change by the same amount, so x and y keep their difference
						// rather than their ratio.
						scaleSize.x =scaleSize.x + (scaleSpeed * Time.deltaTime);
						scaleSize.y =scaleSize.y + (scaleSpeed * Time.deltaTime);

					} else if (transform.localScale.x > endScale.x){

						scaleSize.x =scaleSize.x - (scaleSpeed * Time.deltaTime);
						scaleSize.y =scaleSize.y - (scaleSpeed * Time.deltaTime);
					}
					
					transform.localScale = scaleSize;
				}

				break;

		}
		
		}
	}
	
	/// <summary>
	/// On a trigger touch, one entry of hitAction is picked at random and applied to this object or
	/// to what touched it.
	/// </summary>
	void OnTriggerEnter2D( Collider2D other ){
		if(getHit){//if I'm able to get hit and someone gets me - by popping a bubble
				if(MyCollection.objTag == null || other.gameObject.tag == MyCollection.objTag){//there are choices to be made
					
				int ranAct = Random.Range(0, hitAction.Length);
				
				if(hitAction[ranAct] == ActionType.collector){

					other.gameObject.transform.parent = transform;
					// Each collected object is parented to this one; the count must not pass
					// numObjects, the size set in InitializeAction.
					MyCollection.myObjects[MyCollection.objectCollected] = other.gameObject.transform;
					MyCollection.objectCollected ++;
					
					// Once the collection is full, the collider and getHit are turned off so no
					// more objects are taken.
					if(MyCollection.objectCollected == MyCollection.myObjects.Length){//this means we've collected all the objects
						// block out the object 
						gameObject.GetComponent<BoxCollider2D>().enabled=false;
						getHit = false;
						
						if(MyCollection.forceAction){//in this case I know what action I want all my children to take, this should run if I don't have an action to take after the collection is complete
							
							for(int i = 0; i < MyCollection.myObjects.Length; i++){
								if(MyCollection.myObjects[i] != null){
									// Only the first action slot and first actioner of each
									// collected child are overwritten.
									MyCollection.myObjects[i].gameObject.GetComponent<NPCactions>().myAction[0] = MyCollection.action;//I may  not  want to just set the first one
									MyCollection.myObjects[i].gameObject.GetComponent<NPCactions>().actioner[0] = MyCollection.actioner;// I want them all  to follow  the same thing
								}
							}
						}
						
						if(MyCollection.haveAlterAction){//if I'm getting an extra action type then assign that here.
							myAction[0] = alterAction[0];
						}

						
					}
					} else if(hitAction[ranAct] == ActionType.randomizer){
						NPCactions otherActions = other.gameObject.GetComponent<NPCactions>();
						// Each field gets its own draw from randomRange (default -20 to 20), so a
						// speed or time can come out negative.
						otherActions.moveSpeed = Random.Range(randomRange.x, randomRange.y);
						otherActions.turnSpeed = Random.Range(randomRange.x, randomRange.y);
						otherActions.transitionSpeed = Random.Range(randomRange.x, randomRange.y);
						otherActions.timeAppear = Random.Range(randomRange.x, randomRange.y);
						otherActions.MySpinning.spinSpeed = Random.Range(randomRange.x, randomRange.y) * 5;
						otherActions.scaleRange.x = Random.Range(randomRange.x, randomRange.y);
						otherActions.scaleRange.y = Random.Range(randomRange.x, randomRange.y);

					} else if(hitAction[ranAct] == ActionType.cloner){
						if(numClones > 0){//of this is a limited power of 10, as many times as you get hit
						if((other.gameObject.name.Length <= lastClone.Length) || (other.gameObject.name.Substring(0, lastClone.Length) != lastClone)){
							Instantiate(other.gameObject, transform.position, transform.rotation);
							numClones --;
							lastClone = other.gameObject.name;
						}
						}
					} else{//this could be a problem because if you have an alter action it only takes the first alter action
					// Any other action replaces slot hitReplace, targets whatever touched this object
					// and starts from its first step.
					myAction[hitReplace] = hitAction[ranAct];//I want to replace a certain numbered action type
					//if I change this to change the first one only, then I can allow only one action type at a time
					//so in these cases this should  be the only line of code for this
					actioner[hitReplace] = other.gameObject.transform;
					state[hitReplace] = 0;
					InitializeAction(hitReplace);
					}
				}
			
			
			}
	}

}
