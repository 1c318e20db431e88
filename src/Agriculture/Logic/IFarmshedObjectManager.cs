using ElleLia.VF.Settlement.Logic;

namespace ElleLia.VF.Agriculture.Logic
{
    /// <summary>
    /// A farmshed.
    /// </summary>
    public interface IFarmshedObjectManager
    {
        EfficiencyController EfficiencyController { get; }
    }

    /// <summary>
    /// A farmshed and its work efficiency.
    /// </summary>
    public class FarmshedObjectManager : IFarmshedObjectManager
    {
        public EfficiencyController EfficiencyController { get; } = new EfficiencyController();
    }
}
