/*
 * A flat or percentage statistic change whose two private fields are serialized, so JsonUtility
 * fills them by their field names.
 */
using System;
using UnityEngine;

namespace ElleLia.Core.Statistics.Data
{
    /// <summary>
    /// A flat or percentage change to a statistic.
    /// </summary>
    [Serializable]
    public class StatisticModifier
    {
        [SerializeField]
        private float _value;
        /// <summary>
        /// Left out of the JSON, this stays false and the modifier is flat.
        /// </summary>
        [SerializeField]
        private bool _isPercentage;

        public float Value => _value;
        public bool IsPercentage => _isPercentage;

        public StatisticModifier(float p_value, bool isPercentage)
        {
            _value = p_value;
            _isPercentage = isPercentage;
        }
    }
}
