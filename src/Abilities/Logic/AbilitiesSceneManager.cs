/*
 * Keeps the abilities passed at construction as a read-only list, in the order given.
 */
using System.Collections.Generic;

namespace ElleLia.VF.Abilities.Logic
{
    /// <summary>
    /// Holds the scene's abilities.
    /// </summary>
    public class AbilitiesSceneManager
    {
        public IReadOnlyList<Ability> Abilities { get; }

        public AbilitiesSceneManager(params Ability[] p_abilities)
        {
            // The params array itself is kept, not copied, so the caller's array and this list are
            // one object.
            Abilities = p_abilities;
        }
    }
}
