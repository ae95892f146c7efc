/*
 * Sets up one-time defaults for best-move search records: a blank BestMove, a blank Move, and a
 * large table pre-filled with a blank record, all built by the static constructor before first
 * use. Two routines order BestMove values by move name, then move number, then own passed pawns,
 * then repetition count, returning the first nonzero result. One compares names with the generic
 * comparer and the other with a comparer the caller supplies.
 */
using System;
using System.Collections;
using System.Diagnostics;
using FSharpChess;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace ChessSupport {
  /// <summary>
  /// Shared sentinel values and the table of best-move records, every slot blank at first; all are
  /// set once by the static constructor.
  /// </summary>
  internal static class BestMoveTables {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BestMove EmptyBestMove;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Move EmptyMove;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly BestMove[] BestMoves;
    /// <summary>
    /// The class declares an explicit static constructor, so accessing this or any other static
    /// member here runs that constructor first.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int InitTrigger;
    /// <summary>
    /// Returns negative, zero or positive, and each later key is read only when all earlier keys
    /// tie; for example, equal names with move numbers 12 against 9 give 1 without looking at
    /// passed pawns or repetition count.
    /// </summary>
    internal static int CompareBestMoves(BestMove @this, BestMove obj, Unit unitVar) {
      int num1 = @this.move_name.CompareTo(obj.move_name, LanguagePrimitives.GenericComparer);
      if (num1 < 0) {
        return num1;
      }
      if (num1 > 0) {
        return num1;
      }
      int num3 = @this.move_number;
      int num4 = obj.move_number;
      int num2;
      if (num3 < num4)
        num2 = -1;
      else
        num2 = num3 > num4 ? 1 : 0;
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num6 = @this.own_passed_pawns;
      int num7 = obj.own_passed_pawns;
      int num5;
      if (num6 < num7)
        num5 = -1;
      else
        num5 = num6 > num7 ? 1 : 0;
      if (num5 < 0) {
        return num5;
      }
      if (num5 > 0) {
        return num5;
      }
      int num8 = @this.rep_count;
      int num9 = obj.rep_count;
      if (num8 < num9) {
        return -1;
      }
      return num8 > num9 ? 1 : 0;
    }
    /// <summary>
    /// Same key order as CompareBestMoves, but the move name is compared with comp, so a caller can
    /// impose its own ordering on that first key.
    /// </summary>
    internal static int CompareBestMovesWith(IComparer comp, BestMove @this, BestMove objTemp, Unit unitVar) {
      int num1 = @this.move_name.CompareTo(objTemp.move_name, comp);
      if (num1 < 0) {
        return num1;
      }
      if (num1 > 0) {
        return num1;
      }
      int num3 = @this.move_number;
      int num4 = objTemp.move_number;
      int num2;
      if (num3 < num4)
        num2 = -1;
      else
        num2 = num3 > num4 ? 1 : 0;
      if (num2 < 0) {
        return num2;
      }
      if (num2 > 0) {
        return num2;
      }
      int num6 = @this.own_passed_pawns;
      int num7 = objTemp.own_passed_pawns;
      int num5;
      if (num6 < num7)
        num5 = -1;
      else
        num5 = num6 > num7 ? 1 : 0;
      if (num5 < 0) {
        return num5;
      }
      if (num5 > 0) {
        return num5;
      }
      int num8 = @this.rep_count;
      int num9 = objTemp.rep_count;
      if (num8 < num9) {
        return -1;
      }
      return num8 > num9 ? 1 : 0;
    }
    static BestMoveTables() {
      BestMoveTables.EmptyBestMove = BestMove.create(0UL, 0UL, -1, -1, oHashType.Exact, -1, -1, oMoveName.NullMove, true, -1);
      BestMoveTables.EmptyMove = Move.create(-1, -1, -1, -1, oMoveName.CastleKingSide, -1, -1, 0UL, 0UL, 0UL, 0UL, new TimeSpan(0L), false, -1, -1);
      // The table holds 1048576 slots, each starting as Bms.BestMove_Blank.
      BestMoveTables.BestMoves = ArrayModule.Create<BestMove>(1048576, Bms.BestMove_Blank);
    }
  }
}
