/*
 * Grants raid bonuses during a ritual. Each of the three effects exposes one inspector-set
 * fraction to raid expeditions by subscribing a getter to an expedition event: boat timer speed,
 * silver reward multiplier or experience multiplier. Apply fetches the raids scene manager from
 * the scene container, caches it, and subscribes in every expedition of every sector. Remove walks
 * the cached manager again and unsubscribes the same method. Apply must therefore run before
 * Remove on the same instance, and each call touches only the expeditions listed at that moment.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using System;
using UnityEngine;
using UnityEngine.Localization;
using ElleLia.VF.Raids.Logic;

namespace ElleLia.VF.Gods.RitualEffects.Logic
{
    [Serializable]
    public class RaidsTimeModifierRitualEffect : IRitualEffect
    {
        /// <summary>
        /// Inspector slider limited to 0..1; the getter hands this fraction to expeditions
        /// unchanged, for example 0.25.
        /// </summary>
        [SerializeField, Range(0, 1f)] private float _speedModifier;
        [SerializeField] private LocalizedString _text;

        /// <summary>
        /// Set only in Apply; Remove reads it, so calling Remove first throws a
        /// NullReferenceException on the null field.
        /// </summary>
        private IRaidsSceneManager _raidsSceneManager;

        /// <summary>
        /// Label for the effect: 0.25 reads "Raids Time Modifier (+25% boat speed)".
        /// </summary>
        private string _groupTitle => string.Format("Raids Time Modifier (+{0}% boat speed)", _speedModifier * 100);

        public string GetLocalizedEffectText()
        {
            // An unset localized string yields a dash instead of a lookup.
            if (_text.IsEmpty)
            {
                return "-";
            }

            // The raw fraction fills the placeholder, so 0.25 is formatted as 0.25, not 25.
            return string.Format(_text.GetLocalizedString(), _speedModifier);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _raidsSceneManager = p_sceneContainer.GetElement<IRaidsSceneManager>();

            foreach (SectorController sectorController in _raidsSceneManager.Sectors)
            {
                foreach (ExpeditionController expeditionController in sectorController.Expeditions)
                {
                    // A method-group delegate on the same instance compares equal to the one built
                    // in Remove, so -= finds it; calling Apply twice subscribes twice and needs
                    // two Removes.
                    expeditionController.OnGetTimerSpeedModifier += GetTimerSpeedModifier;
                }
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            foreach (SectorController sectorController in _raidsSceneManager.Sectors)
            {
                foreach (ExpeditionController expeditionController in sectorController.Expeditions)
                {
                    expeditionController.OnGetTimerSpeedModifier -= GetTimerSpeedModifier;
                }
            }
        }

        private float GetTimerSpeedModifier() => _speedModifier;
    }

    [Serializable]
    public class SilverFromRaidsModifierRitualEffect : IRitualEffect
    {
        [SerializeField, Range(0, 1f)] private float _silverModifier;
        [SerializeField] private LocalizedString _text;


        private IRaidsSceneManager _raidsSceneManager;

        private string _groupTitle => string.Format("Silver From Raids Modifier (+{0}%)", _silverModifier * 100);

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
            {
                return "-";
            }

            // Converted to a whole percentage before formatting: 0.15 becomes Mathf.Round(15) =
            // 15.
            return string.Format(_text.GetLocalizedString(), Mathf.Round(_silverModifier * 100));
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _raidsSceneManager = p_sceneContainer.GetElement<IRaidsSceneManager>();
            foreach (SectorController sectorController in _raidsSceneManager.Sectors)
            {
                foreach (ExpeditionController expeditionController in sectorController.Expeditions)
                {
                    // Hooks the silver reward multiplier query, answered by GetSilverModifier.
                    expeditionController.OnGetSilverRewardMultiplier += GetSilverModifier;
                }
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            foreach (SectorController sectorController in _raidsSceneManager.Sectors)
            {
                foreach (ExpeditionController expeditionController in sectorController.Expeditions)
                {
                    expeditionController.OnGetSilverRewardMultiplier -= GetSilverModifier;
                }
            }

        }

        private float GetSilverModifier() => _silverModifier;
    }

    [Serializable]
    public class WarriorExpFromRaidsModifierRitualEffect : IRitualEffect
    {
        [SerializeField, Range(0, 1f)] private float _experienceModifier;
        [SerializeField] private LocalizedString _text;


        private IRaidsSceneManager _raidsSceneManager;

        /// <summary>
        /// No plus sign in this title: 0.5 reads "Warrior Experience From Raids Modifier (50%)".
        /// </summary>
        private string _groupTitle => string.Format("Warrior Experience From Raids Modifier ({0}%)", _experienceModifier * 100);

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
            {
                return "-";
            }

            // 0.5 becomes the whole number 50 before it fills the placeholder.
            return string.Format(_text.GetLocalizedString(), Mathf.Round(_experienceModifier * 100));
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _raidsSceneManager = p_sceneContainer.GetElement<IRaidsSceneManager>();
            foreach (SectorController sectorController in _raidsSceneManager.Sectors)
            {
                foreach (ExpeditionController expeditionController in sectorController.Expeditions)
                {
                    expeditionController.OnGetExperienceMultiplier += GetExperienceModifier;
                }
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            foreach (SectorController sectorController in _raidsSceneManager.Sectors)
            {
                foreach (ExpeditionController expeditionController in sectorController.Expeditions)
                {
                    // Unsubscribes only the expeditions present now; any added to a sector after
                    // Apply were never subscribed.
                    expeditionController.OnGetExperienceMultiplier -= GetExperienceModifier;
                }
            }
        }

        private float GetExperienceModifier() => _experienceModifier;
    }
}
