using System;

namespace ElleLia.Helpers
{
    /// <summary>
    /// Reads what the subscribers of a query event return.
    /// </summary>
    public static class FuncExtensions
    {
        /// <summary>
        /// The sum of every subscriber's return value, 0 with none.
        /// </summary>
        public static float Sum(this Func<float> p_query)
        {
            float l_sum = 0f;
            if (p_query == null)
                return l_sum;

            foreach (Func<float> l_subscriber in p_query.GetInvocationList())
            {
                l_sum += l_subscriber();
            }
            return l_sum;
        }
    }
}
