using System;
using ElleLia.Helpers;

namespace ElleLia.VF.Raids.Logic
{
    /// <summary>
    /// An expedition of a raid sector: its timer, silver reward and warriors' experience.
    /// </summary>
    public class ExpeditionController
    {
        public event Func<float> OnGetTimerSpeedModifier;
        public event Func<float> OnGetSilverRewardMultiplier;
        public event Func<float> OnGetExperienceMultiplier;

        public float TimerSpeed => 1f + OnGetTimerSpeedModifier.Sum();
        public float SilverRewardMultiplier => 1f + OnGetSilverRewardMultiplier.Sum();
        public float ExperienceMultiplier => 1f + OnGetExperienceMultiplier.Sum();
    }
}
