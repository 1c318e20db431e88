using System;
using ElleLia.Helpers;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// A building's work efficiency, raised by multiply modifiers.
    /// </summary>
    public class EfficiencyController
    {
        public event Func<float> OnGetMultiplyModifiers;

        public float Efficiency => 1f + OnGetMultiplyModifiers.Sum();
    }
}
