/*
 * Orders chess moves for a search, using three shared 768-slot tables keyed by colour, piece Name
 * and destination square: History holds depth-squared bonuses, while HistHit and HistTot count how
 * often a quiet move succeeded and how often it was tried. mvsPossF creates a picker for a node,
 * and mvspFin is then called with rising indexes i. It routes to the all-moves, captures-only or
 * evasion picker, each of which appends stages to mvsp.Mvs until index i exists or nothing is
 * left. Before each sort, the note_* loops rebuild every move with a fresh ordering value from
 * mvv_lva, capture_value, move_value_simple or History. good_move, history_good and history_bad
 * feed search results back into the killer slots and the tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace App.Support
{
    /// <summary>
    /// Owns the storage behind Sort.History, Sort.HistHit and Sort.HistTot. The size 768 is 12*64,
    /// which matches every slot history_index can return: the largest is (6+5)*64+63 = 767.
    /// </summary>
    internal static class HistoryTables
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly int[] History;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly int[] HistHits;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static readonly int[] HistTotals;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        internal static int InitTrigger;

        static HistoryTables()
        {
            {
                // Each table starts with every slot at 0, so an untouched quiet move scores -24000
                // in quiet_move_value.
                History = ArrayModule.Create<int>(768, 0);
                HistHits = ArrayModule.Create<int>(768, 0);
                HistTotals = ArrayModule.Create<int>(768, 0);
            }
        }
    }
}
namespace FSharpChess
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Sort
    {
        [CompilationMapping(SourceConstructFlags.Value)]
        public static int[] History
        {
            // Returns the shared array itself, so writes through Sort.History change the table
            // that every other method here reads.
            get
            {
                return App.Support.HistoryTables.History;
            }
        }
        [CompilationMapping(SourceConstructFlags.Value)]
        public static int[] HistHit
        {
            // The same HistHits array, read and written by history_good, history_bad and
            // history_prob.
            get
            {
                return App.Support.HistoryTables.HistHits;
            }
        }
        [CompilationMapping(SourceConstructFlags.Value)]
        public static int[] HistTot
        {
            // The same HistTotals array, incremented by both history_good and history_bad.
            get
            {
                return App.Support.HistoryTables.HistTotals;
            }
        }

        /// <summary>
        /// Move equality used for hash-move, killer and duplicate checks. A move whose From is -1
        /// counts as empty and never matches anything, not even another empty move.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static bool MovesMatch(Move moveA, Move moveB)
        {
            // If either move is empty, nothing else is compared.
            if (moveA.From == -1 ? true : moveB.From == -1)
            {
                return false;
            }
            // Piece, From, To and move name must all agree before the captured piece is looked at.
            if (((moveA.mvPiece == moveB.mvPiece) && (moveA.From == moveB.From)) && (moveA.To == moveB.To) && moveA.mvName.Equals(moveB.mvName, LanguagePrimitives.GenericEqualityComparer))
            {
                // The mvCapturedPiece fields match only when both are -1 or both hold the same value. A -1 on
                // one side and a value on the other is a mismatch.
                if (moveA.mvCapturedPiece == -1 && moveB.mvCapturedPiece == -1)
                {
                    return true;
                }
                if (moveA.mvCapturedPiece != -1 && moveB.mvCapturedPiece != -1)
                {
                    return moveA.mvCapturedPiece == moveB.mvCapturedPiece;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// Maps a move to a slot in the 768-entry tables. The slot comes from the moving piece's Name
        /// and whether pcIsWhite is set, together with the destination To. For example, Name 3 with To 10
        /// gives 3*64+10 = 202 when pcIsWhite is set, and (6+3)*64+10 = 586 when it is not. For the slot
        /// to stay in range, Name must be 0..5 and To 0..63.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static int history_index(Move mv, Posn psn)
        {
            // The mover is found on the From square, so psn must still hold the piece there,
            // meaning the move has not yet been made on it.
            Piece pc = psn.Pcs[psn.Sqs[mv.From]];
            if (pc.pcIsWhite)
            {
                // 0x40 is 64, so each Name owns a block of 64 destination squares. The six Names
                // with pcIsWhite set fill slots 0..383.
                return (((int)pc.Name) * 0x40) + mv.To;
            }
            // The other colour's blocks begin at 6*64 = 384, so the two colours never share a
            // slot.
            return ((6 + (int)pc.Name) * 0x40) + mv.To;
        }

        /// <summary>
        /// Capture ordering key, worth victim*6 - attacker + 5. A victim Name of 4 taken by an
        /// attacker Name of 1 gives 24-1+5 = 28. A more valuable victim always outranks any attacker
        /// difference.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static int mvv_lva(Move mv, Posn psn)
        {
            // En passant is given the fixed value 5, the same as a victim and attacker of equal Name
            // 0.
            if (mv.mvName.Equals(oMoveName.EnPassent, LanguagePrimitives.GenericEqualityComparer))
            {
                return 5;
            }
            // For an ordinary capture, Names 0..5 give keys from 0 (victim 0, attacker 5) up to 35
            // (victim 5, attacker 0).
            if (mv.mvCapturedPiece != -1)
            {
                Piece pc1 = psn.Pcs[psn.Sqs[mv.From]];
                Piece pc2 = psn.Pcs[mv.mvCapturedPiece];
                return (((((int)pc2.Name) * 6) - ((int)pc1.Name)) + 5);
            }
            // A non-capturing move gets a value only if it is a promotion. These four values are
            // all below any capture key.
            oMoveName name = mv.mvName;
            if (name.Equals(oMoveName.PawnPromotionRook, LanguagePrimitives.GenericEqualityComparer))
            {
                return -1;
            }
            if (name.Equals(oMoveName.PawnPromotionBishop, LanguagePrimitives.GenericEqualityComparer))
            {
                return -2;
            }
            if (name.Equals(oMoveName.PawnPromotionKnight, LanguagePrimitives.GenericEqualityComparer))
            {
                return -4;
            }
            if (name.Equals(oMoveName.PawnPromotionQueen, LanguagePrimitives.GenericEqualityComparer))
            {
                return -3;
            }
            // A quiet, non-promoting move has no capture value, so callers must pass only
            // captures, en passant or promotions.
            throw new InvalidMove();
        }

        /// <summary>
        /// Rook, bishop and knight promotions are never treated as non-losing captures. A capturing
        /// queen promotion always is, and so is any capture of an equal or higher victim Name. Every
        /// other case, including a non-capturing queen promotion, falls back to SEE.see_move with a
        /// threshold of 0.
        /// </summary>
        internal static bool IsNonLosingCapture(Move mv, Posn psn, Unit unitVar)
        {
            // These three promotion kinds return false before the captured piece is considered, so
            // even a capturing rook promotion is not counted as non-losing.
            if ((mv.mvName.Equals(oMoveName.PawnPromotionRook, LanguagePrimitives.GenericEqualityComparer) ? true : mv.mvName.Equals(oMoveName.PawnPromotionBishop, LanguagePrimitives.GenericEqualityComparer)) ? true : mv.mvName.Equals(oMoveName.PawnPromotionKnight, LanguagePrimitives.GenericEqualityComparer))
            {
                return false;
            }
            if (mv.mvCapturedPiece != -1)
            {
                if (mv.mvName.Equals(oMoveName.PawnPromotionQueen, LanguagePrimitives.GenericEqualityComparer))
                {
                    return true;
                }
                Piece pc3 = psn.Pcs[psn.Sqs[mv.From]];
                Piece pc4 = psn.Pcs[mv.mvCapturedPiece];
                // When the victim's Name is at least the attacker's, no exchange is evaluated. For
                // example, victim 4 and attacker 1 returns true at once.
                if (pc4.Name >= pc3.Name)
                {
                    return true;
                }
                // A capture of a lower Name is non-losing only if the static exchange result is
                // zero or more.
                return SEE.see_move(mv, psn) >= 0;
            }
            return SEE.see_move(mv, psn) >= 0;
        }

        /// <summary>
        /// En passant counts as a good capture without any exchange check. Every other move is
        /// decided by IsNonLosingCapture, with null passed for its unit argument.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static bool capture_is_good(Move mv, Posn psn)
        {
            if (mv.mvName.Equals(oMoveName.EnPassent, LanguagePrimitives.GenericEqualityComparer))
            {
                return true;
            }
            return IsNonLosingCapture(mv, psn, null);
        }

        /// <summary>
        /// Success rate scaled to 0..16384. For example, 3 hits out of 4 totals gives 3*16384/4 =
        /// 12288. A slot with HistTot 0 makes the integer division throw DivideByZeroException, so
        /// at least one history_good or history_bad call must have reached the slot first.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static int history_prob(Move mv, Posn psn)
        {
            int num = history_index(mv, psn);
            return ((HistHit[num] * 0x4000) / HistTot[num]);
        }

        /// <summary>
        /// Good captures rank above the killers (mvv_lva + 4000), bad ones below them but above
        /// quiet moves (mvv_lva - 4000).
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static int capture_value(Move mv, Posn psn)
        {
            // For example, mvv_lva 28 becomes 4028 when the capture is good and -3972 when it is
            // bad. Because capture keys are at most 35, every good capture scores above every bad
            // one.
            return capture_is_good(mv, psn) ? mvv_lva(mv, psn) + 4000 : mvv_lva(mv, psn) - 4000;
        }

        /// <summary>
        /// Evasion ordering: tactical moves by mvv_lva, quiet ones by history.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static int move_value_simple(Move mv, Posn psn)
        {
            // This suits only moves that mvv_lva can value when isTactical holds, since mvv_lva
            // throws on other moves.
            return mv.isTactical() ? mvv_lva(mv, psn) : quiet_move_value(mv, psn);
        }

        /// <summary>
        /// A new picker for the node, at the stage after the hash move: in a full-width node the
        /// transposition table's move, when this piece can make it here, goes first.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
        public static MvsPoss mvsPossF(Player player, Posn psn, MpGenType gentyp, int height, FSharpList<FSharpList<int>> checks)
        {
            // The new picker's Mvs starts out holding either nothing or the single matching hash
            // move.
            MvsPoss mvsp = MvsPoss.newtyp(gentyp);
            if (gentyp.IsGenAll)
            {
                // Only the move part (Item2) of the probe result is used. The int.MinValue and
                // int.MaxValue arguments are passed as the probe's bounds.
                Move hashMove = TranspositionTable.ProbeHash<int>(int.MinValue, int.MinValue, int.MaxValue, player.CurrentPositionHash, Ref.FiftyMoveDrawBase, psn).Item2;
                // The stored move is considered only if it is present and the piece it names
                // belongs to the side to move.
                if (hashMove.From != -1 && psn.Pcs[hashMove.mvPiece].pcIsWhite == player.prIsWhite)
                {
                    // The hash move is compared with this piece's freshly generated moves, and the
                    // generated copy is the one added. If none matches, Mvs stays empty and every
                    // picker treats the node as having no first move.
                    foreach (Move move in Move_gen.gen_lazy_moves(hashMove.mvPiece, psn))
                    {
                        if (MovesMatch(move, hashMove))
                        {
                            mvsp.Mvs.Add(move);
                            break;
                        }
                    }
                }
            }
            // The state is set to DoneHash for every generation type, so each mvspFin* picker
            // starts at its generation step.
            mvsp.State = MpState.DoneHash;
            return mvsp;
        }

        /// <summary>
        /// Quiet moves score -24000 plus their History entry. An untouched slot gives -24000, and
        /// an entry of 1000 gives -23000.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static int quiet_move_value(Move mv, Posn psn)
        {
            int num = history_index(mv, psn);
            return (-24000 + History[num]);
        }

        /// <summary>
        /// Full-width ordering value for one move: trans_killer first, then captures and promotions
        /// by capture_value, then the two killers, then history.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        public static int move_value(Move mv, Posn psn, int height, Move trans_killer)
        {
            if (MovesMatch(mv, trans_killer))
            {
                // 0x7ffe is 32766, above any other value this method returns.
                return 0x7ffe;
            }
            if (mv.isTactical())
            {
                return capture_value(mv, psn);
            }
            // The killer tables are indexed at height + 32. The two killers score 4 and 3, below
            // any good capture (4000 or more) and above any bad capture (-3965 at most).
            if (MovesMatch(mv, MoveTable.arrA[height + 0x20]))
            {
                return 4;
            }
            if (MovesMatch(mv, MoveTable.arrB[height + 0x20]))
            {
                return 3;
            }
            // This repeats quiet_move_value inline.
            int num = history_index(mv, psn);
            return (-24000 + History[num]);
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void note_mvv_lva(List<Move> mvl, Posn psn)
        {
            {
                // With an empty list, upperBound is -1 and the loop body never runs. Otherwise
                // each slot is replaced by a copy of its move whose seventh constructor argument
                // is the mvv_lva key, and every other field is kept.
                int upperBound = mvl.Count - 1;
                int index = 0;
                if (index <= upperBound)
                {
                    do
                    {
                        Move mv = mvl[index];
                        mvl[index] = new Move(mv.mvPiece, mv.From, mv.To, mv.mvCapturedPiece, mv.mvName, mv.pcLastMoveTurnNo, mvv_lva(mv, psn), mv.HashCodeA, mv.HashCodeB, mv.HashCodeC, mv.HashCodeD, mv.MoveTime, mv.IsThreeMoveRepetition, mv.MateScore, mv.OppPly);
                        index = index + 1;
                    }
                    while (index != upperBound + 1);
                }
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void note_moves_simple(List<Move> mvl, Posn psn)
        {
            {
                // Same rebuild loop as note_mvv_lva, with move_value_simple as the new value. It
                // is used to order evasions.
                int upperBound = mvl.Count - 1;
                int index = 0;
                if (index <= upperBound)
                {
                    do
                    {
                        Move mv = mvl[index];
                        mvl[index] = new Move(mv.mvPiece, mv.From, mv.To, mv.mvCapturedPiece, mv.mvName, mv.pcLastMoveTurnNo, move_value_simple(mv, psn), mv.HashCodeA, mv.HashCodeB, mv.HashCodeC, mv.HashCodeD, mv.MoveTime, mv.IsThreeMoveRepetition, mv.MateScore, mv.OppPly);
                        index = index + 1;
                    }
                    while (index != upperBound + 1);
                }
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void note_quiet_moves(List<Move> mvl, Posn psn)
        {
            {
                // Same rebuild loop, with the value computed inline as in quiet_move_value. It is
                // used only on lists that mvspFinAll has sorted into Quiets.
                int upperBound = mvl.Count - 1;
                int index = 0;
                if (index <= upperBound)
                {
                    do
                    {
                        Move mv = mvl[index];
                        mvl[index] = new Move(mv.mvPiece, mv.From, mv.To, mv.mvCapturedPiece, mv.mvName, mv.pcLastMoveTurnNo, -24000 + History[history_index(mv, psn)], mv.HashCodeA, mv.HashCodeB, mv.HashCodeC, mv.HashCodeD, mv.MoveTime, mv.IsThreeMoveRepetition, mv.MateScore, mv.OppPly);
                        index = index + 1;
                    }
                    while (index != upperBound + 1);
                }
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void note_captures(List<Move> mvl, Posn psn)
        {
            {
                // Same rebuild loop, giving each move capture_value, so good and bad captures land
                // 8000 apart.
                int upperBound = mvl.Count - 1;
                int index = 0;
                if (index <= upperBound)
                {
                    do
                    {
                        Move mv = mvl[index];
                        mvl[index] = new Move(mv.mvPiece, mv.From, mv.To, mv.mvCapturedPiece, mv.mvName, mv.pcLastMoveTurnNo, capture_value(mv, psn), mv.HashCodeA, mv.HashCodeB, mv.HashCodeC, mv.HashCodeD, mv.MoveTime, mv.IsThreeMoveRepetition, mv.MateScore, mv.OppPly);
                        index = index + 1;
                    }
                    while (index != upperBound + 1);
                }
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        public static void note_moves(List<Move> mvl, Posn psn, int height, Move trans_killer)
        {
            {
                // Same rebuild loop, with the full move_value, which needs the node height and
                // trans_killer.
                int upperBound = mvl.Count - 1;
                int index = 0;
                if (index <= upperBound)
                {
                    do
                    {
                        Move mv = mvl[index];
                        mvl[index] = new Move(mv.mvPiece, mv.From, mv.To, mv.mvCapturedPiece, mv.mvName, mv.pcLastMoveTurnNo, move_value(mv, psn, height, trans_killer), mv.HashCodeA, mv.HashCodeB, mv.HashCodeC, mv.HashCodeD, mv.MoveTime, mv.IsThreeMoveRepetition, mv.MateScore, mv.OppPly);
                        index = index + 1;
                    }
                    while (index != upperBound + 1);
                }
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void history_bad(Move mv, Posn psn)
        {
            // Only quiet moves are tracked. For other moves the call does nothing.
            if (!mv.isTactical())
            {
                int num = history_index(mv, psn);
                HistTot[num] = HistTot[num] + 1;
                // At 16384 tries, both counts are halved with rounding up. For example, hits 9001
                // and totals 16384 become 4501 and 8192, which keeps the ratio while letting newer
                // results count more.
                if (HistTot[num] >= 0x4000)
                {
                    HistHit[num] = ((HistHit[num] + 1) / 2);
                    HistTot[num] = ((HistTot[num] + 1) / 2);
                }
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1 })]
        public static void history_good(Move mv, Posn psn)
        {
            // Only quiet moves are tracked. A good result raises both the hit and the total count,
            // so history_prob rises.
            if (!mv.isTactical())
            {
                int num = history_index(mv, psn);
                HistTot[num] = HistTot[num] + 1;
                HistHit[num] = HistHit[num] + 1;
                // Same halving rule as history_bad, applied after the increment.
                if (HistTot[num] >= 0x4000)
                {
                    HistHit[num] = ((HistHit[num] + 1) / 2);
                    HistTot[num] = ((HistTot[num] + 1) / 2);
                }
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        public static void good_move(Move mv, Posn psn, int depth, int height)
        {
            // Captures and promotions that isTactical reports do not touch the killers or History.
            if (!mv.isTactical())
            {
                // If mv is already killer A, neither slot changes, so A and B never end up holding
                // the same move. Otherwise the old A moves down to B and mv takes its place.
                if (!MovesMatch(mv, MoveTable.arrA[height + 0x20]))
                {
                    MoveTable.arrB[height + 0x20] = MoveTable.arrA[height + 0x20];
                    MoveTable.arrA[height + 0x20] = mv;
                }
                int num = history_index(mv, psn);
                // The bonus grows quadratically with depth. For example, depth 5 adds 25 and depth
                // 10 adds 100.
                History[num] = History[num] + (depth * depth);
                // When one entry reaches 16384, every entry is halved with rounding up, for
                // example 16400 to 8200 and 7 to 4. This keeps all entries in the same order while
                // bounding their size.
                if (History[num] >= 0x4000)
                {
                    int upperBound = 768 - 1;
                    int index = 0;
                    if (index <= upperBound)
                    {
                        do
                        {
                            History[index] = ((History[index] + 1) / 2);
                            index = index + 1;
                        }
                        while (index != upperBound + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Staged move picker for full-width nodes. It fills mvsp.Mvs until index i exists. It
        /// returns false when Mvs[i] is ready and true once every stage is exhausted. Each pass
        /// through the loop moves ahead one stage: good captures, then bad captures, then killer A,
        /// then killer B, then quiet moves.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
        public static bool mvspFinAll(Player player, Posn psn, int height, MvsPoss mvsp, int i)
        {
            // Each stage may add nothing, so the loop keeps advancing until Mvs has index i or
            // DoneAll is reached.
            while (true)
            {
                // If Mvs already has index i, the method returns false without generating
                // anything.
                if (i >= mvsp.Mvs.Count)
                {
                    if (mvsp.State.IsDoneAll)
                    {
                        return true;
                    }
                    else if (mvsp.State.IsDoneHash)
                    {
                        // Every move is generated once here and split into good captures, bad
                        // captures, the two killers and quiet moves. Only the good captures are
                        // scored and appended in this pass.
                        IEnumerator<Move> enumerator = Move_gen.gen_lazy_moves_pr(player, psn).GetEnumerator();
                        try
                        {
                            while (enumerator.MoveNext())
                            {
                                Move move = enumerator.Current;
                                // If Mvs already holds a first move, that move is skipped so it is
                                // not searched twice.
                                if ((mvsp.Mvs.Count != 0) ? MovesMatch(move, mvsp.Mvs[0]) : false)
                                {
                                    continue;
                                }
                                // Only moves with a captured piece go to the capture lists. A
                                // non-capturing promotion is sorted as a killer or a quiet move.
                                if (move.mvCapturedPiece != -1)
                                {
                                    if (capture_is_good(move, psn))
                                    {
                                        mvsp.GoodCaps.Add(move);
                                    }
                                    else
                                    {
                                        mvsp.BadCaps.Add(move);
                                    }
                                }
                                else if (MovesMatch(move, MoveTable.arrA[height + 0x20]))
                                {
                                    // The killer is taken from the generated moves, so a killer
                                    // that is not available in this position never enters Mvs.
                                    mvsp.KillA = move;
                                }
                                else if (MovesMatch(move, MoveTable.arrB[height + 0x20]))
                                {
                                    mvsp.KillB = move;
                                }
                                else
                                {
                                    mvsp.Quiets.Add(move);
                                }
                            }
                        }
                        finally
                        {
                            enumerator.Dispose();
                        }
                        // Good captures are ordered by their mvv_lva key alone.
                        note_mvv_lva(mvsp.GoodCaps, psn);
                        mvsp.GoodCaps.Sort(Funcs2.CompareMove);
                        mvsp.Mvs.AddRange(mvsp.GoodCaps);
                        mvsp.State = MpState.DoneGoodCaptures;
                        continue;
                    }
                    else if (mvsp.State.IsDoneGoodCaptures)
                    {
                        // Bad captures are scored and sorted only once the search asks for an
                        // index beyond the good captures.
                        note_mvv_lva(mvsp.BadCaps, psn);
                        mvsp.BadCaps.Sort(Funcs2.CompareMove);
                        mvsp.Mvs.AddRange(mvsp.BadCaps);
                        mvsp.State = MpState.DoneBadCaptures;
                        continue;
                    }
                    else if (mvsp.State.IsDoneBadCaptures)
                    {
                        // A killer slot whose From is -1 means no matching move was generated, so it
                        // is left out.
                        Move killA = mvsp.KillA;
                        if (killA.From != -1)
                        {
                            mvsp.Mvs.Add(mvsp.KillA);
                        }
                        mvsp.State = MpState.DoneKillA;
                        continue;
                    }
                    else if (mvsp.State.IsDoneKillA)
                    {
                        Move killB = mvsp.KillB;
                        if (killB.From != -1)
                        {
                            mvsp.Mvs.Add(mvsp.KillB);
                        }
                        mvsp.State = MpState.DoneKillB;
                        continue;
                    }
                    else if (mvsp.State.IsDoneKillB)
                    {
                        // Quiet moves, non-capturing promotions among them, are ordered by History
                        // before being appended last.
                        note_quiet_moves(mvsp.Quiets, psn);
                        mvsp.Quiets.Sort(Funcs2.CompareMove);
                        mvsp.Mvs.AddRange(mvsp.Quiets);
                        mvsp.State = MpState.DoneAll;
                        continue;
                    }
                    // Any state other than the six handled here is rejected.
                    throw new InvalidMpState();
                }
                return false;
            }
        }

        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        public static bool mvspFinCaps(Player player, Posn psn, MvsPoss mvsp, int i)
        {
            while (true)
            {
                // If Mvs already covers index i, the method returns false at once.
                if (i >= mvsp.Mvs.Count)
                {
                    if (mvsp.State.IsDoneAll)
                    {
                        return true;
                    }
                    else if (mvsp.State.IsDoneHash)
                    {
                        IEnumerator<Move> enumerator;
                        // Without a first move in Mvs, every good capture is kept. Bad captures
                        // are discarded in both branches, so this picker never yields them.
                        if (mvsp.Mvs.Count == 0)
                        {
                            enumerator = Move_gen.gen_captures_pr(player, psn).GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    Move move = enumerator.Current;
                                    if (capture_is_good(move, psn))
                                    {
                                        mvsp.GoodCaps.Add(move);
                                    }
                                }
                            }
                            finally
                            {
                                enumerator.Dispose();
                            }
                        }
                        else
                        {
                            // The move already in Mvs[0] is skipped during generation.
                            Move hashMove = mvsp.Mvs[0];
                            enumerator = Move_gen.gen_captures_pr(player, psn).GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    Move move = enumerator.Current;
                                    // A move equal to Mvs[0] is left out, so the first move is not
                                    // added again.
                                    if ((!MovesMatch(move, hashMove) ? capture_is_good(move, psn) : false))
                                    {
                                        mvsp.GoodCaps.Add(move);
                                    }
                                }
                            }
                            finally
                            {
                                enumerator.Dispose();
                            }
                        }
                        // The captures-only picker finishes in a single stage, going straight from
                        // DoneHash to DoneAll.
                        note_mvv_lva(mvsp.GoodCaps, psn);
                        mvsp.GoodCaps.Sort(Funcs2.CompareMove);
                        mvsp.Mvs.AddRange(mvsp.GoodCaps);
                        mvsp.State = MpState.DoneAll;
                        continue;
                    }
                    throw new InvalidMpState();
                }
                return false;
            }
        }

        /// <summary>
        /// Picker for positions in check. All evasions are produced at once and ordered by
        /// move_value_simple. A move equal to Mvs[0] is left out.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
        public static bool mvspFinEvas(Player player, Posn psn, FSharpList<FSharpList<int>> checks, MvsPoss mvsp, int i)
        {
            while (true)
            {
                if (i >= mvsp.Mvs.Count)
                {
                    if (mvsp.State.IsDoneAll)
                    {
                        return true;
                    }
                    else if (mvsp.State.IsDoneHash)
                    {
                        // Every evasion is generated as one list, with no good or bad capture
                        // split.
                        List<Move> evasions = Move_gen.gen_evasions_pr(player, psn, checks);
                        if (mvsp.Mvs.Count == 0)
                        {
                            // With no first move to exclude, every evasion is kept.
                            mvsp.Evasions.AddRange(evasions);
                        }
                        else
                        {
                            Move hashMove = mvsp.Mvs[0];
                            IEnumerator<Move> enumerator = evasions.GetEnumerator();
                            try
                            {
                                while (enumerator.MoveNext())
                                {
                                    Move move = enumerator.Current;
                                    if (!MovesMatch(move, hashMove))
                                    {
                                        mvsp.Evasions.Add(move);
                                    }
                                }
                            }
                            finally
                            {
                                enumerator.Dispose();
                            }
                        }
                        // Evasions get mvv_lva keys for tactical moves and history scores for
                        // quiet ones, and are then sorted in a single pass.
                        note_moves_simple(mvsp.Evasions, psn);
                        mvsp.Evasions.Sort(Funcs2.CompareMove);
                        mvsp.Mvs.AddRange(mvsp.Evasions);
                        // After this stage the picker is exhausted, and any later index beyond Mvs
                        // returns true.
                        mvsp.State = MpState.DoneAll;
                        continue;
                    }
                    // Any state other than DoneAll or DoneHash is rejected.
                    throw new InvalidMpState();
                }
                return false;
            }
        }

        /// <summary>
        /// Chooses the picker from mvsp.GenTyp. Evasions take priority over captures-only, and any
        /// other kind uses the full staged order.
        /// </summary>
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1, 1 })]
        public static bool mvspFin(Player player, Posn psn, FSharpList<FSharpList<int>> checks, int height, MvsPoss mvsp, int i)
        {
            // The evasion test comes first, so a picker flagged for evasions never reaches the
            // captures-only check.
            if (mvsp.GenTyp.IsGenEvasions)
            {
                return mvspFinEvas(player, psn, checks, mvsp, i);
            }
            else if (mvsp.GenTyp.IsGenCaptures)
            {
                return mvspFinCaps(player, psn, mvsp, i);
            }
            else
            {
                // Only this path uses height, which it needs for the killer slots.
                return mvspFinAll(player, psn, height, mvsp, i);
            }
        }

        /// <summary>
        /// Thrown by mvv_lva for a quiet, non-promoting move. It has no data, so any two instances
        /// compare equal.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Exception)]
        public class InvalidMove : Exception, System.Collections.IStructuralEquatable
        {
            public InvalidMove()
            {
            }

            protected InvalidMove(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
                : base(info, context)
            {
            }

            /// <summary>
            /// Every path returns 0, consistent with all InvalidMove instances being equal.
            /// </summary>
            public int GetHashCode(System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    return 0;
                }
                return 0;
            }

            public override int GetHashCode()
            {
                if (this != null)
                {
                    return 0;
                }
                return 0;
            }

            /// <summary>
            /// Returns true for any Exception that passes the InvalidMove type test, and false for
            /// other exceptions and for non-exception objects.
            /// </summary>
            public bool Equals(object obj, System.Collections.IEqualityComparer comp)
            {
                if (this != null)
                {
                    Exception ex = obj as Exception;
                    if (ex != null)
                    {
                        if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<InvalidMove>(ex))
                        {
                            return false;
                        }
                        return true;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Matches on type alone. A null argument gives false.
            /// </summary>
            public bool Equals(Exception obj)
            {
                if (this != null)
                {
                    if (obj != null)
                    {
                        if (!LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<InvalidMove>(obj))
                        {
                            return false;
                        }
                        return true;
                    }
                    return false;
                }
                return obj == null;
            }

            /// <summary>
            /// Anything that is not an Exception is unequal, and exceptions go to the type test in
            /// Equals(Exception).
            /// </summary>
            public override bool Equals(object obj)
            {
                InvalidMove self = this;
                Exception ex = obj as Exception;
                if (ex != null)
                {
                    return self.Equals(ex);
                }
                return false;
            }
        }
    }
}
