/*
 * Feeds a share of each tax collection back through ModifyTaxes while the ritual is active. Apply
 * caches the taxes scene manager and listens for OnTaxCollected. Each collection then triggers a
 * second ModifyTaxes call, and Remove stops listening through the cached manager.
 */
using UnityEngine;

namespace ElleLia.VF.Settlement.RitualEffects.Logic
{
    using ElleLia.Core.Architecture.Data;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using ElleLia.VF.Settlement.Logic;
    using UnityEngine.Localization;

    [System.Serializable]
    public class SilverFromTaxesModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _taxModifier;
        [SerializeField]
        private LocalizedString _text;
        private ITaxesSceneManager _taxesSceneManager;

        private string _groupTitle => $"Silver From Taxes Modifier ({_taxModifier * 100f}%)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            return string.Format(_text.GetLocalizedString(), Mathf.Round(_taxModifier * 100f));
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _taxesSceneManager = p_sceneContainer.GetElement<ITaxesSceneManager>();
            _taxesSceneManager.OnTaxCollected += TaxCollectedHandler;
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _taxesSceneManager.OnTaxCollected -= TaxCollectedHandler;
        }

        private void TaxCollectedHandler(int p_taxCollected)
        {
            // The extra amount is the collected tax times the modifier, rounded to an int. For
            // example, 37 collected with 0.1 gives 3.7, so 4 is passed; small collections can
            // round to 0.
            _taxesSceneManager.ModifyTaxes(Mathf.RoundToInt(p_taxCollected * _taxModifier));
        }
    }
}
