/*
 * Declares three enumerations with no logic; their members take implicit values counting up from 0
 * in the order listed.
 */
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
        Unknown,
        UIDefault,
        UIDefaultFont,
        SpriteDefault,
        MeshDefault,
        ParticleDefault
    }

    public enum BlendMode
    {
        /// <summary>
        /// Normal comes first, so it has the value 0 and is the default of any uninitialized
        /// BlendMode field.
        /// </summary>
        Normal,
        Darken,
        Multiply,
        ColorBurn,
        LinearBurn,
        DarkerColor,
        Lighten,
        Screen,
        ColorDodge,
        LinearDodge,
        LighterColor,
        Overlay,
        SoftLight,
        HardLight,
        VividLight,
        LinearLight,
        PinLight,
        HardMix,
        Difference,
        Exclusion,
        Subtract,
        Divide,
        Hue,
        Saturation,
        Color,
        Luminosity
    }
}
