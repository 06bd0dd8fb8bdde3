using UnityEngine;

namespace BRAVANIA
{
    /// <summary>
    /// The rim light a role's materials get (_RimColor, _RimScale, _RimPower): Default for
    /// monsters, Present for heroes and bosses, Hurt for the short flash of a hit.
    /// </summary>
    public class RimConfig
    {
        public Vector4 RimColor;
        public float RimScale;
        public float RimPower;

        public RimConfig(Vector4 color, float scale, float power)
        {
            RimColor = color;
            RimScale = scale;
            RimPower = power;
        }

        public static readonly RimConfig Default = new RimConfig(new Vector4(0f, 0f, 0f, 0f), 0f, 1f);
        public static readonly RimConfig Present = new RimConfig(new Vector4(0.5f, 0.5f, 0.5f, 1f), 1f, 2f);
        public static readonly RimConfig Hurt = new RimConfig(new Vector4(1f, 0f, 0f, 1f), 2f, 1f);
    }
}
