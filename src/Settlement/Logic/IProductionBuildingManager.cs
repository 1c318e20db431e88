namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// A production building.
    /// </summary>
    public interface IProductionBuildingManager
    {
        EfficiencyController EfficiencyController { get; }
    }

    /// <summary>
    /// A production building and its efficiency.
    /// </summary>
    public class ProductionBuildingManager : IProductionBuildingManager
    {
        public EfficiencyController EfficiencyController { get; } = new EfficiencyController();
    }
}
