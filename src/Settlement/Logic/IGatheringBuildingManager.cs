namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// A gathering building.
    /// </summary>
    public interface IGatheringBuildingManager
    {
        EfficiencyController EfficiencyController { get; }
    }

    /// <summary>
    /// A gathering building and its efficiency.
    /// </summary>
    public class GatheringBuildingManager : IGatheringBuildingManager
    {
        public EfficiencyController EfficiencyController { get; } = new EfficiencyController();
    }
}
