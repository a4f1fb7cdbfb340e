/*
 * Gives an object a random scale per axis and can pin its y position, once in Start.
 */
using UnityEngine;
 
public class ObjectInstantiate : MonoBehaviour {
	public float BaseYpos;
	
	//scale
	public float SCALE_X_MIN = 1f;
	public float SCALE_X_MAX = 1f;
	
	public float SCALE_Y_MIN = 1f;
	public float SCALE_Y_MAX = 1f;
	
	public float SCALE_Z_MIN = 1f;
	public float SCALE_Z_MAX = 1f;


	void Start () {
		Vector3 scale = transform.localScale; 
		
		// An axis whose min and max are both left at 1 keeps its existing scale. With min 0.5 and
		// max 2, it gets a random value in that range.
		if(SCALE_X_MIN != 1f || SCALE_X_MAX != 1f)
			scale.x = Random.Range(SCALE_X_MIN, SCALE_X_MAX);
			
		if(SCALE_Y_MIN != 1f || SCALE_Y_MAX != 1f)
			scale.y = Random.Range(SCALE_Y_MIN, SCALE_Y_MAX);
		
		if(SCALE_Z_MIN != 1f || SCALE_Z_MAX != 1f)
			scale.z = Random.Range(SCALE_Z_MIN, SCALE_Z_MAX);
		
		transform.localScale = scale;
		
		// A BaseYpos of 0 leaves the y position unchanged.
		if(BaseYpos != 0f){
			Vector3 currentPos = transform.position;
			currentPos.y = BaseYpos;
			transform.position = currentPos;
		}
	}
}
