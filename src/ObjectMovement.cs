/**
TO USE -- THIS SHOULD BE ATTACHED TO AN OBJECT WITH LOCKED Y RIGID BODY AND THE OBJECT SHOULD BE PARENTED BY WAYPOINT STORAGE
**/
using UnityEngine;
 
/// <summary>
/// Walks a CharacterController through NumWpt random waypoints; the path either loops or starts and
/// ends on the environment edge.
/// </summary>
public class ObjectMovement : MonoBehaviour {
	//Waypoint
	public int NumWpt = 1;
	GameObject[] Waypoint;
	Vector3 target;
	GameObject WaypointPrefab;
	int CurrentWaypoint;
	Transform EnvironmentMain;
	EnvironmentMainScript EMS;
	CharacterController CC;

		//moving
	public float MoveSpeed;
	public float DampingLook;
public Vector3 MoveDirection;
	
	public enum AnimationDirection{DoesntMatter, Left, Right};
	public AnimationDirection MyDirection;
	public bool LoopWaypoints;
	Transform SpawnBegin;
	SpawnBeginning SB;
	public Transform My2D;
	MeshRenderer MyRenderer;

	public bool Grounded = true;


	// Use this for initialization
	void Awake () {
			// Sized in Awake from the inspector value; a NumWpt of zero leaves Start
			// with no waypoint to index.
			Waypoint = new GameObject[NumWpt];
	WaypointPrefab = Resources.Load("Waypoint", typeof(GameObject)) as GameObject;

		EnvironmentMain = GameObject.Find("EnvironmentMain").transform;
		EMS = EnvironmentMain.gameObject.GetComponent<EnvironmentMainScript>();
		CC = gameObject.GetComponent<CharacterController>();

		SpawnBegin = GameObject.Find("SpawnBegin").transform;
		SB = SpawnBegin.gameObject.GetComponent<SpawnBeginning>();
		MyRenderer = My2D.gameObject.GetComponent<MeshRenderer>();

	}

	void Start(){
		if(!LoopWaypoints){
			// A path that does not loop starts on a random edge, and its last waypoint is moved to
			// an edge as well, so the object enters and leaves at the boundary.
			transform.position = PointAlongEdge(transform.position);
		}

		for(int i = 0; i < Waypoint.Length; i++){

			Vector3 newWptPos = SB.RandomLocation(Grounded);
			if(Grounded){
				// A grounded waypoint keeps the object's own height, so the path stays flat.
				newWptPos.y = transform.position.y;
			}
 
			if(!LoopWaypoints && i == Waypoint.Length-1){
				newWptPos = PointAlongEdge(newWptPos);
			}

			Waypoint[i] = Instantiate(WaypointPrefab, newWptPos, transform.rotation);

			Waypoint[i].transform.parent = GameObject.Find("WaypointsFolder").transform;
		}


		target = Waypoint[CurrentWaypoint].transform.position;
	}


	void Update () {
		MoveDirection = target - transform.position;

		// Within 0.5 units the waypoint counts as reached.
		if(MoveDirection.magnitude < .5){//it's close enough so change the waypoints
			ChangeWaypoints();
		} else {
			//moving
			Quaternion TargetRotation = Quaternion.LookRotation(target - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, TargetRotation, Time.deltaTime * DampingLook);
			CC.Move(MoveDirection.normalized * MoveSpeed * Time.deltaTime);
			if(MyDirection != AnimationDirection.DoesntMatter ){
				UpdateAnimationDirection();
			}
		}
	}

	Vector3 PointAlongEdge(Vector3 OriginalPos){//if the waypoints aren't going to loop then this will place them along the edge
		Vector3 RandomEdgePoint = OriginalPos;
		// 0 and 1 choose the min and max x edges, 2 and 3 the min and max z edges; only that one
		// coordinate is moved.
		int EdgeSelector = Random.Range(0, 4);
		
			if (EdgeSelector == 0){
			RandomEdgePoint.x = EMS.ENV_MIN.x;

				
			} else if(EdgeSelector == 1) {
			RandomEdgePoint.x = EMS.ENV_MAX.x;
				
			} else if(EdgeSelector == 2) {
			RandomEdgePoint.z = EMS.ENV_MIN.z;
				
			} else if(EdgeSelector == 3) {
			RandomEdgePoint.z = EMS.ENV_MAX.z;
			}

			return RandomEdgePoint;
	}

	void ChangeWaypoints(){//this is run when the gameobject reaches a waypoint
		// A looping path with one waypoint keeps the index at 0 and moves that waypoint to a new
		// random place.
		if(Waypoint.Length > 1 || !LoopWaypoints){
			CurrentWaypoint ++;
			if(CurrentWaypoint == Waypoint.Length){
				if(LoopWaypoints){
				CurrentWaypoint = 0;
				} else{
					// A path that does not loop ends by destroying the object and its waypoints at
					// its last waypoint.
					for(int i = 0; i < Waypoint.Length; i++){
						Destroy (Waypoint[i]);
					}
					Destroy (gameObject);
					return;
				}
			}
		} else{ //this means there's just one waypoint and we still want it to move
			if(LoopWaypoints){
			
			Vector3 newWptPos = SB.RandomLocation(Grounded);
			if(Grounded){
				newWptPos.y = transform.position.y;
				}
				
			Waypoint[CurrentWaypoint].transform.position = newWptPos;
			}

		}
		target = Waypoint[CurrentWaypoint].transform.position;
	}



	void UpdateAnimationDirection(){
		
		AnimationDirection amDirec;
		Vector3 CurrentRotation = transform.eulerAngles;
		// A y rotation over 180 degrees counts as facing left.
		if(CurrentRotation.y > 180){
			amDirec = AnimationDirection.Left;
		}else {
			amDirec = AnimationDirection.Right;
		}
		
		Vector2 CurrTextScale = MyRenderer.material.mainTextureScale;
		
		if(amDirec == MyDirection){
			CurrTextScale.x = 1;
		} else {
			// A texture scale of -1 on x mirrors the image when the object faces against
			// MyDirection.
			CurrTextScale.x = -1;
		}
		
		MyRenderer.material.mainTextureScale = CurrTextScale;
		
	}
}
