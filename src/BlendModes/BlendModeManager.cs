using UnityEngine;

namespace BlendModes
{
    public enum RenderMode
    {
        Grab,
        UnifiedGrab,
        Framebuffer
    }

    public enum ObjectType
    {
        /// <summary>
        /// Unknown comes first, so it is the default value.
        /// </summary>
        Unknown,
        UIDefault,
        UIDefaultFont,
        SpriteDefault,
        MeshDefault,
        ParticleDefault
    }
}
