/*
 * Calls an action once for each index tuple of an array of any rank, passing the array and the
 * current indices. ArrayTraverse generates the tuples.
 */
using System;

namespace CombatOverhaulREwrite.System;

public static class ArrayExtensions
{
    public static void ForEach(this Array array, Action<Array, int[]> action)
    {
        if (array.LongLength == 0)
            return;
        var walker = new ArrayTraverse(array);
        do
        {
            action(array, walker.Position);
        } while (walker.Step());
    }
}

internal class ArrayTraverse
{
    public readonly int[] Position;
    private int[] maxIndices;

    public ArrayTraverse(Array array)
    {
        maxIndices = new int[array.Rank];
        for (var i = 0; i < array.Rank; ++i) maxIndices[i] = array.GetLength(i) - 1;
        Position = new int[array.Rank];
    }

    /// <summary>
    /// Steps like an odometer, with dimension 0 moving fastest and lower dimensions resetting. A
    /// 2×2 array gives [0,0], [1,0], [0,1], [1,1], and then false.
    /// </summary>
    public bool Step()
    {
        for (var i = 0; i < Position.Length; ++i)
            if (Position[i] < maxIndices[i])
            {
                Position[i]++;
                for (var j = 0; j < i; j++) Position[j] = 0;
                return true;
            }

        return false;
    }
}
