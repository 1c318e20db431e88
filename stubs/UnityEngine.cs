// A plain stand-in for the Unity engine's attributes, Mathf and ScriptableObject; Unity is not on these machines.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Marks a non-public field that Unity serializes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    /// <summary>
    /// The inspector's slider range of a field.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float p_min, float p_max)
        {
        }
    }

    /// <summary>
    /// Float maths; rounding is to even at a half, as Unity's.
    /// </summary>
    public static class Mathf
    {
        public static float Round(float p_value)
        {
            return MathF.Round(p_value);
        }

        public static int RoundToInt(float p_value)
        {
            return (int)MathF.Round(p_value);
        }
    }

    /// <summary>
    /// Base class of the data assets of a project.
    /// </summary>
    public class ScriptableObject
    {
    }
}
