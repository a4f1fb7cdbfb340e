/*
 * Copies the picker's static blend mode onto this object's BlendModeEffect each frame, assigning
 * only when they differ.
 */
using UnityEngine;

namespace BlendModes
{
	public class DemoObject : MonoBehaviour
	{
		BlendModeEffect blendModeEffect;

		void Awake() {
			blendModeEffect = GetComponent<BlendModeEffect>();
		}

		// Update is called once per frame
		void Update () {
			if(DemoBlendModePicker.SelectedBlendMode != blendModeEffect.BlendMode) {
				blendModeEffect.BlendMode = DemoBlendModePicker.SelectedBlendMode;
			}
		}
	}
}
