/*
 * Orders, hashes and compares entry_t and trans_t values field by field. The entry comparers form
 * a chain: CompareEntryFull checks lock, emove and depth, passes ties to CompareEntryGroupB for
 * edate, move_depth and flags, and that method passes its own ties to CompareEntryGroupA for the
 * min/max depth and value keys. CompareEntryTail and CompareEntryGroupAOrdinal repeat the later
 * links for a caller that already holds a result for the leading keys. The trans comparers follow
 * the same pattern, checking tdate, age, used and read_nb before a group of hit, count and
 * collision keys. Each comparison returns at the first differing key, and none of the methods
 * reads the static fields or changes any state.
 */
#pragma warning disable 1591

namespace App.Support
{
    using System.Collections;
    using System.Diagnostics;
    using Microsoft.FSharp.Core;
    using FSharpChess;

    /// <summary>
    /// Comparison, hashing and equality helpers for entry_t and trans_t. The trailing Unit
    /// parameter is never read, and callers here pass null for it.
    /// </summary>
    internal static class EntryTransComparers
    {
        /// <summary>
        /// The attribute keeps this field, like every other field in this block, out of debugger
        /// variable views; it has no effect on how the field is read or written.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly entry_t EmptyEntry;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly trans_t TransTable;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int SizeBits;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int AgeMask;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int AgeLimit;

        /// <summary>
        /// Counter is the only field here without readonly, so any code in the assembly may
        /// reassign it after type initialization.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryGroupA(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Keys are checked in the order min_depth, max_depth, min_value, max_value, and the
            // first unequal pair decides, as when sorting by a tuple of those four fields.
            var x = 0;
            sbyte left = entry_t.min_depth;
            sbyte right = entry_tTemp.min_depth;
            // Both values are signed bytes, so a min_depth of -1 sorts before 0 and -128 is the
            // lowest possible key. The conditional yields exactly -1, 0 or 1, never the raw
            // difference.
            x = ((sbyte)left < (sbyte)right) ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                // Example: a min_depth of 2 against 5 gives -1 here, and neither max_depth nor the
                // values are read, even if they differ.
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                // The same locals are reused for max_depth, which follows the same signed rule as
                // min_depth.
                left = entry_t.max_depth;
                right = entry_tTemp.max_depth;
                x = ((sbyte)left < (sbyte)right) ? -1 : (left > right ? 1 : 0);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    // Reached only when both min_depth and max_depth are equal.
                    x = ((short)entry_t.min_value < (short)entry_tTemp.min_value) ? -1 : (entry_t.min_value > entry_tTemp.min_value ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        // Last key of the group. Equal here means min_depth, max_depth, min_value and
                        // max_value all match.
                        return ((short)entry_t.max_value < (short)entry_tTemp.max_value) ? -1 : (entry_t.max_value > entry_tTemp.max_value ? 1 : 0)
                        ;
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryGroupB(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Keys here are edate, move_depth and flags, and ties go on to CompareEntryGroupA.
            // CompareEntryFull calls this method only once lock, emove and depth already match.
            var x = 0;
            byte left = entry_t.edate;
            byte right = entry_tTemp.edate;
            // Field edate compares as an unsigned byte, so 200 sorts after 5.
            x = ((byte)left < (byte)right) ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                // Field move_depth compares as a signed byte, unlike edate and flags.
                x = ((sbyte)entry_t.move_depth < (sbyte)entry_tTemp.move_depth) ? -1 : (entry_t.move_depth > entry_tTemp.move_depth ? 1 : 0);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    // flags uses the same unsigned byte comparison as edate, so a value of 128
                    // sorts after 127 rather than before it.
                    left = entry_t.flags;
                    right = entry_tTemp.flags;
                    x = ((byte)left < (byte)right) ? -1 : (left > right ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        // All of edate, move_depth and flags are equal, so the remaining fields decide.
                        return CompareEntryGroupA(entry_t, entry_tTemp, null);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryFull(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Defines the whole entry ordering with ten keys: lock, emove and depth here, then the
            // remaining seven through CompareEntryGroupB and CompareEntryGroupA. Sorting with this
            // method groups entries by lock before anything else.
            var x = 0;
            uint left = entry_t.@lock;
            uint right = entry_tTemp.@lock;
            // lock is compared as an unsigned 32-bit value, so 3000000000 sorts after 5 even
            // though its int reinterpretation would be negative.
            x = ((uint)left < (uint)right) ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                // emove is compared as an unsigned 16-bit value, so an emove of 40000 sorts after
                // 100.
                x = ((ushort)entry_t.emove < (ushort)entry_tTemp.emove) ? -1 : (entry_t.emove > entry_tTemp.emove ? 1 : 0);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    // depth is a signed byte, so negative depths sort before zero.
                    x = ((sbyte)entry_t.depth < (sbyte)entry_tTemp.depth) ? -1 : (entry_t.depth > entry_tTemp.depth ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        // Equal on lock, emove and depth, so the edate..max_value chain decides.
                        return CompareEntryGroupB(entry_t, entry_tTemp, null);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryGroupAOrdinal(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Uses the same keys and order as CompareEntryGroupA, but compares each pair in its
            // declared type without explicit casts. CompareEntryTail relies on it for the final
            // four keys.
            var x = 0;
            sbyte left = entry_t.min_depth;
            sbyte right = entry_tTemp.min_depth;
            x = (left < right) ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                left = entry_t.max_depth;
                right = entry_tTemp.max_depth;
                x = (left < right) ? -1 : (left > right ? 1 : 0);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    x = (entry_t.min_value < entry_tTemp.min_value) ? -1 : (entry_t.min_value > entry_tTemp.min_value ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        return (entry_t.max_value < entry_tTemp.max_value) ? -1 : (entry_t.max_value > entry_tTemp.max_value ? 1 : 0);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryTail(entry_t entry_t, entry_t entry_tTemp, int n, Unit unitVar0)
        {
            // A nonzero n is returned unchanged, so the caller's earlier result wins. For n = 3
            // the method returns 3 without reading either entry, and only n = 0 leads to the field
            // comparisons below.
            if (n != 0)
            {
                return n;
            }
            // From here the method repeats CompareEntryGroupB's key order of edate, move_depth and
            // flags, but it finishes with CompareEntryGroupAOrdinal instead of CompareEntryGroupA.
            var x = 0;
            byte left = entry_t.edate;
            byte right = entry_tTemp.edate;
            // edate is a byte, so this plain comparison is already unsigned and orders values the
            // same way as the explicit byte casts in CompareEntryGroupB.
            x = left < right ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                x = ((sbyte)entry_t.move_depth < (sbyte)entry_tTemp.move_depth) ? -1 : (entry_t.move_depth > entry_tTemp.move_depth ? 1 : 0);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    left = entry_t.flags;
                    right = entry_tTemp.flags;
                    x = left < right ? -1 : (left > right ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        // Equal on edate, move_depth and flags, so the min_depth..max_value keys decide.
                        return CompareEntryGroupAOrdinal(entry_t, entry_tTemp, null);
                    }
                }
            }
        }

        /// <returns>int</returns>
        internal static int HashEntry(IEqualityComparer comp, entry_t entry_t, Unit unitVar0)
        {
            // Each step computes x = C + (h + (x << 6) + (x >> 2)), where C is the same constant
            // every time and h is the field's contribution, so every earlier field still affects
            // the result through the shifted x. Fields are folded from max_value back to lock, the
            // reverse of CompareEntryFull's key order. Example: with x still 0, the first step
            // reduces to C plus the hash of max_value.
            var x = 0;
            // The arithmetic runs unchecked and wraps on overflow. Because x >> 2 is an arithmetic
            // shift, a negative x keeps its sign bit.
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.max_value) + (((x << 6)) + ((x >> 2)))
            );
            // The previous x is shifted and added at each step, so the result depends on field
            // order: swapping the values of max_value and min_value generally changes the hash.
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.min_value) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.max_depth) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.min_depth) + (((x << 6)) + ((x >> 2)))
            );
            // Field flags is added directly as its numeric value rather than through the comparer.
            // The same holds for edate and lock below.
            x = -1640531527 + (entry_t.flags + (((x << 6)) + ((x >> 2))));
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.move_depth) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (entry_t.edate + (((x << 6)) + ((x >> 2))));
            // depth and emove go through the comparer, and lock is added last, so its value passes
            // through no further shift steps.
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.depth) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.emove) + (((x << 6)) + ((x >> 2)))
            );
            // Field lock is cast to int, so values above int.MaxValue enter the hash as negative
            // numbers.
            x = -1640531527 + (((int)entry_t.@lock + (((x << 6)) + ((x >> 2)))));
            // The result is whatever int the last step left, and it may be negative.
            return x;
        }

        /// <returns>bool</returns>
        internal static bool EntryEqualsPartial(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Both sides are widened to int before subtracting, so the difference cannot overflow.
            // A nonzero difference means the fields differ.
            if ((int)entry_t.emove - (int)entry_tTemp.emove != 0)
            {
                return false;
            }
            // Fields are checked in CompareEntryFull's order with lock left out, and the method
            // returns false at the first mismatch without reading the rest.
            if ((int)entry_t.depth - (int)entry_tTemp.depth != 0)
            {
                return false;
            }
            if ((int)entry_t.edate - (int)entry_tTemp.edate != 0)
            {
                return false;
            }
            if ((int)entry_t.move_depth - (int)entry_tTemp.move_depth != 0)
            {
                return false;
            }
            if ((int)entry_t.flags - (int)entry_tTemp.flags != 0)
            {
                return false;
            }
            if ((int)entry_t.min_depth - (int)entry_tTemp.min_depth != 0)
            {
                return false;
            }
            if ((int)entry_t.max_depth - (int)entry_tTemp.max_depth != 0)
            {
                return false;
            }
            if ((int)entry_t.min_value - (int)entry_tTemp.min_value != 0)
            {
                return false;
            }
            // Entries that differ only in lock pass every check and return true here, while
            // EntryEquals reports them unequal and HashEntry mixes lock into the hash.
            return (int)entry_t.max_value - (int)entry_tTemp.max_value == 0;
        }

        /// <returns>bool</returns>
        internal static bool EntryEquals(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Field lock is cast to int on both sides. A difference of zero still means the two raw
            // values are equal.
            if ((int)entry_t.@lock - (int)entry_tTemp.@lock != 0)
            {
                return false;
            }
            // After lock, the checks and their order match EntryEqualsPartial exactly, so the two
            // methods disagree only when lock differs.
            if ((int)entry_t.emove - (int)entry_tTemp.emove != 0)
            {
                return false;
            }
            if ((int)entry_t.depth - (int)entry_tTemp.depth != 0)
            {
                return false;
            }
            if ((int)entry_t.edate - (int)entry_tTemp.edate != 0)
            {
                return false;
            }
            if ((int)entry_t.move_depth - (int)entry_tTemp.move_depth != 0)
            {
                return false;
            }
            if ((int)entry_t.flags - (int)entry_tTemp.flags != 0)
            {
                return false;
            }
            if ((int)entry_t.min_depth - (int)entry_tTemp.min_depth != 0)
            {
                return false;
            }
            if ((int)entry_t.max_depth - (int)entry_tTemp.max_depth != 0)
            {
                return false;
            }
            if ((int)entry_t.min_value - (int)entry_tTemp.min_value != 0)
            {
                return false;
            }
            // True only when all ten fields match, lock included.
            return (int)entry_t.max_value - (int)entry_tTemp.max_value == 0;
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransGroupA(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            // Keys are read_hit, write_nb, write_hit and write_collision, in that order.
            // CompareTransFull reaches this method only after tdate, age, used and read_nb tie.
            var x = 0;
            x = trans_t.read_hit < trans_tTemp.read_hit ? -1 : (trans_t.read_hit > trans_tTemp.read_hit ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                x = trans_t.write_nb < trans_tTemp.write_nb ? -1 : (trans_t.write_nb > trans_tTemp.write_nb ? 1 : 0);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    x = trans_t.write_hit < trans_tTemp.write_hit ? -1 : (trans_t.write_hit > trans_tTemp.write_hit ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        // Field write_collision is read into long locals before the final comparison.
                        long left = trans_t.write_collision;
                        long right = trans_tTemp.write_collision;
                        // As with every other key in this method, the result is exactly -1, 0 or
                        // 1.
                        return left < right ? -1 : (left > right ? 1 : 0)
                        ;
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransFull(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            // Orders trans_t values by tdate, age, used and read_nb, then by the four keys in
            // CompareTransGroupA. Fields size, mask and table take no part, so two values that
            // differ only in those fields compare as 0.
            var x = 0;
            byte left = trans_t.tdate;
            byte right = trans_tTemp.tdate;
            // tdate is compared as an unsigned byte, so 255 sorts after 0.
            x = ((byte)left < (byte)right) ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                // The library's default generic comparer is used for age. CompareTransWithComparer
                // instead takes the comparer from its caller.
                var comp1 = LanguagePrimitives.GenericComparer;
                // A nonzero result from this generic comparison is returned as is, the same as in
                // CompareTransWithComparer.
                x = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp1, trans_t.age, trans_tTemp.age);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    // used is compared with plain operators, and after it only read_nb and the
                    // CompareTransGroupA keys remain.
                    x = (trans_t.used < trans_tTemp.used) ? -1 : (trans_t.used > trans_tTemp.used ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        x = trans_t.read_nb < trans_tTemp.read_nb ? -1 : (trans_t.read_nb > trans_tTemp.read_nb ? 1 : 0);
                        var sx2 = x;
                        if (sx2 < 0)
                        {
                            return sx2;
                        }
                        else if (sx2 > 0)
                        {
                            return sx2;
                        }
                        else
                        {
                            // Ties on all four leading keys are settled by CompareTransGroupA.
                            return CompareTransGroupA(trans_t, trans_tTemp, null);
                        }
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransGroupAOrdinal(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            // Uses the same four keys and order as CompareTransGroupA, copying each value into the
            // long locals first. CompareTransWithComparer uses this variant for its tail.
            var x = 0;
            long left = trans_t.read_hit;
            long right = trans_tTemp.read_hit;
            x = left < right ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                left = trans_t.write_nb;
                right = trans_tTemp.write_nb;
                x = left < right ? -1 : (left > right ? 1 : 0);
                var sx = x;
                if (sx < 0)
                {
                    return sx;
                }
                else if (sx > 0)
                {
                    return sx;
                }
                else
                {
                    left = trans_t.write_hit;
                    right = trans_tTemp.write_hit;
                    x = left < right ? -1 : (left > right ? 1 : 0);
                    var sx1 = x;
                    if (sx1 < 0)
                    {
                        return sx1;
                    }
                    else if (sx1 > 0)
                    {
                        return sx1;
                    }
                    else
                    {
                        left = trans_t.write_collision;
                        right = trans_tTemp.write_collision;
                        return left < right ? -1 : (left > right ? 1 : 0);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransWithComparer(IComparer comp, trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            // Differs from CompareTransFull only in taking the age comparer from the caller and
            // ending with CompareTransGroupAOrdinal. Fields size, mask and table are again left
            // out of the ordering.
            int x;
            var left = trans_t.tdate;
            var right = trans_tTemp.tdate;
            // tdate is a byte, so this plain comparison orders it the same way as the explicit
            // casts in CompareTransFull.
            x = left < right ? -1 : (left > right ? 1 : 0);
            if (x < 0)
            {
                return x;
            }
            else if (x > 0)
            {
                return x;
            }
            else
            {
                // The comparer's result is used as returned and is not clamped to -1, 0 or 1.
                x = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, trans_t.age, trans_tTemp.age);
                if (x < 0)
                {
                    return x;
                }
                else if (x > 0)
                {
                    return x;
                }
                else
                {
                    x = trans_t.used < trans_tTemp.used ? -1 : (trans_t.used > trans_tTemp.used ? 1 : 0);
                    if (x < 0)
                    {
                        return x;
                    }
                    else if (x > 0)
                    {
                        return x;
                    }
                    else
                    {
                        x = trans_t.read_nb < trans_tTemp.read_nb ? -1 : (trans_t.read_nb > trans_tTemp.read_nb ? 1 : 0);
                        if (x < 0)
                        {
                            return x;
                        }
                        else if (x > 0)
                        {
                            return x;
                        }
                        else
                        {
                            // Ties on the four leading keys fall through to the cast-free group
                            // comparison.
                            return CompareTransGroupAOrdinal(trans_t, trans_tTemp, null);
                        }
                    }
                }
            }
        }

        /// <returns>int</returns>
        internal static int HashTrans(IEqualityComparer comp, trans_t trans_t, Unit unitVar0)
        {
            // Folds the trans fields from write_collision back to table with the same step as
            // HashEntry, so table's contribution enters last. Unlike the trans comparers, this
            // hash includes size, mask and table.
            int x = 0;
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.write_collision) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.write_hit) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.write_nb) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.read_hit) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.read_nb) + (((x << 6)) + ((x >> 2)))
            );
            // used, mask and size are cast to int and added directly, and tdate enters as its byte
            // value widened to int. The other fields go through comp.
            x = -1640531527 + (((int)trans_t.used + (((x << 6)) + ((x >> 2)))));
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.age) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (trans_t.tdate + (((x << 6)) + ((x >> 2))));
            x = -1640531527 + (((int)trans_t.mask + (((x << 6)) + ((x >> 2)))));
            x = -1640531527 + (((int)trans_t.size + (((x << 6)) + ((x >> 2)))));
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.table) + (((x << 6)) + ((x >> 2)))
            );
            return x;
        }

        /// <returns>bool</returns>
        internal static bool TransEqualsWithComparer(trans_t trans_t, trans_t that, IEqualityComparer comp, Unit unitVar0)
        {
            // Checks mask, tdate, age and the six counter fields, returning false at the first
            // mismatch. Fields size and table are not examined, so values that differ only in them
            // are reported equal.
            if (trans_t.mask != that.mask)
            {
                return false;
            }
            // tdate is widened to int on both sides, so the difference is zero only when the two
            // bytes match.
            if ((int)trans_t.tdate - (int)that.tdate != 0)
            {
                return false;
            }
            // age is the only field whose equality here depends on the comparer supplied by the
            // caller.
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, trans_t.age, that.age))
            {
                return false;
            }
            if (trans_t.used != that.used)
            {
                return false;
            }
            if (trans_t.read_nb != that.read_nb)
            {
                return false;
            }
            if (trans_t.read_hit != that.read_hit)
            {
                return false;
            }
            if (trans_t.write_nb != that.write_nb)
            {
                return false;
            }
            if (trans_t.write_hit != that.write_hit)
            {
                return false;
            }
            return trans_t.write_collision == that.write_collision;
        }

        /// <returns>bool</returns>
        internal static bool TransEquals(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            // Unlike TransEqualsWithComparer, this method checks size, and it checks it first.
            // Field table is checked by neither method.
            if (trans_t.size != trans_tTemp.size)
            {
                return false;
            }
            if (trans_t.mask != trans_tTemp.mask)
            {
                return false;
            }
            if ((int)trans_t.tdate - (int)trans_tTemp.tdate != 0)
            {
                return false;
            }
            // age uses the library's ER generic equality rather than a comparer supplied by the
            // caller.
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(trans_t.age, trans_tTemp.age))
            {
                return false;
            }
            if (trans_t.used != trans_tTemp.used)
            {
                return false;
            }
            if (trans_t.read_nb != trans_tTemp.read_nb)
            {
                return false;
            }
            if (trans_t.read_hit != trans_tTemp.read_hit)
            {
                return false;
            }
            if (trans_t.write_nb != trans_tTemp.write_nb)
            {
                return false;
            }
            if (trans_t.write_hit != trans_tTemp.write_hit)
            {
                return false;
            }
            // True only when size, mask, tdate, age and the six counter fields all match.
            return trans_t.write_collision == trans_tTemp.write_collision;
        }
    }
}
