using System.Collections.Generic;

namespace ElleLia.VF.Raids.Logic
{
    /// <summary>
    /// The scene's raid sectors.
    /// </summary>
    public interface IRaidsSceneManager
    {
        IReadOnlyList<SectorController> Sectors { get; }
    }

    /// <summary>
    /// Holds the scene's raid sectors.
    /// </summary>
    public class RaidsSceneManager : IRaidsSceneManager
    {
        public IReadOnlyList<SectorController> Sectors { get; }

        public RaidsSceneManager(params SectorController[] p_sectors)
        {
            Sectors = p_sectors;
        }
    }
}
