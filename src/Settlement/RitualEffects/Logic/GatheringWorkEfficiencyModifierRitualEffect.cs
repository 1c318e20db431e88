/*
 * Adds a fixed multiplier to the work efficiency of gathering buildings while the ritual is
 * active. Apply caches the construction scene manager, listens for new constructions and adds
 * GetModifier to the OnGetMultiplyModifiers callback of each existing gathering building's
 * efficiency controller. The build handler covers buildings that appear later. Remove detaches the
 * build listener and then unhooks every gathering building the manager returns, so it must run
 * after Apply on the same instance.
 */
using UnityEngine;

namespace ElleLia.VF.Settlement.RitualEffects.Logic
{
    using ElleLia.Core.Architecture.Data;
    using ElleLia.Helpers;
    using ElleLia.VF.Agriculture.Logic;
    using ElleLia.VF.Construction.Logic;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using ElleLia.VF.Settlement.Logic;
    using UnityEngine.Localization;

    [System.Serializable]
    public class GatheringWorkEfficiencyModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _efficiencyModifier;
        [SerializeField]
        private LocalizedString _text;
        private IConstructionSceneManager _constructionSceneManager;

        /// <summary>
        /// Unlike the agriculture and husbandry labels, this one has no plus sign; for example, 0.3
        /// gives "(30%)".
        /// </summary>
        private string _groupTitle => $"Gathering Work Efficiency Modifier ({_efficiencyModifier * 100f}%)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            return string.Format(_text.GetLocalizedString(), _efficiencyModifier);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager = p_sceneContainer.GetElement<IConstructionSceneManager>();

            // Each += here and in the build handler needs exactly one matching -= in Remove.
            // Delegate lists keep duplicates, so a second Apply without a Remove would add the
            // modifier twice.
            _constructionSceneManager.OnConstructionBuilt += ConstructionBuiltHandler;
            foreach (var l_gatheringBuilding in _constructionSceneManager.GetWithImplementer<IGatheringBuildingManager>())
            {
                l_gatheringBuilding.EfficiencyController.OnGetMultiplyModifiers += GetModifier;
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager.OnConstructionBuilt -= ConstructionBuiltHandler;
            foreach (var l_gatheringBuilding in _constructionSceneManager.GetWithImplementer<IGatheringBuildingManager>())
            {
                l_gatheringBuilding.EfficiencyController.OnGetMultiplyModifiers -= GetModifier;
            }
        }

        private void ConstructionBuiltHandler(IConstruction p_construction)
        {
            if (p_construction.Implementer is IGatheringBuildingManager gatheringBuilding)
            {
                gatheringBuilding.EfficiencyController.OnGetMultiplyModifiers += GetModifier;
            }
        }

        private float GetModifier()
        {
            return _efficiencyModifier;
        }
    }
}
