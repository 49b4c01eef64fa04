/*
 * Checks three helpers from the plugin's System namespace: a dictionary Merge extension, a ForEach
 * that walks every index of a two-dimensional array, and an equality comparer that compares
 * references rather than contents.
 */
using System.Collections.Generic;
using CombatOverhaulREwrite.System;
using Xunit;

namespace CombatOverhaulREwrite.Tests;

public class HelperTests
{
    [Fact]
    public void Merge_AddsEveryEntryAndTheSecondWinsOnDuplicates()
    {
        var a = new Dictionary<int, string> { { 1, "a" }, { 2, "b" } };

        // Key 2 exists in both dictionaries; the assertion expects the argument's "c" to replace
        // "b", and expects Merge to change a in place.
        a.Merge(new Dictionary<int, string> { { 2, "c" }, { 3, "d" } });

        Assert.Equal(new Dictionary<int, string> { { 1, "a" }, { 2, "c" }, { 3, "d" } }, a);
    }

    [Fact]
    public void ForEach_VisitsEveryIndexOnce_AndNoneOfAnEmptyArray()
    {
        var visited = new List<(int, int)>();

        new int[2, 3].ForEach((_, index) => visited.Add((index[0], index[1])));
        // A 0-by-3 array holds no elements, so this callback must never run; a (-1, -1) entry
        // would fail the range check below.
        new int[0, 3].ForEach((_, index) => visited.Add((-1, -1)));

        Assert.Equal(6, visited.Count);
        // Six entries with six distinct pairs means each of the 2×3 indices was passed exactly
        // once.
        Assert.Equal(6, new HashSet<(int, int)>(visited).Count);
        Assert.All(visited, index => Assert.True(index.Item1 is >= 0 and < 2 && index.Item2 is >= 0 and < 3));
    }

    [Fact]
    public void ReferenceEqualityComparer_ComparesIdentity()
    {
        var comparer = new CombatOverhaulREwrite.System.ReferenceEqualityComparer();
        // new string makes a separate instance, so the two strings below match in content but not
        // in reference.
        var text = new string('a', 3);

        Assert.False(comparer.Equals(text, new string('a', 3)));
        Assert.True(comparer.Equals(text, text));
        // A null argument is expected to hash to 0 rather than throw.
        Assert.Equal(0, comparer.GetHashCode(null));
    }
}
