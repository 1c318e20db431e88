/*
 * Raises the player's damage statistic while the ritual is active. Apply adds one serialized
 * StatisticModifier, and Remove takes that same instance off again. Both look the statistics
 * manager up afresh, so neither keeps state between calls.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.Core.Statistics.Data;
using ElleLia.Core.Statistics.Logic;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using System;
using UnityEngine;
using UnityEngine.Localization;

namespace ElleLia.VF.Gods.RitualEffects.Logic
{
    [Serializable]
    public class PlayerDamageModifierRitualEffect : IRitualEffect
    {
        /// <summary>
        /// Defaults to a flat zero so an unconfigured effect changes nothing.
        /// </summary>
        [SerializeField] private StatisticModifier _modifier = new StatisticModifier(0f, isPercentage: false);
        [SerializeField] private LocalizedString _labelLocalizedText;

        /// <summary>
        /// A percentage of 0.2 reads "Player Damage Modifier (+20%)"; a flat 5 reads "(+5)".
        /// </summary>
        private string _groupTitle => "Player Damage Modifier (" + string.Format("+{0}", _modifier.Value * (_modifier.IsPercentage ? 100f : 1f)) + (_modifier.IsPercentage ? "%" : "") + ")";

        private const int DAMAGE_STAT = 196634;

        public string GetLocalizedEffectText()
        {
            if (_labelLocalizedText.IsEmpty)
            {
                return "-";
            }

            // A 0.2 percentage shows as "20%" and a flat 5 as "5".
            string text = (_modifier.IsPercentage ? Mathf.Round(_modifier.Value * 100) : _modifier.Value).ToString() + (_modifier.IsPercentage ? "%" : "");
            return string.Format(_labelLocalizedText.GetLocalizedString(), text);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            // The identifier is wrapped in UintID to find the statistic in the player's manager.
            p_sceneContainer.Project.Player.GetElement<IStatisticsObjectManager>().GetStatistic(new UintID(DAMAGE_STAT)).AddModifier(_modifier);
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            // Passes the same modifier object Apply added, so the statistic can match it and drop
            // it.
            p_sceneContainer.Project.Player.GetElement<IStatisticsObjectManager>().GetStatistic(new UintID(DAMAGE_STAT)).RemoveModifier(_modifier);
        }
    }
}
