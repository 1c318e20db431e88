using UnityEngine;

namespace ElleLia.VF.Gods.Data
{
    /// <summary>
    /// A god's asset; the selected god keys what its ritual effects register.
    /// </summary>
    public class GodDefinitionSO : ScriptableObject
    {
    }
}
