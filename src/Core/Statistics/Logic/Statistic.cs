/*
 * Computes a statistic's value afresh on each read from a fixed base and a list of modifiers, so
 * adding or removing one shows on the next read.
 */
using System.Collections.Generic;
using System.Linq;
using ElleLia.Core.Statistics.Data;

namespace ElleLia.Core.Statistics.Logic
{
    /// <summary>
    /// A statistic of an object: its base value changed by the modifiers added to it.
    /// </summary>
    public class Statistic
    {
        private readonly float _baseValue;
        private readonly List<StatisticModifier> _modifiers = new List<StatisticModifier>();

        /// <summary>
        /// Flat modifiers add to the base, then the percentages sum into one factor: base 10, flat
        /// 2, percentages 0.5 and 0.25 give 12 × 1.75 = 21.
        /// </summary>
        public float Value => (_baseValue + _modifiers.Where(p_modifier => !p_modifier.IsPercentage).Sum(p_modifier => p_modifier.Value))
            * (1f + _modifiers.Where(p_modifier => p_modifier.IsPercentage).Sum(p_modifier => p_modifier.Value));

        public Statistic(float p_baseValue)
        {
            _baseValue = p_baseValue;
        }

        public void AddModifier(StatisticModifier p_modifier)
        {
            _modifiers.Add(p_modifier);
        }

        public void RemoveModifier(StatisticModifier p_modifier)
        {
            _modifiers.Remove(p_modifier);
        }
    }
}
