/*
 * Raises the player's inventory weight capacity statistic by adding the serialized modifier on
 * Apply and removing the same instance on Remove, with no state cached between the two.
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
    class PlayerIncreaseCapacityRitualEffect : IRitualEffect
    {
        /// <summary>
        /// Defaults to a flat zero so an unconfigured effect changes nothing.
        /// </summary>
        [SerializeField] private StatisticModifier _modifier = new StatisticModifier(0f, isPercentage: false);
        [SerializeField] private LocalizedString _labelLocalizedText;

        /// <summary>
        /// The title scales percentages: 0.2 shows as "+20%".
        /// </summary>
        private string _groupTitle => "Player Increase Capacity (" + string.Format("+{0}", _modifier.Value * (_modifier.IsPercentage ? 100f : 1f)) + (_modifier.IsPercentage ? "%" : "") + ")";

        private const int INVENTORY_MAX_WEIGHT_STAT = 196614;

        public string GetLocalizedEffectText()
        {
            if (_labelLocalizedText.IsEmpty)
            {
                return "-";
            }

            // Here the value is not scaled, so a percentage of 0.2 fills the placeholder as "0.2%"
            // and a flat 10 as "10".
            string text = _modifier.Value.ToString() + (_modifier.IsPercentage ? "%" : "");

            return string.Format(_labelLocalizedText.GetLocalizedString(), text);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            p_sceneContainer.Project.Player.GetElement<IStatisticsObjectManager>().GetStatistic(new UintID(INVENTORY_MAX_WEIGHT_STAT)).AddModifier(_modifier);
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            // Removes the exact modifier instance added in Apply, found again through a fresh
            // lookup of the player's statistic.
            p_sceneContainer.Project.Player.GetElement<IStatisticsObjectManager>().GetStatistic(new UintID(INVENTORY_MAX_WEIGHT_STAT)).RemoveModifier(_modifier);
        }
    }
}
