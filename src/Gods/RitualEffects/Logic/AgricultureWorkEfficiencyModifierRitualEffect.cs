/*
 * Adds a fixed multiplier to the work efficiency of every farmshed construction while the ritual
 * is active. Apply caches the construction scene manager, listens for newly built constructions
 * and hooks GetModifier into the OnGetMultiplyModifiers callback of each existing farmshed's
 * efficiency controller. The build handler does the same for farmsheds that appear later. Remove
 * detaches the build listener and unhooks every farmshed the manager still returns, relying on the
 * manager that Apply cached.
 */
using UnityEngine;

namespace ElleLia.VF.Gods.RitualEffects.Logic
{
    using ElleLia.Core.Architecture.Data;
    using ElleLia.Helpers;
    using ElleLia.VF.Abilities.Logic;
    using ElleLia.VF.Agriculture.Logic;
    using ElleLia.VF.Construction.Logic;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using ElleLia.VF.Settlement.Logic;
    using UnityEngine.Localization;

    [System.Serializable]
    public class AgricultureWorkEfficiencyModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _efficiencyModifier;
        [SerializeField]
        private LocalizedString _text;
        private IConstructionSceneManager _constructionSceneManager;

        private string _groupTitle => $"Agriculture Work Efficiency Modifier (+{_efficiencyModifier * 100f}%)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            return string.Format(_text.GetLocalizedString(), _efficiencyModifier);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager = p_sceneContainer.GetElement<IConstructionSceneManager>();

            // The build listener is attached before existing farmsheds are hooked, so farmsheds
            // created after Apply are covered too. A delegate list keeps duplicates, so each
            // handler added here needs exactly one matching removal.
            _constructionSceneManager.OnConstructionBuilt += ConstructionBuiltHandler;
            foreach (var l_farmshed in _constructionSceneManager.GetWithImplementer<IFarmshedObjectManager>())
            {
                l_farmshed.EfficiencyController.OnGetMultiplyModifiers += GetModifier;
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager.OnConstructionBuilt -= ConstructionBuiltHandler;
            foreach (var l_farmshed in _constructionSceneManager.GetWithImplementer<IFarmshedObjectManager>())
            {
                l_farmshed.EfficiencyController.OnGetMultiplyModifiers -= GetModifier;
            }
        }

        private void ConstructionBuiltHandler(IConstruction p_construction)
        {
            // Constructions that are not farmsheds are ignored; the pattern match both filters and
            // casts.
            if (p_construction.Implementer is IFarmshedObjectManager farmshed)
            {
                farmshed.EfficiencyController.OnGetMultiplyModifiers += GetModifier;
            }
        }

        private float GetModifier()
        {
            return _efficiencyModifier;
        }
    }
}
