/*
 * Adds a modifier to settler consumption while the ritual is active. Apply hooks GetModifier into
 * the consumption scene manager's OnGetConsumptionModifiers callback. Remove unhooks it, using the
 * manager that Apply cached.
 */
using UnityEngine;

namespace ElleLia.VF.Settlement.RitualEffects.Logic
{
    using ElleLia.Core.Architecture.Data;
    using ElleLia.Helpers;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using ElleLia.VF.Settlement.Logic;
    using UnityEngine.Localization;

    [System.Serializable]
    public class SettlersConsumptionModifierRitualEffect : IRitualEffect
    {
        /// <summary>
        /// Limited in the inspector to the range -1 to 0; for example, -0.25 gives the label "(-25%
        /// to consumed goods)".
        /// </summary>
        [SerializeField][Range(-1f, 0f)]
        private float _modifier;
        [SerializeField]
        private LocalizedString _text;
        private ISettlersConsumptionSceneManager _consumptionSceneManager;
        private string _groupTitle => $"Settlers Consumption Modifier ({_modifier * 100f}% to consumed goods)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            // Rounds to a whole percentage and keeps the sign; for example, -0.25 becomes -25.
            return string.Format(_text.GetLocalizedString(), Mathf.Round(_modifier * 100f));
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _consumptionSceneManager = p_sceneContainer.GetElement<ISettlersConsumptionSceneManager>();
            _consumptionSceneManager.OnGetConsumptionModifiers += GetModifier;
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _consumptionSceneManager.OnGetConsumptionModifiers -= GetModifier;
        }

        private float GetModifier()
        {
            return _modifier;
        }
    }
}
