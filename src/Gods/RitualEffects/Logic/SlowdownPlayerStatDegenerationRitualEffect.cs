/*
 * Slows the player's nutrition, hydration and rest degeneration and the dirtiness increment by
 * adding one shared modifier to all four statistics. Apply caches the player's statistics manager.
 * Remove uses that cache to detach the same modifier from the same four statistics. Remove must
 * therefore follow Apply on the same instance.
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
    public class SlowdownPlayerStatDegenerationRitualEffect : IRitualEffect
    {
        /// <summary>
        /// Defaults to a zero percentage, unlike the flat default of the other player effects.
        /// </summary>
        [SerializeField] private StatisticModifier _modifier = new StatisticModifier(0f, isPercentage: true);
        [SerializeField] private LocalizedString _labelLocalizedText;

        private string _groupTitle => "Slow down Player Statistics Degeneration (" + string.Format("+{0}", _modifier.Value * (_modifier.IsPercentage ? 100f : 1f)) + (_modifier.IsPercentage ? "%" : "") + ")";

        /// <summary>
        /// Identifiers of the four statistics, each wrapped in UintID for lookup; Apply and Remove
        /// must list the same set.
        /// </summary>
        private const int NUTRITION_DEGENERATION_STAT = 196622;
        private const int HYDRATION_DEGENERATION_STAT = 196624;
        private const int REST_DEGENERATION_STAT = 196628;
        private const int DIRTINESS_INCREMENT_STAT = 196643;
        /// <summary>
        /// Filled by Apply; Remove throws a NullReferenceException if it runs first.
        /// </summary>
        private IStatisticsObjectManager _statisticsManager;

        public string GetLocalizedEffectText()
        {
            if (_labelLocalizedText.IsEmpty)
            {
                return "-";
            }

            // A percentage of 0.3 becomes "30%"; a flat 2 stays "2".
            string text = (_modifier.IsPercentage ? Mathf.Round(_modifier.Value * 100) : _modifier.Value).ToString() + (_modifier.IsPercentage ? "%" : "");

            return string.Format(_labelLocalizedText.GetLocalizedString(), text);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _statisticsManager = p_sceneContainer.Project.Player.GetElement<IStatisticsObjectManager>();
            // The single modifier object is added to each statistic, so removing it later needs
            // that identical object for each one.
            _statisticsManager.GetStatistic(new UintID(NUTRITION_DEGENERATION_STAT)).AddModifier(_modifier);
            _statisticsManager.GetStatistic(new UintID(HYDRATION_DEGENERATION_STAT)).AddModifier(_modifier);
            _statisticsManager.GetStatistic(new UintID(REST_DEGENERATION_STAT)).AddModifier(_modifier);
            _statisticsManager.GetStatistic(new UintID(DIRTINESS_INCREMENT_STAT)).AddModifier(_modifier);
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            // Detaches the modifier from the four statistics Apply changed, using the cached
            // manager rather than a fresh lookup.
            _statisticsManager.GetStatistic(new UintID(NUTRITION_DEGENERATION_STAT)).RemoveModifier(_modifier);
            _statisticsManager.GetStatistic(new UintID(HYDRATION_DEGENERATION_STAT)).RemoveModifier(_modifier);
            _statisticsManager.GetStatistic(new UintID(REST_DEGENERATION_STAT)).RemoveModifier(_modifier);
            _statisticsManager.GetStatistic(new UintID(DIRTINESS_INCREMENT_STAT)).RemoveModifier(_modifier);
        }
    }
}
