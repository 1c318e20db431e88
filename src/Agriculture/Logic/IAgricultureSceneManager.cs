using System.Collections.Generic;
using System.Linq;

namespace ElleLia.VF.Agriculture.Logic
{
    /// <summary>
    /// The scene's crops.
    /// </summary>
    public interface IAgricultureSceneManager
    {
        void AddGrowMultiplier(object p_source, float p_multiplier);

        void RemoveGrowMultiplier(object p_source);
    }

    /// <summary>
    /// Keeps one crops grow multiplier per source; the crops grow by their product.
    /// </summary>
    public class AgricultureSceneManager : IAgricultureSceneManager
    {
        private readonly Dictionary<object, float> _growMultipliers = new Dictionary<object, float>();

        public float GrowMultiplier => _growMultipliers.Values.Aggregate(1f, (p_product, p_multiplier) => p_product * p_multiplier);

        public void AddGrowMultiplier(object p_source, float p_multiplier)
        {
            _growMultipliers[p_source] = p_multiplier;
        }

        public void RemoveGrowMultiplier(object p_source)
        {
            _growMultipliers.Remove(p_source);
        }
    }
}
