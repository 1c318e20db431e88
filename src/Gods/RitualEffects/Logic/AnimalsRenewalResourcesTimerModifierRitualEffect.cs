/*
 * Changes the resource renewal timers of animals in husbandry constructions while the ritual is
 * active. Apply caches the construction scene manager, adds GetTimeModifier to each existing
 * husbandry's OnGetAnimalResourceRenewalTimeModifier callback and then listens for new
 * constructions; Remove reverses both steps. Unlike the efficiency effects, every change of
 * subscription is followed by RefreshAnimalsRenewalResourcesTimers, so the timers are recomputed
 * against the current set of modifiers.
 */
using UnityEngine;

namespace ElleLia.VF.Gods.RitualEffects.Logic
{
    using ElleLia.Core.Architecture.Data;
    using ElleLia.Helpers;
    using ElleLia.VF.Breeding.Logic;
    using ElleLia.VF.Construction.Logic;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using UnityEngine.Localization;

    [System.Serializable]
    public class AnimalsRenewalResourcesTimerModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _timeModifier;
        [SerializeField]
        private LocalizedString _text;
        private IConstructionSceneManager _constructionsSceneManager;

        private string _groupTitle => $"Animals Renewal Resources Timer Modifier (+{_timeModifier * 100f}% time speed)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            // Shows the modifier as a rounded whole percentage; for example, 0.15 becomes 15.
            return string.Format(_text.GetLocalizedString(), Mathf.Round(_timeModifier * 100f));
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionsSceneManager = p_sceneContainer.GetElement<IConstructionSceneManager>();
            foreach (var l_husbandry in _constructionsSceneManager.GetWithImplementer<IHusbandryObjectManager>())
            {
                l_husbandry.OnGetAnimalResourceRenewalTimeModifier += GetTimeModifier;
                // The refresh comes only after the handler is attached, so the recomputation
                // includes this effect's modifier.
                l_husbandry.RefreshAnimalsRenewalResourcesTimers();
            }
            _constructionsSceneManager.OnConstructionBuilt += ConstructionBuiltHandler;
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionsSceneManager.OnConstructionBuilt -= ConstructionBuiltHandler;
            foreach (var l_husbandry in _constructionsSceneManager.GetWithImplementer<IHusbandryObjectManager>())
            {
                l_husbandry.OnGetAnimalResourceRenewalTimeModifier -= GetTimeModifier;
                // Refreshing after detaching lets the timers return to their values without this
                // modifier.
                l_husbandry.RefreshAnimalsRenewalResourcesTimers();
            }
        }

        private void ConstructionBuiltHandler(IConstruction p_construction)
        {
            if (p_construction.Implementer is IHusbandryObjectManager husbandry)
            {
                husbandry.OnGetAnimalResourceRenewalTimeModifier += GetTimeModifier;
                // Newly built husbandries get the same order as existing ones: hook first, then
                // refresh.
                husbandry.RefreshAnimalsRenewalResourcesTimers();
            }
        }

        private float GetTimeModifier()
        {
            return _timeModifier;
        }
    }
}
