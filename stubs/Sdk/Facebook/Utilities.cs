// Stands in for the Facebook SDK's Utilities helper: typed look-up in a result dictionary.
using System.Collections.Generic;

namespace Facebook.Unity
{
    internal static class Utilities
    {
        public static bool TryGetValue<T>(this IDictionary<string, object> dictionary, string key, out T value)
        {
            object resultObj;
            if (dictionary.TryGetValue(key, out resultObj) && resultObj is T)
            {
                value = (T)resultObj;
                return true;
            }
            value = default(T);
            return false;
        }
    }
}
