/*
 * Adds a fixed multiplier to the work efficiency of production buildings while the ritual is
 * active, leaving out any building that is also a husbandry object manager. Apply caches the
 * construction scene manager, listens for new constructions and hooks GetMultiplyModifier into
 * each eligible building's efficiency controller. The build handler applies the same filter to
 * buildings built later. Remove detaches the listener and unhooks the same filtered set, relying
 * on the manager that Apply cached.
 */
using UnityEngine;

namespace ElleLia.VF.Settlement.RitualEffects.Logic
{
    using ElleLia.Core.Architecture.Data;
    using ElleLia.Helpers;
    using ElleLia.VF.Agriculture.Logic;
    using ElleLia.VF.Breeding.Logic;
    using ElleLia.VF.Construction.Logic;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using ElleLia.VF.Settlement.Logic;
    using UnityEngine.Localization;

    [System.Serializable]
    public class ProductionWorkEfficiencyModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _efficiencyModifier;
        [SerializeField]
        private LocalizedString _text;
        private IConstructionSceneManager _constructionSceneManager;

        private string _groupTitle => $"Production Work Efficiency Modifier ({_efficiencyModifier * 100f}%)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            return string.Format(_text.GetLocalizedString(), _efficiencyModifier);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager = p_sceneContainer.GetElement<IConstructionSceneManager>();

            _constructionSceneManager.OnConstructionBuilt += ConstructionBuiltHandler;
            foreach (var l_productionBuilding in _constructionSceneManager.GetWithImplementer<IProductionBuildingManager>())
            {
                // Buildings that are also husbandry managers are skipped. The same test is
                // repeated in Remove and in the build handler. If the three drift apart, Remove
                // would leave handlers attached or try to detach ones that were never added.
                if (l_productionBuilding is IHusbandryObjectManager)
                    continue;
                
                l_productionBuilding.EfficiencyController.OnGetMultiplyModifiers += GetMultiplyModifier;
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _constructionSceneManager.OnConstructionBuilt -= ConstructionBuiltHandler;
            foreach (var l_productionBuilding in _constructionSceneManager.GetWithImplementer<IProductionBuildingManager>())
            {
                if (l_productionBuilding is IHusbandryObjectManager)
                    continue;
                
                l_productionBuilding.EfficiencyController.OnGetMultiplyModifiers -= GetMultiplyModifier;
            }
        }

        private void ConstructionBuiltHandler(IConstruction p_construction)
        {
            // Both checks read the same Implementer: it must be a production building and must not
            // be a husbandry manager. For example, a building that implements both interfaces gets
            // nothing.
            if (p_construction.Implementer is IProductionBuildingManager productionBuilding 
                && p_construction.Implementer is not IHusbandryObjectManager)
            {
                productionBuilding.EfficiencyController.OnGetMultiplyModifiers += GetMultiplyModifier;
            }
        }

        private float GetMultiplyModifier()
        {
            return _efficiencyModifier;
        }
    }
}
