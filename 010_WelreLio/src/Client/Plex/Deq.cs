/*
 * Compares two dictionaries by content. The two-argument overload passes a null value comparer,
 * which falls back to EqualityComparer<TValue>.Default.
 */
using System;
using System.Collections.Generic;

namespace WelreLio.Client.Plex
{
    public static class Deq
    {
        public static bool DictionaryEqual<TKey, TValue>(this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second)
        {
            return DictionaryEqual(first, second, null);
        }

        public static bool DictionaryEqual<TKey, TValue>(
            this IDictionary<TKey, TValue> first, IDictionary<TKey, TValue> second,
            IEqualityComparer<TValue> valueComparer)
        {
            // Checking references first makes two nulls, or the same instance, count as equal.
            if (ReferenceEquals(first, second)) return true;

            if ((first == null) || (second == null)) return false;
            // Equal counts plus every key of first being found in second means both hold the same
            // keys. For example, {a:1,b:2} against {a:1,c:2} fails when b is looked up.
            if (first.Count != second.Count) return false;

            valueComparer = valueComparer ?? EqualityComparer<TValue>.Default;

            foreach (var kvp in first)
            {
                TValue secondValue;
                // The lookup uses second's own key comparer.
                if (!second.TryGetValue(kvp.Key, out secondValue)) return false;
                if (!valueComparer.Equals(kvp.Value, secondValue)) return false;
            }
            return true;
        }
    }
}
