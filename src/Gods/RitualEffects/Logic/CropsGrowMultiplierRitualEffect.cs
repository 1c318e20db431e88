/*
 * Registers a crop growth multiplier with the agriculture scene manager for the chosen god while
 * the ritual is active. Unlike the other effects, it keeps no field. Both Apply and Remove look up
 * the manager through the container's project, player and scene. The multiplier is stored under
 * the god, so Remove needs only the god to undo it.
 */
using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Gods.Data;
using ElleLia.VF.Gods.Logic;
using UnityEngine;
using ElleLia.VF.Agriculture.Logic;
using UnityEngine.Localization;

namespace ElleLia.VF.Gods.RitualEffects.Logic
{
    [System.Serializable]
    internal class CropsGrowMultiplierRitualEffect : IRitualEffect
    {
        [SerializeField] private float _multiplier;
        [SerializeField] private LocalizedString _labelLocalizedText;
        /// <summary>
        /// The label shows the plain factor; for example, 1.5 gives "(1.5)". This field has no
        /// Range limit.
        /// </summary>
        private string _groupTitle => $"Crops Grow Multiplier ({_multiplier})";

        public string GetLocalizedEffectText()
        {
            if (_labelLocalizedText.IsEmpty)
                return "-";
            
            return string.Format(_labelLocalizedText.GetLocalizedString(), _multiplier);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            IAgricultureSceneManager l_agricultureSceneManager = p_sceneContainer.Project.Player.Scene.GetElement<IAgricultureSceneManager>();
            l_agricultureSceneManager.AddGrowMultiplier(p_selectedGod, _multiplier);
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            IAgricultureSceneManager l_agricultureSceneManager = p_sceneContainer.Project.Player.Scene.GetElement<IAgricultureSceneManager>();
            l_agricultureSceneManager.RemoveGrowMultiplier(p_selectedGod);
        }
    }
}
