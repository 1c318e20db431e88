/*
 * Raises the experience multiplier of every ability held by the abilities scene manager while the
 * ritual is active. Apply looks up that manager, caches it in a field and adds
 * GetExperienceMultiplier to each ability's OnGetTaskExperienceMultiplier callback. Remove walks
 * the cached manager's abilities and takes the handler off again, so Remove must follow Apply on
 * the same instance.
 */
using UnityEngine;

namespace ElleLia.VF.Gods.RitualEffects.Logic
{
    using ElleLia.Core.Architecture.Data;
    using ElleLia.Helpers;
    using ElleLia.VF.Abilities.Logic;
    using ElleLia.VF.Gods.Data;
    using ElleLia.VF.Gods.Logic;
    using UnityEngine.Localization;

    [System.Serializable]
    public class AbilityExperienceModifierRitualEffect : IRitualEffect
    {
        [SerializeField][Range(0f, 1f)]
        private float _experienceMultiplier;
        [SerializeField]
        private LocalizedString _text;
        private AbilitiesSceneManager _abilitiesSceneManager;

        /// <summary>
        /// Readable label built from the multiplier; for example, 0.25 gives "(+25%)".
        /// </summary>
        private string _groupTitle => $"Ability Experience Modifier (+{_experienceMultiplier * 100f}%)";

        public string GetLocalizedEffectText()
        {
            if (_text.IsEmpty)
                return "-";

            // The raw fraction, not a percentage, fills the format placeholder, so the localized
            // string decides how a value such as 0.25 is shown.
            return string.Format(_text.GetLocalizedString(), _experienceMultiplier);
        }

        public void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            _abilitiesSceneManager = p_sceneContainer.GetElement<AbilitiesSceneManager>();
            foreach (var l_ability in _abilitiesSceneManager.Abilities)
            {
                l_ability.OnGetTaskExperienceMultiplier += GetExperienceMultiplier;
            }
        }

        public void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod)
        {
            foreach (var l_ability in _abilitiesSceneManager.Abilities)
            {
                l_ability.OnGetTaskExperienceMultiplier -= GetExperienceMultiplier;
            }
        }

        private float GetExperienceMultiplier()
        {
            return _experienceMultiplier;
        }
    }
}
