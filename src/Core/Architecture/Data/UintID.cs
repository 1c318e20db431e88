namespace ElleLia.Core.Architecture.Data
{
    /// <summary>
    /// An identifier over a uint; two with the same value are equal.
    /// </summary>
    public readonly struct UintID
    {
        private readonly uint _value;

        public UintID(uint p_value)
        {
            _value = p_value;
        }
    }
}
