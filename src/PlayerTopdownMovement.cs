/*
 * Moves the player toward the mouse cursor on a 2D plane while a fire button is held, and keeps
 * the camera over the player at its starting z. It also turns the player toward the last move
 * direction. Each movement frame pushes back a deadline, and after GAME_TIMEOUT idle seconds the
 * "prototype" scene is loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

	public class PlayerTopdownMovement : MonoBehaviour {
	public Transform player;
	public Transform myCam;
	public float moveSpeed;
	Vector3 moveDirection;
	float camHeight;
	public float turnSpeed;
	public float endGame;
	public float GAME_TIMEOUT = 300f;

	// Use this for initialization
	void Start () {
		// The camera's starting z is kept as a fixed height while x and y follow the player.
		camHeight = myCam.transform.position.z;
		MoreTime();
	}
	
	// Update is called once per frame
	void Update () {
		//movement
		Vector3 pos = player.transform.position;
		if(Input.GetButton("Fire1") || Input.GetButton("Fire2")){
		Vector3 target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		  
		// z is zeroed so the player stays on its plane. Lerp by deltaTime moves about moveSpeed ×
		// deltaTime per frame, for example 5 × 1/60 ≈ 0.083 units.
		moveDirection = target - pos;
                moveDirection.z = 0;
                moveDirection.Normalize();
                Vector3 newCharPosition = (moveDirection * moveSpeed) + pos;
                player.transform.position = Vector3.Lerp( pos, newCharPosition, Time.deltaTime );
                
MoreTime();
		}
		Vector3 newPosition = player.transform.position;
		newPosition.z = camHeight;
		myCam.transform.position = newPosition;
		
		
		// Point character in the right direction
                float angleDir = Mathf.Atan2(moveDirection.y, moveDirection.x) * Mathf.Rad2Deg;
               // Forcing the character's rotation to be orthonormal
                player.transform.rotation = Quaternion.Slerp(player.transform.rotation, Quaternion.Euler(0, 0, angleDir),
                turnSpeed * Time.deltaTime );


if(Time.time > endGame){
SceneManager.LoadScene("prototype");
}

	}

	/// <summary>
	/// This is called in Start and on every movement frame, so only time without input counts
	/// toward the timeout.
	/// </summary>
	void MoreTime(){
		endGame = Time.time + GAME_TIMEOUT;
	}
}
