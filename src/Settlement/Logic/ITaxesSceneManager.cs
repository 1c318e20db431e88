/*
 * CollectTax adds the amount and then raises OnTaxCollected with it. ModifyTaxes only adds and
 * raises nothing, so a listener can call it from the event without recursing. For example,
 * collecting 37 while a listener calls ModifyTaxes(4) raises the total by 41.
 */
using System;

namespace ElleLia.VF.Settlement.Logic
{
    /// <summary>
    /// The settlement's taxes.
    /// </summary>
    public interface ITaxesSceneManager
    {
        event Action<int> OnTaxCollected;

        void ModifyTaxes(int p_amount);
    }

    /// <summary>
    /// Adds up the collected taxes.
    /// </summary>
    public class TaxesSceneManager : ITaxesSceneManager
    {
        public event Action<int> OnTaxCollected;

        public int CollectedTaxes { get; private set; }

        /// <summary>
        /// Amounts are added unchecked, and a negative one lowers the total.
        /// </summary>
        public void ModifyTaxes(int p_amount)
        {
            CollectedTaxes += p_amount;
        }

        public void CollectTax(int p_amount)
        {
            CollectedTaxes += p_amount;
            OnTaxCollected?.Invoke(p_amount);
        }
    }
}
