/*
 * Compares objects by identity alone and hashes with the runtime identity hash, so overridden
 * Equals and GetHashCode are ignored; null hashes to 0.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CombatOverhaulREwrite.System;

public class ReferenceEqualityComparer : EqualityComparer<object>
{
    public override bool Equals(object x, object y)
    {
        return ReferenceEquals(x, y);
    }

    public override int GetHashCode(object obj)
    {
        if (obj == null)
            return 0;

        return RuntimeHelpers.GetHashCode(obj);
    }
}
