/*
 * TimeMultiplier is stored rather than computed on read: it stays 1 until RefreshTimeMultiplier
 * runs. For example, subscribers returning -0.2 and 0.1 give 0.9.
 */
using System;
using ElleLia.Helpers;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// Times the appearing of new settlers.
    /// </summary>
    public class AppearingController
    {
        public event Func<float> OnGetAppearTimeModifier;

        public float TimeMultiplier { get; private set; } = 1f;

        public void RefreshTimeMultiplier()
        {
            TimeMultiplier = 1f + OnGetAppearTimeModifier.Sum();
        }
    }
}
