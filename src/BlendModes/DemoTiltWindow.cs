/*
 * Tilts the object toward the mouse by up to TileRange degrees from its starting local rotation,
 * easing toward the target.
 */
using UnityEngine;

namespace BlendModes
{
	public class DemoTiltWindow : MonoBehaviour
	{
		public Vector2 TileRange = new Vector2(5f, 3f);
		Vector2 targetRotation = Vector2.zero;
		Quaternion startRotation;
	
		void Start() {
			startRotation = transform.localRotation;
		}
	
	
		void Update() {
			Vector3 mousePosition = Input.mousePosition;
	
			float rangeX = Screen.width * 0.5f;
			float rangeY = Screen.height * 0.5f;
	
			// Maps mouse x to the range -1 to 1: left edge -1, centre 0, right edge 1. Positions
			// off screen are clamped.
			float deltaX = Mathf.Clamp((mousePosition.x - rangeX) / rangeX, -1, 1);
			float deltaY = Mathf.Clamp((mousePosition.y - rangeY) / rangeY, -1, 1);
	
			// Lerp by deltaTime*5 closes about a twelfth of the gap per frame at 60 fps.
			targetRotation = Vector2.Lerp(targetRotation, new Vector2(deltaX, deltaY), Time.deltaTime * 5);
	
			transform.localRotation = startRotation * Quaternion.Euler(-targetRotation.y * TileRange.y, targetRotation.x * TileRange.x, 0);
		}
	}
}
