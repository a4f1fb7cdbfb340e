/*
 * Pairs a material with the settings it was made for. IsEqual compares only those settings, so
 * entries with different Material references still match.
 */
using UnityEngine;

namespace BlendModes
{
	public struct BlendMaterial
	{
		public Material			Material;
		public ObjectType		ObjectType;
		public RenderMode		RenderMode;
		public BlendMode		BlendMode;
		public bool				SelectiveBlending;

		public BlendMaterial ( ObjectType objectType, RenderMode renderMode, BlendMode blendMode, bool selectiveBlending ) {
			// Material starts null because a struct constructor must assign every field.
			this.Material = null;
			this.ObjectType = objectType;
			this.RenderMode = renderMode;
			this.BlendMode = blendMode;
			this.SelectiveBlending = selectiveBlending;
		}

		public bool IsEqual ( BlendMaterial mat ) {
			return	mat.ObjectType == ObjectType && 
					mat.RenderMode == RenderMode &&
					mat.BlendMode == BlendMode &&
					mat.SelectiveBlending == SelectiveBlending;
		}
	}
}
