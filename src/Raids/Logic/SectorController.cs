using System.Collections.Generic;

namespace ElleLia.VF.Raids.Logic
{
    /// <summary>
    /// A raid sector and its expeditions.
    /// </summary>
    public class SectorController
    {
        public IReadOnlyList<ExpeditionController> Expeditions { get; }

        public SectorController(params ExpeditionController[] p_expeditions)
        {
            Expeditions = p_expeditions;
        }
    }
}
