// A plain stand-in for Unity Localization's LocalizedString: it holds the entry's text in the current locale.
using System;

namespace UnityEngine.Localization
{
    /// <summary>
    /// A localized table entry, serialized as its text in the current locale.
    /// </summary>
    [Serializable]
    public class LocalizedString
    {
        [SerializeField]
        private string _value;

        public bool IsEmpty => string.IsNullOrEmpty(_value);

        public string GetLocalizedString()
        {
            return _value;
        }
    }
}
