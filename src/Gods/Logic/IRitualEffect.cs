using ElleLia.Core.Architecture.Data;
using ElleLia.VF.Gods.Data;

namespace ElleLia.VF.Gods.Logic
{
    /// <summary>
    /// A blessing a god grants once its ritual is performed.
    /// </summary>
    public interface IRitualEffect
    {
        string GetLocalizedEffectText();

        void Apply(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod);

        void Remove(ISceneContainer p_sceneContainer, GodDefinitionSO p_selectedGod);
    }
}
