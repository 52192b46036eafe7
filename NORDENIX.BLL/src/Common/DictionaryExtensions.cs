using System.Collections.Generic;

namespace NORDENIX
{
    /// <summary>
    /// The dictionary look-up .NET Core has and .NET Framework 4.8 lacks.
    /// </summary>
    public static class DictionaryExtensions
    {
        public static TValue GetValueOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue defaultValue)
        {
            TValue value;
            return dictionary.TryGetValue(key, out value) ? value : defaultValue;
        }
    }
}
