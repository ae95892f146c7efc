/*
 * Holds the shared search state that Search exposes through properties: an empty position
 * snapshot, search statistics, a blank move, the depth limit and the analysis container, all built
 * once by the static constructor. MaxDepth and InitTrigger are the only writable fields.
 * Member-wise equality for search_current_t and an ordering for search_info_t are also here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using FSharpChess;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace App.Support
{
    internal static class SearchGlobals
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly search_current_t CurrentState;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly search_info_t InfoState;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Move BlankMove;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int MaxDepth;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Anals Analyses;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitTrigger;

        /// <summary>
        /// Doubles are compared so that NaN on both sides counts as equal and NaN against a number
        /// as unequal. Example: Cdepth NaN on both sides, with all else equal, gives true; NaN
        /// against 0.0 gives false.
        /// </summary>
        internal static bool CurrentEquals(search_current_t self, search_current_t obj, Unit unitVar)
        {
            if (self.CurrentPos != obj.CurrentPos || self.StartTime != obj.StartTime)
            {
                return false;
            }
            double a = self.Cdepth;
            double b = obj.Cdepth;
            if (!((a != a && b != b) || a == b))
            {
                return false;
            }
            a = self.NodesSrch;
            b = obj.NodesSrch;
            if (!((a != a && b != b) || a == b))
            {
                return false;
            }
            a = self.BestSc;
            b = obj.BestSc;
            if (a != a && b != b)
            {
                return true;
            }
            return a == b;
        }

        internal static int CompareStats(search_info_t self, search_info_t obj, int n, Unit unitVar)
        {
            return CompareStatsWith(LanguagePrimitives.GenericComparer, self, obj, n, unitVar);
        }

        /// <summary>
        /// Orders by SdepthMax, then SdepthCurrent, then TimeBase, answering -1, 0 or 1 from the
        /// first field that differs, so SdepthMax 5 against 7 gives -1 at once. A positive n is
        /// returned before any field is read; zero or a negative n lets the comparison go on.
        /// </summary>
        internal static int CompareStatsWith(IComparer comp, search_info_t self, search_info_t obj, int n, Unit unitVar)
        {
            if (n > 0)
            {
                return n;
            }
            int first = self.SdepthMax;
            int second = obj.SdepthMax;
            int result = first < second ? -1 : (first > second ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            first = self.SdepthCurrent;
            second = obj.SdepthCurrent;
            result = first < second ? -1 : (first > second ? 1 : 0);
            if (result != 0)
            {
                return result;
            }
            double left = self.TimeBase;
            double right = obj.TimeBase;
            if (left < right)
            {
                return -1;
            }
            if (left > right)
            {
                return 1;
            }
            if (left == right)
            {
                return 0;
            }
            // Reached only when a TimeBase is NaN, since the three tests above settle every pair
            // of numbers.
            return LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<double>(comp, left, right);
        }

        static SearchGlobals()
        {
            // The empty position has all 64 squares set to -1, 32 default piece slots and white to
            // move.
            Posn posn = Posn.create(ArrayModule.Create<int>(64, -1), ArrayModule.ZeroCreate<Piece>(32), 0UL, 0UL, 0,
                false, false, 16, 16, new List<Move>(), new List<string>(), Player.white(), -1);
            CurrentState = new search_current_t(posn, default(TimeSpan), 0, 0UL, 0.0, 0.0, 0.0);
            InfoState = new search_info_t(false, false, 0, 0, 0.0);
            BlankMove = Move.create(-1, -1, -1, -1, oMoveName.CastleKingSide, -1, -1, 0UL, 0UL, 0UL, 0UL,
                new TimeSpan(0L), false, -1, -1);
            MaxDepth = 10;
            Anal anal = new Anal(
                Posn.create(ArrayModule.Create<int>(64, -1), ArrayModule.ZeroCreate<Piece>(32), 0UL, 0UL, 0, false,
                    false, 16, 16, new List<Move>(), new List<string>(), Player.white(), -1), 0, 0);
            // MaxDepth already holds 10 here, so the fallback to 32 for a zero depth is not taken.
            // The int is passed by value, so later changes to MaxDepth leave the value given to
            // Analyses as it is.
            Analyses = new Anals(anal, new List<Move>(), 1,
                (Search.MaximumSearchDepth == 0) ? 32 : Search.MaximumSearchDepth, new FSharpRef<bool>(false));
        }
    }
}
