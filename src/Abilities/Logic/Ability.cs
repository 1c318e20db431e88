using System;
using ElleLia.Helpers;

namespace ElleLia.VF.Abilities.Logic
{
    /// <summary>
    /// An ability of the settlement, which gains experience from tasks.
    /// </summary>
    public class Ability
    {
        public event Func<float> OnGetTaskExperienceMultiplier;

        public float TaskExperienceMultiplier => 1f + OnGetTaskExperienceMultiplier.Sum();
    }
}
