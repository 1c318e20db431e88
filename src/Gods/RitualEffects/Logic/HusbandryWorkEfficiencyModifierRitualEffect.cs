/*
 * Adds a fixed multiplier to the work efficiency of husbandry constructions while the ritual is
 * active. Apply caches the construction scene manager, listens for new constructions and hooks
 * GetModifier into the OnGetMultiplyModifiers callback of each existing husbandry's efficiency
 * controller. The build handler hooks husbandries that appear later. Remove detaches the build
 * listener and unhooks every husbandry the manager currently returns, using the manager that Apply
 * cached.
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
    public class HusbandryWorkEfficiencyModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _efficiencyModifier;
        [SerializeField]
        private LocalizedString _text;
        private IConstructionSceneManager _constructionSceneManager;

        private string _groupTitle => $"Husbandry Work Efficiency Modifier (+{_efficiencyModifier * 100f}%)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            // The raw fraction fills the placeholder; for example, 0.1 is passed as 0.1, not 10.
            return string.Format(_text.GetLocalizedString(), _efficiencyModifier);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager = p_sceneContainer.GetElement<IConstructionSceneManager>();

            // The build listener is attached before the loop, so no husbandry built afterwards is
            // missed. Remove detaches it first, so nothing new is hooked while the others are
            // being unhooked.
            _constructionSceneManager.OnConstructionBuilt += ConstructionBuiltHandler;
            foreach (var l_husbandry in _constructionSceneManager.GetWithImplementer<IHusbandryObjectManager>())
            {
                l_husbandry.EfficiencyController.OnGetMultiplyModifiers += GetModifier;
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager.OnConstructionBuilt -= ConstructionBuiltHandler;
            foreach (var l_husbandry in _constructionSceneManager.GetWithImplementer<IHusbandryObjectManager>())
            {
                l_husbandry.EfficiencyController.OnGetMultiplyModifiers -= GetModifier;
            }
        }

        private void ConstructionBuiltHandler(IConstruction p_construction)
        {
            // Only husbandry implementers receive the modifier; every other construction passes
            // through untouched.
            if (p_construction.Implementer is IHusbandryObjectManager husbandry)
            {
                husbandry.EfficiencyController.OnGetMultiplyModifiers += GetModifier;
            }
        }

        private float GetModifier()
        {
            return _efficiencyModifier;
        }
    }
}
