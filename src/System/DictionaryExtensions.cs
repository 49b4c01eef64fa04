/*
 * Copies every pair of b into a, overwriting the values under keys that a already holds.
 */
using System.Collections.Generic;

namespace CombatOverhaulREwrite.System;

public static class DictionaryExtensions
{
    public static void Merge< TKey, TValue >(this IDictionary< TKey, TValue > a, IDictionary< TKey, TValue > b)
    {
        foreach (var item in b) a[item.Key] = item.Value;
    }
}
