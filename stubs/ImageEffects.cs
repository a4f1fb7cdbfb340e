// Stand-in for the engine's standard assets: the image effect that the scripts turn on and off; nothing is rendered.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour {}
}
