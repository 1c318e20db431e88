using System;
using ElleLia.Helpers;
using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Breeding.Logic
{
    /// <summary>
    /// A husbandry object: a production building whose animals renew their resources on timers.
    /// </summary>
    public interface IHusbandryObjectManager : IProductionBuildingManager
    {
        event Func<float> OnGetAnimalResourceRenewalTimeModifier;

        void RefreshAnimalsRenewalResourcesTimers();
    }

    /// <summary>
    /// A husbandry object, its efficiency and the speed of its animals' renewal timers.
    /// </summary>
    public class HusbandryObjectManager : IHusbandryObjectManager
    {
        public event Func<float> OnGetAnimalResourceRenewalTimeModifier;

        public EfficiencyController EfficiencyController { get; } = new EfficiencyController();

        public float RenewalTimersSpeed { get; private set; } = 1f;

        public void RefreshAnimalsRenewalResourcesTimers()
        {
            RenewalTimersSpeed = 1f + OnGetAnimalResourceRenewalTimeModifier.Sum();
        }
    }
}
