/*
 * Spins the object about Axis at Speed degrees per second, independent of frame rate.
 */
using UnityEngine;

namespace BlendModes
{
	public class DemoRotator : MonoBehaviour
	{
		public Vector3 Axis = new Vector3(1, 1, 1);

		public float Speed;

		void Update () {
			transform.Rotate(Axis, Speed * Time.deltaTime);
		}
	}
}
