using UnityEngine;
using System.Collections.Generic;

namespace BlendModes
{
	public class BlendModeEffect : MonoBehaviour
	{
		public ObjectType ObjectType;
		public RenderMode RenderMode;
		public bool SelectiveBlending;

		[SerializeField]
		BlendMode blendMode;

		/// <summary>
		/// One material for each combination of the four settings, kept for every effect.
		/// </summary>
		static List<BlendMaterial> blendMaterials = new List<BlendMaterial>();

		/// <summary>
		/// Gives the renderer the material for this mode and the other three settings, made the first
		/// time that combination is asked for and named after the mode.
		/// </summary>
		public BlendMode BlendMode {
			get { return blendMode; }
			set {
				blendMode = value;
				BlendMaterial wanted = new BlendMaterial(ObjectType, RenderMode, blendMode, SelectiveBlending);
				int index = blendMaterials.FindIndex(m => m.IsEqual(wanted));
				if(index < 0) {
					wanted.Material = new Material(GetComponent<Renderer>().material);
					wanted.Material.name = blendMode.ToString();
					blendMaterials.Add(wanted);
					index = blendMaterials.Count - 1;
				}
				GetComponent<Renderer>().material = blendMaterials[index].Material;
			}
		}
	}
}
