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
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly entry_t EmptyEntry;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly trans_t EmptyTransition;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int SeedA;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int SeedB;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly int SeedC;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int Counter;

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryGroupA(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            var x = 0;
            sbyte fromRegular22 = entry_t.ge;
            sbyte inpAnyTemp119 = entry_tTemp.ge;
            x = ((sbyte)fromRegular22 < (sbyte)inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                fromRegular22 = entry_t.gf;
                inpAnyTemp119 = entry_tTemp.gf;
                x = ((sbyte)fromRegular22 < (sbyte)inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                    // Reached only when both ge and gf are equal.
                    x = ((short)entry_t.gg < (short)entry_tTemp.gg) ? -1 : (entry_t.gg > entry_tTemp.gg ? 1 : 0);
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
                        // Last key of the group. Equal here means ge, gf, gg and gh all match.
                        return ((short)entry_t.gh < (short)entry_tTemp.gh) ? -1 : (entry_t.gh > entry_tTemp.gh ? 1 : 0)
                        ;
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryGroupB(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            var x = 0;
            byte fromRegular22 = entry_t.gb;
            byte inpAnyTemp119 = entry_tTemp.gb;
            // Field gb compares as an unsigned byte, so 200 sorts after 5.
            x = ((byte)fromRegular22 < (byte)inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                // Field gc compares as a signed byte, unlike gb and gd.
                x = ((sbyte)entry_t.gc < (sbyte)entry_tTemp.gc) ? -1 : (entry_t.gc > entry_tTemp.gc ? 1 : 0);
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
                    fromRegular22 = entry_t.gd;
                    inpAnyTemp119 = entry_tTemp.gd;
                    x = ((byte)fromRegular22 < (byte)inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                        // All of gb, gc and gd are equal, so the remaining fields decide.
                        return CompareEntryGroupA(entry_t, entry_tTemp, null);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryFull(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            var x = 0;
            uint fromRegular22 = entry_t.fy;
            uint inpAnyTemp119 = entry_tTemp.fy;
            x = ((uint)fromRegular22 < (uint)inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                x = ((ushort)entry_t.fz < (ushort)entry_tTemp.fz) ? -1 : (entry_t.fz > entry_tTemp.fz ? 1 : 0);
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
                    x = ((sbyte)entry_t.ga < (sbyte)entry_tTemp.ga) ? -1 : (entry_t.ga > entry_tTemp.ga ? 1 : 0);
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
                        // Equal on fy, fz and ga, so the gb..gh chain decides.
                        return CompareEntryGroupB(entry_t, entry_tTemp, null);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryGroupAOrdinal(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            var x = 0;
            sbyte fromRegular22 = entry_t.ge;
            sbyte inpAnyTemp119 = entry_tTemp.ge;
            x = (fromRegular22 < inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                fromRegular22 = entry_t.gf;
                inpAnyTemp119 = entry_tTemp.gf;
                x = (fromRegular22 < inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                    x = (entry_t.gg < entry_tTemp.gg) ? -1 : (entry_t.gg > entry_tTemp.gg ? 1 : 0);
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
                        return (entry_t.gh < entry_tTemp.gh) ? -1 : (entry_t.gh > entry_tTemp.gh ? 1 : 0);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareEntryTail(entry_t entry_t, entry_t entry_tTemp, int n, Unit unitVar0)
        {
            if (n != 0)
            {
                return n;
            }
            var x = 0;
            byte fromRegular22 = entry_t.gb;
            byte inpAnyTemp119 = entry_tTemp.gb;
            x = fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                x = ((sbyte)entry_t.gc < (sbyte)entry_tTemp.gc) ? -1 : (entry_t.gc > entry_tTemp.gc ? 1 : 0);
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
                    fromRegular22 = entry_t.gd;
                    inpAnyTemp119 = entry_tTemp.gd;
                    x = fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                        // Equal on gb, gc and gd, so the ge..gh keys decide.
                        return CompareEntryGroupAOrdinal(entry_t, entry_tTemp, null);
                    }
                }
            }
        }

        /// <returns>int</returns>
        internal static int HashEntry(IEqualityComparer comp, entry_t entry_t, Unit unitVar0)
        {
            var x = 0;
            // The arithmetic runs unchecked and wraps on overflow. Because x >> 2 is an arithmetic
            // shift, a negative x keeps its sign bit.
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.gh) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.gg) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.gf) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.ge) + (((x << 6)) + ((x >> 2)))
            );
            // Field gd is added directly as its numeric value rather than through the comparer.
            // The same holds for gb and fy below.
            x = -1640531527 + (entry_t.gd + (((x << 6)) + ((x >> 2))));
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.gc) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (entry_t.gb + (((x << 6)) + ((x >> 2))));
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.ga) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, entry_t.fz) + (((x << 6)) + ((x >> 2)))
            );
            // Field fy is cast to int, so values above int.MaxValue enter the hash as negative
            // numbers.
            x = -1640531527 + (((int)entry_t.fy + (((x << 6)) + ((x >> 2)))));
            return x;
        }

        /// <returns>bool</returns>
        internal static bool EntryEqualsPartial(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Both sides are widened to int before subtracting, so the difference cannot overflow.
            // A nonzero difference means the fields differ.
            if ((int)entry_t.fz - (int)entry_tTemp.fz != 0)
            {
                return false;
            }
            if ((int)entry_t.ga - (int)entry_tTemp.ga != 0)
            {
                return false;
            }
            if ((int)entry_t.gb - (int)entry_tTemp.gb != 0)
            {
                return false;
            }
            if ((int)entry_t.gc - (int)entry_tTemp.gc != 0)
            {
                return false;
            }
            if ((int)entry_t.gd - (int)entry_tTemp.gd != 0)
            {
                return false;
            }
            if ((int)entry_t.ge - (int)entry_tTemp.ge != 0)
            {
                return false;
            }
            if ((int)entry_t.gf - (int)entry_tTemp.gf != 0)
            {
                return false;
            }
            if ((int)entry_t.gg - (int)entry_tTemp.gg != 0)
            {
                return false;
            }
            return (int)entry_t.gh - (int)entry_tTemp.gh == 0;
        }

        /// <returns>bool</returns>
        internal static bool EntryEquals(entry_t entry_t, entry_t entry_tTemp, Unit unitVar0)
        {
            // Field fy is cast to int on both sides. A difference of zero still means the two raw
            // values are equal.
            if ((int)entry_t.fy - (int)entry_tTemp.fy != 0)
            {
                return false;
            }
            if ((int)entry_t.fz - (int)entry_tTemp.fz != 0)
            {
                return false;
            }
            if ((int)entry_t.ga - (int)entry_tTemp.ga != 0)
            {
                return false;
            }
            if ((int)entry_t.gb - (int)entry_tTemp.gb != 0)
            {
                return false;
            }
            if ((int)entry_t.gc - (int)entry_tTemp.gc != 0)
            {
                return false;
            }
            if ((int)entry_t.gd - (int)entry_tTemp.gd != 0)
            {
                return false;
            }
            if ((int)entry_t.ge - (int)entry_tTemp.ge != 0)
            {
                return false;
            }
            if ((int)entry_t.gf - (int)entry_tTemp.gf != 0)
            {
                return false;
            }
            if ((int)entry_t.gg - (int)entry_tTemp.gg != 0)
            {
                return false;
            }
            return (int)entry_t.gh - (int)entry_tTemp.gh == 0;
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransGroupA(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            var x = 0;
            x = trans_t.gq < trans_tTemp.gq ? -1 : (trans_t.gq > trans_tTemp.gq ? 1 : 0);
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
                x = trans_t.gr < trans_tTemp.gr ? -1 : (trans_t.gr > trans_tTemp.gr ? 1 : 0);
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
                    x = trans_t.gs < trans_tTemp.gs ? -1 : (trans_t.gs > trans_tTemp.gs ? 1 : 0);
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
                        // Field gt is read into long locals before the final comparison.
                        long fromRegular22 = trans_t.gt;
                        long inpAnyTemp119 = trans_tTemp.gt;
                        return fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0)
                        ;
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransFull(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            var x = 0;
            byte fromRegular22 = trans_t.gl;
            byte inpAnyTemp119 = trans_tTemp.gl;
            x = ((byte)fromRegular22 < (byte)inpAnyTemp119) ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                // The library's default generic comparer is used for gn. CompareTransWithComparer
                // instead takes the comparer from its caller.
                var comp1 = LanguagePrimitives.GenericComparer;
                x = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp1, trans_t.gn, trans_tTemp.gn);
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
                    x = (trans_t.go < trans_tTemp.go) ? -1 : (trans_t.go > trans_tTemp.go ? 1 : 0);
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
                        x = trans_t.gp < trans_tTemp.gp ? -1 : (trans_t.gp > trans_tTemp.gp ? 1 : 0);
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
                            return CompareTransGroupA(trans_t, trans_tTemp, null);
                        }
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransGroupAOrdinal(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            var x = 0;
            long fromRegular22 = trans_t.gq;
            long inpAnyTemp119 = trans_tTemp.gq;
            x = fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                fromRegular22 = trans_t.gr;
                inpAnyTemp119 = trans_tTemp.gr;
                x = fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                    fromRegular22 = trans_t.gs;
                    inpAnyTemp119 = trans_tTemp.gs;
                    x = fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                        fromRegular22 = trans_t.gt;
                        inpAnyTemp119 = trans_tTemp.gt;
                        return fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
                    }
                }
            }
        }

        /// <returns>-1, 0, 1</returns>
        internal static int CompareTransWithComparer(IComparer comp, trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            int x;
            var fromRegular22 = trans_t.gl;
            var inpAnyTemp119 = trans_tTemp.gl;
            x = fromRegular22 < inpAnyTemp119 ? -1 : (fromRegular22 > inpAnyTemp119 ? 1 : 0);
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
                x = LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(comp, trans_t.gn, trans_tTemp.gn);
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
                    x = trans_t.go < trans_tTemp.go ? -1 : (trans_t.go > trans_tTemp.go ? 1 : 0);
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
                        x = trans_t.gp < trans_tTemp.gp ? -1 : (trans_t.gp > trans_tTemp.gp ? 1 : 0);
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
                            return CompareTransGroupAOrdinal(trans_t, trans_tTemp, null);
                        }
                    }
                }
            }
        }

        /// <returns>int</returns>
        internal static int HashTransition(IEqualityComparer comp, trans_t trans_t, Unit unitVar0)
        {
            int x = 0;
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.gt) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.gs) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.gr) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.gq) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.gp) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (((int)trans_t.go + (((x << 6)) + ((x >> 2)))));
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.gn) + (((x << 6)) + ((x >> 2)))
            );
            x = -1640531527 + (trans_t.gl + (((x << 6)) + ((x >> 2))));
            x = -1640531527 + (((int)trans_t.gk + (((x << 6)) + ((x >> 2)))));
            x = -1640531527 + (((int)trans_t.gj + (((x << 6)) + ((x >> 2)))));
            x = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, trans_t.gi) + (((x << 6)) + ((x >> 2)))
            );
            return x;
        }

        /// <returns>bool</returns>
        internal static bool TransitionEqualsWithComparer(trans_t trans_t, trans_t that, IEqualityComparer comp, Unit unitVar0)
        {
            if (trans_t.gk != that.gk)
            {
                return false;
            }
            if ((int)trans_t.gl - (int)that.gl != 0)
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, trans_t.gn, that.gn))
            {
                return false;
            }
            if (trans_t.go != that.go)
            {
                return false;
            }
            if (trans_t.gp != that.gp)
            {
                return false;
            }
            if (trans_t.gq != that.gq)
            {
                return false;
            }
            if (trans_t.gr != that.gr)
            {
                return false;
            }
            if (trans_t.gs != that.gs)
            {
                return false;
            }
            return trans_t.gt == that.gt;
        }

        /// <returns>bool</returns>
        internal static bool TransitionEquals(trans_t trans_t, trans_t trans_tTemp, Unit unitVar0)
        {
            if (trans_t.gj != trans_tTemp.gj)
            {
                return false;
            }
            if (trans_t.gk != trans_tTemp.gk)
            {
                return false;
            }
            if ((int)trans_t.gl - (int)trans_tTemp.gl != 0)
            {
                return false;
            }
            if (!LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(trans_t.gn, trans_tTemp.gn))
            {
                return false;
            }
            if (trans_t.go != trans_tTemp.go)
            {
                return false;
            }
            if (trans_t.gp != trans_tTemp.gp)
            {
                return false;
            }
            if (trans_t.gq != trans_tTemp.gq)
            {
                return false;
            }
            if (trans_t.gr != trans_tTemp.gr)
            {
                return false;
            }
            if (trans_t.gs != trans_tTemp.gs)
            {
                return false;
            }
            return trans_t.gt == trans_tTemp.gt;
        }
    }
}
