using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Architecture.Data;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// The statistics of one object, by id.
    /// </summary>
    public interface IStatisticsObjectManager
    {
        Statistic GetStatistic(UintID p_id);
    }

    /// <summary>
    /// Holds an object's statistics from their base values; an unknown id throws KeyNotFoundException.
    /// </summary>
    public class StatisticsObjectManager : IStatisticsObjectManager
    {
        private readonly Dictionary<UintID, Statistic> _statistics;

        public StatisticsObjectManager(IDictionary<UintID, float> p_baseValues)
        {
            _statistics = p_baseValues.ToDictionary(p_pair => p_pair.Key, p_pair => new Statistic(p_pair.Value));
        }

        public Statistic GetStatistic(UintID p_id)
        {
            return _statistics[p_id];
        }
    }
}
