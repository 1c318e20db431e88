/*
 * Changes how long settlers take to appear while the ritual is active. Apply caches the settlers
 * scene manager, adds GetTimeModifier to its appearing controller's OnGetAppearTimeModifier
 * callback and then calls RefreshTimeMultiplier. Remove detaches the handler and refreshes again,
 * so the controller's time multiplier is recomputed each time the set of modifiers changes.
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
    public class SettlersAppearTimeModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _timeModifier;
        [SerializeField]
        private LocalizedString _text;
        private ISettlersSceneManager _settlersSceneManager;

        private string _groupTitle=> $"Settlers Appear Time Modifier ({_timeModifier * 100f}%)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";
            
            // Shows the modifier as a rounded whole percentage; for example, 0.2 becomes 20.
            return string.Format(_text.GetLocalizedString(), Mathf.Round(_timeModifier * 100f));
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _settlersSceneManager = p_sceneContainer.GetElement<ISettlersSceneManager>();
            _settlersSceneManager.AppearingController.OnGetAppearTimeModifier += GetTimeModifier;
            // The refresh must follow the subscription; calling it first would recompute the
            // multiplier without this modifier.
            _settlersSceneManager.AppearingController.RefreshTimeMultiplier();
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _settlersSceneManager.AppearingController.OnGetAppearTimeModifier -= GetTimeModifier;
            _settlersSceneManager.AppearingController.RefreshTimeMultiplier();
        }

        private float GetTimeModifier()
        {
            return _timeModifier;
        }
    }
}
