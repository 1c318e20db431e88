using System;
using ElleLia.Helpers;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// What the settlers consume.
    /// </summary>
    public interface ISettlersConsumptionSceneManager
    {
        event Func<float> OnGetConsumptionModifiers;
    }

    /// <summary>
    /// The settlers' consumption, changed by its modifiers when it is read.
    /// </summary>
    public class SettlersConsumptionSceneManager : ISettlersConsumptionSceneManager
    {
        public event Func<float> OnGetConsumptionModifiers;

        public float ConsumptionMultiplier => 1f + OnGetConsumptionModifiers.Sum();
    }
}
