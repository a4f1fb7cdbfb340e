/*
 * Destroys its GameObject when any chosen condition holds: it is invisible, too far from "player",
 * past its lifetime, or a frame is slower than tooSlow. Start schedules one repeating check for
 * each listed reason.
 */
using UnityEngine;

public class Destructor : MonoBehaviour {

	private Transform player;
	private SpriteRenderer myRender;

	public enum ReasonDie{distance, visibility, time, framerate}
	public ReasonDie[] myReason;

	/// <summary>
	/// When time is a reason, Start overwrites dieNow with Time.time + dieTime.
	/// </summary>
	public float dieNow, TIME_UNIT=1f;
	public float dieDist=20f,dieTime=10f, tooSlow=0.05f;

	void Start () {

	// Scans array of ReasonDie, starts repeating destroy checks

		for (int x=0; x < myReason.Length; x++) {

			switch (myReason[x]) {

				case ReasonDie.visibility:
					myRender = gameObject.GetComponent<SpriteRenderer>();
					// Checks begin after TIME_UNIT seconds and then repeat every TIME_UNIT; a
					// repeated reason schedules a duplicate check.
					InvokeRepeating("CheckVisible", TIME_UNIT, TIME_UNIT);
					break;

				case ReasonDie.distance:
					player = GameObject.Find("player").transform;
					InvokeRepeating("CheckDistance", TIME_UNIT, TIME_UNIT);
					break;

				case ReasonDie.time:
					dieNow = Time.time + dieTime;
					InvokeRepeating("CheckTime", TIME_UNIT, TIME_UNIT);
					break;

				case ReasonDie.framerate:
					// Frame time is sampled twice as often, every TIME_UNIT/2.
					InvokeRepeating("CheckFramerate", TIME_UNIT/2f, TIME_UNIT/2f);
					break;			
			}
		}
	}

	void CheckVisible () {
		if (!myRender.isVisible) {
			Destroy (gameObject);
			}
	}

	void CheckDistance () {

		float localDist = Vector3.Distance(transform.position, player.transform.position);

		if (localDist > dieDist) {
            Destroy (gameObject);
            }
	}

	void CheckTime () {

		if (Time.time > dieNow) {
			Destroy (gameObject);
		}
	}

	void CheckFramerate () {

		// With the default 0.05 seconds, any sampled frame below 20 fps destroys the object.
		if (Time.deltaTime > tooSlow) {
			Destroy (gameObject);
		}
	}
}
