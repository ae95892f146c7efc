/*
 * Runs a negamax alpha-beta search with a capture-only search below depth zero, null-move pruning,
 * null-window re-searches, a transposition table and two killer-move slots per ply. Aspirate
 * starts AlphaBeta on the current analysis with the full window. AlphaBeta probes the hash, scores
 * leaves, may try a null move, then hands the generated moves to SearchMoveLoop, which calls
 * AlphaBeta for each reply with the window negated. Every level shares the one position in
 * an.CurrentPosn, so each move played in the loop is undone before the next. Setting the stop flag
 * in gmanals makes every later AlphaBeta call return beta at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using App.Support;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Search
    {
        static Search()
        {
            // The write runs SearchGlobals' static constructor, which sets the values below.
            SearchGlobals.InitTrigger = 0;
        }

        public static int MinimumSearchDepth
        {
            [DebuggerNonUserCode]
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// One above int.MinValue so that negating a bound never overflows: -MIN_SCORE is
        /// MAX_SCORE, and the root window (MIN_SCORE, MAX_SCORE) negates to itself. int.MinValue
        /// stays free as the no-entry value from ProbeHash.
        /// </summary>
        public static int MIN_SCORE
        {
            [DebuggerNonUserCode]
            get
            {
                return int.MinValue + 1;
            }
        }

        public static int MAX_SCORE
        {
            [DebuggerNonUserCode]
            get
            {
                return int.MaxValue;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static search_current_t SearchCurrent
        {
            get
            {
                return SearchGlobals.CurrentState;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static search_info_t SearchInfo
        {
            get
            {
                return SearchGlobals.InfoState;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static Move Move_Blank
        {
            get
            {
                return SearchGlobals.BlankMove;
            }
        }

        /// <summary>
        /// Setting this changes only MaxDepth; the depth already passed to gmanals when the globals
        /// were built is unaffected.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Value)]
        public static int MaximumSearchDepth
        {
            get
            {
                return SearchGlobals.MaxDepth;
            }
            set
            {
                SearchGlobals.MaxDepth = value;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static Anals gmanals
        {
            get
            {
                return SearchGlobals.Analyses;
            }
        }

        /// <summary>
        /// Returns the depth extension for a reply. It is 1 for a recapture: the previous move and
        /// the reply both capture, on the same To, pieces of the same Eval.Value. It is also 1 when
        /// a pawn moves to rank index 6 for white or index 1 for black. Otherwise it is 0.
        /// </summary>
        internal static int ScoreRefutation(Move moveAnalysed, Anal an, Move mpr, Unit unitVar)
        {
            int result;
            // From == -1 marks an empty move, as in the killer slots, so no recapture is counted
            // without a real previous move.
            if ((moveAnalysed.From != -1 && moveAnalysed.mvCapturedPiece != -1)
                && mpr.mvCapturedPiece != -1 && Eval.Value(moveAnalysed.mvCapturedPiece, an.CurrentPosn)
                == Eval.Value(mpr.mvCapturedPiece, an.CurrentPosn) && moveAnalysed.To
                == mpr.To)
            {
                result = 1;
            }
            else
            {
                bool b;
                if (an.CurrentPosn.Pcs[mpr.mvPiece].Name == enmName.Pawn)
                {
                    if (an.CurrentPosn.Pcs[mpr.mvPiece].pcIsWhite && Ref.Rank[mpr.To] == 6)
                    {
                        b = true;
                    }
                    else
                    {
                        b = !an.CurrentPosn.Pcs[mpr.mvPiece].pcIsWhite
                             && Ref.Rank[mpr.To] == 1;
                    }
                }
                else
                {
                    b = false;
                }
                if (b)
                {
                    result = 1;
                }
                else
                {
                    result = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Gives the depth extension for one reply: 1 whenever the side to move is in check,
        /// whatever the reply, otherwise ScoreRefutation's result. SearchMoveLoop adds it both to
        /// the child depth and to intTotalExtensions.
        /// </summary>
        internal static int ScoreReplyMove<T>(Move moveAnalysed, Anal an, bool blnIsInCheck, T ma, Move mpr)
        {
            int result;
            if (blnIsInCheck)
            {
                result = 1;
            }
            else
            {
                result = Search.ScoreRefutation(moveAnalysed, an, mpr, null);
            }
            return result;
        }

        /// <summary>
        /// Keeps the second killer slot for a ply and may promote mb into the first. Slots sit at
        /// ply + 32 because ply reaches zero and below during the capture search; ply -5 uses index
        /// 27. An empty slot takes mb, a higher-scoring different move replaces B or, when it also
        /// beats moveKillerA, moves the old A down to B and takes A. A move scoring no higher than
        /// B is dropped.
        /// </summary>
        internal static void StoreKillerB(int ply, Move mb, Move moveKillerA, Unit unitVar)
        {
            Move move = MoveTable.arrB[ply + 32];
            if (move.From == -1)
            {
                MoveTable.arrB[ply + 32] = mb;
            }
            else if (Sort.MovesMatch(mb, move))
            {
                Move[] array = MoveTable.arrB;
                int num = ply + 32;
                int num2 = mb.Score;
                // The same move is already stored, so only mb's newer score is copied into it.
                array[num] = new Move(move.mvPiece, move.From, move.To, move.mvCapturedPiece, move.mvName, move.pcLastMoveTurnNo, num2,
                    move.HashCodeA, move.HashCodeB, move.HashCodeC, move.HashCodeD, move.MoveTime, move.IsThreeMoveRepetition,
                    move.MateScore, move.OppPly);
            }
            else if (mb.Score > move.Score)
            {
                if (mb.Score > moveKillerA.Score)
                {
                    MoveTable.arrB[ply + 32] = moveKillerA;
                    MoveTable.arrA[ply + 32] = mb;
                }
                else
                {
                    MoveTable.arrB[ply + 32] = mb;
                }
            }
        }

        /// <summary>
        /// Records a cutoff move as a killer only when it captures nothing and the move leading
        /// here was not a null move; an empty moveAnalysed, as at the root, also qualifies. Slot A
        /// takes mb when empty or refreshes its score when it holds the same move; any other move
        /// goes to StoreKillerB with the current A, which may swap the two.
        /// </summary>
        internal static void StoreKiller(int ply, Move moveAnalysed, Move mb)
        {
            bool flag;
            if (mb.mvCapturedPiece == -1)
            {
                if (moveAnalysed.From == -1)
                {
                    flag = true;
                }
                else
                {
                    oMoveName type = moveAnalysed.mvName;
                    oMoveName nullMove = oMoveName.NullMove;
                    flag = !type.Equals(nullMove, LanguagePrimitives.GenericEqualityComparer);
                }
            }
            else
            {
                flag = false;
            }
            if (flag)
            {
                Move move = MoveTable.arrA[ply + 32];
                if (move.From == -1)
                {
                    MoveTable.arrA[ply + 32] = mb;
                }
                else if (Sort.MovesMatch(mb, move))
                {
                    Move[] array = MoveTable.arrA;
                    int num = ply + 32;
                    int num2 = mb.Score;
                    array[num] = new Move(move.mvPiece, move.From, move.To, move.mvCapturedPiece, move.mvName, move.pcLastMoveTurnNo, num2,
                        move.HashCodeA, move.HashCodeB, move.HashCodeC, move.HashCodeD, move.MoveTime, move.IsThreeMoveRepetition,
                        move.MateScore, move.OppPly);
                }
                else
                {
                    StoreKillerB(ply, mb, move, null);
                }
            }
        }

        /// <summary>
        /// Walks the generated moves from index i, carrying the node's running state in its
        /// parameters: ma is the best score so far, mb the best move, ht the hash bound type, bl
        /// whether ma has been raised, il the count of legal moves searched and mpv the best line.
        /// It returns that line and score, or beta on a cutoff.
        /// </summary>
        internal static Tuple<List<Move>, int> SearchMoveLoop(int ply, Player player, Move moveAnalysed,
            int intTotalExtensions, int depth, int beta, Anal an, FSharpList<FSharpList<int>> checks,
            bool blnIsInCheck, int intScoreAtEntry, List<Move> movesPV, MpGenType gntyp, MvsPoss movesPossible, int i,
            int ma, oHashType ht, Move mb, bool bl, int il, List<Move> mpv)
        {
            Tuple<List<Move>, int> result;
            while (true)
            {
                int num;
                if (Sort.mvspFin(player, an.CurrentPosn, checks, ply, movesPossible, i))
                {
                    // il == 0 means no move was legal or none was generated, so the position is
                    // scored directly instead of returning ma.
                    if (il == 0)
                    {
                        num = Eval.Score(player, an.CurrentPosn, blnIsInCheck, checks);
                    }
                    else
                    {
                        num = ma;
                    }
                    // mb takes the first legal move searched even when it does not raise ma, so an
                    // entry is written whenever any move was searched; ht stays Alpha unless some
                    // move raised ma.
                    if (mb.From != -1)
                    {
                        TranspositionTable.RecordHash(ply, num, ht, mb, player.CurrentPositionHash, an.CurrentPosn);
                    }
                    result = new Tuple<List<Move>, int>(mpv, num);
                    break;
                }
                Move move = movesPossible.Mvs[i];
                // A move the position refuses is skipped without counting towards il.
                if (!Move_do.DoMoveOK(move, an.CurrentPosn))
                {
                    i += 1;
                }
                else
                {
                    int num2;
                    // Replies in the capture search get no extension.
                    if (!gntyp.Equals(MpGenType.GenCaptures, LanguagePrimitives.GenericEqualityComparer))
                    {
                        num2 = ScoreReplyMove(moveAnalysed, an, blnIsInCheck, ma, move);
                    }
                    else
                    {
                        num2 = 0;
                    }
                    int num3 = num2;
                    Tuple<List<Move>, int> tuple2;
                    // Once ma has been raised, each later move is first tried with the null window
                    // (-ma - 1, -ma) and re-searched with the full (-beta, -ma) window only when
                    // its score lands strictly between ma and beta. Example: with ma 50 and beta
                    // 200, a null-window score of 80 triggers a re-search; 40 or 250 does not.
                    if (bl)
                    {
                        Tuple<List<Move>, int> tuple = AlphaBeta(Attack.OtherPlayer(player), ply - 1,
                            depth + num3 - 1, -ma - 1, -ma, move, movesPV, intTotalExtensions + num3, an);
                        int item = tuple.Item2;
                        List<Move> item2 = tuple.Item1;
                        bool flag;
                        if (-item > ma)
                        {
                            flag = (-item < beta);
                        }
                        else
                        {
                            flag = false;
                        }
                        if (flag)
                        {
                            Tuple<List<Move>, int> tuple3 = AlphaBeta(Attack.OtherPlayer(player), ply - 1,
                                depth + num3 - 1, -beta, -ma, move, movesPV, intTotalExtensions + num3, an);
                            int item3 = tuple3.Item2;
                            List<Move> item4 = tuple3.Item1;
                            tuple2 = new Tuple<List<Move>, int>(item4, -item3);
                        }
                        else
                        {
                            tuple2 = new Tuple<List<Move>, int>(item2, -item);
                        }
                    }
                    else
                    {
                        Tuple<List<Move>, int> tuple = AlphaBeta(Attack.OtherPlayer(player), ply - 1,
                            depth + num3 - 1, -beta, -ma, move, movesPV, intTotalExtensions + num3, an);
                        int item5 = tuple.Item2;
                        tuple2 = new Tuple<List<Move>, int>(tuple.Item1, -item5);
                    }
                    Tuple<List<Move>, int> tuple4 = tuple2;
                    int item6 = tuple4.Item2;
                    List<Move> item7 = tuple4.Item1;
                    int num4;
                    // In the capture search a line never scores below the static score at entry,
                    // since the side to move may decline every capture. Example: entry score 30
                    // and a capture line scoring -100 is taken as 30.
                    if (gntyp.Equals(MpGenType.GenCaptures, LanguagePrimitives.GenericEqualityComparer) && item6 < intScoreAtEntry)
                    {
                        num4 = intScoreAtEntry;
                    }
                    else
                    {
                        num4 = item6;
                    }
                    int num5 = num4;
                    // The searched score is written back into the move list, and mbf carries it
                    // into the killers, the hash and the line.
                    movesPossible.Mvs[i] = new Move(move.mvPiece, move.From, move.To, move.mvCapturedPiece, move.mvName,
                        move.pcLastMoveTurnNo, num5, move.HashCodeA, move.HashCodeB, move.HashCodeC, move.HashCodeD,
                        move.MoveTime, move.IsThreeMoveRepetition, move.MateScore, move.OppPly);
                    Move mbf = new Move(move.mvPiece, move.From, move.To, move.mvCapturedPiece, move.mvName, move.pcLastMoveTurnNo, num5,
                        move.HashCodeA, move.HashCodeB, move.HashCodeC, move.HashCodeD, move.MoveTime, move.IsThreeMoveRepetition,
                        move.MateScore, move.OppPly);
                    // The shared position must be back in this node's state before any return or
                    // the next move is tried.
                    Move_do.Undo(mbf, an.CurrentPosn);
                    // Fail-hard cutoff: beta is returned rather than num5. The hash entry needs mb
                    // from an earlier move, so a cutoff by the first legal move records nothing.
                    if (num5 >= beta)
                    {
                        // move still holds its score from move generation here, not the search
                        // result.
                        if (move.Score < 20000)
                        {
                            StoreKiller(ply, moveAnalysed, mbf);
                        }
                        if (mb.From != -1)
                        {
                            TranspositionTable.RecordHash(ply, beta, oHashType.Beta, mbf, player.CurrentPositionHash, an.CurrentPosn);
                        }
                        result = new Tuple<List<Move>, int>(mpv, beta);
                        break;
                    }
                    List<Move> list;
                    // The new line is mbf followed by the child's line; an empty child line adds
                    // nothing after mbf.
                    if (num5 > ma)
                    {
                        list = new List<Move>();
                        list.Add(mbf);
                        int num6 = 0;
                        int num7 = item7.Count - 1;
                        if (num6 <= num7)
                        {
                            int num8;
                            do
                            {
                                list.Add(item7[num6]);
                                num8 = num6;
                                num6 = num8 + 1;
                            } while (num8 + 1 != num7 + 1);
                        }
                    }
                    else
                    {
                        list = mpv;
                    }
                    List<Move> item8 = list;
                    // Sets the stop flag once the clock has passed the time limit, but not in
                    // analysis or pondering mode, not at search depth 1 and only when the player
                    // has a thread. Each later child then returns its beta, -ma, as soon as it is
                    // entered.
                    Thread thread = player.CurrentThread;
                    if (thread != null && !Funcs2.IsInAnalyseMode
                        && !Funcs2.IsPondering && an.CurrentSearchDepth > 1 &&
                        DateTime.Now - player.Clock.StartTime > player.CurrentMaxSearchTime)
                    {
                        gmanals.setimm(true);
                    }
                    // Raising ma makes this the best move, switches the bound to Exact and turns
                    // on null-window searches for the remaining moves.
                    if (num5 > ma)
                    {
                        mpv = item8;
                        il = il + 1;
                        bl = true;
                        mb = mbf;
                        ht = oHashType.Exact;
                        ma = num5;
                        i += 1;
                    }
                    else if (mb.From == -1)
                    {
                        mpv = item8;
                        il = il + 1;
                        mb = mbf;
                        i += 1;
                    }
                    else
                    {
                        mpv = item8;
                        il = il + 1;
                        i += 1;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Searches one node for player with window (alpha, beta) and returns the best line and its
        /// score. ply falls by one per level regardless of extensions and is what the hash and
        /// killer code receive; depth alone decides when the capture search starts.
        /// </summary>
        public static Tuple<List<Move>, int> AlphaBeta(Player player, int ply, int depth, int alpha, int beta,
            Move moveAnalysed, List<Move> movesPV_Parent, int intTotalExtensions, Anal an)
        {
            // When the stop flag is set, or the move that led here has IsThreeMoveRepetition, the node returns
            // beta without searching.
            if (gmanals.getimm() || (moveAnalysed.From != -1 && moveAnalysed.IsThreeMoveRepetition))
            {
                return new Tuple<List<Move>, int>(movesPV_Parent, beta);
            }
            FSharpList<FSharpList<int>> fsharpList = Move_gen.do_checks(an.CurrentPosn);
            bool flag = fsharpList.Length > 0;
            // Counts every node past the early exit, hash hits included.
            an.PosSearched++;
            Tuple<int, Move> tuple = TranspositionTable.ProbeHash<int>(ply, alpha, beta, player.CurrentPositionHash,
                Ref.FiftyMoveDrawBase, an.CurrentPosn);
            // int.MinValue from ProbeHash means no usable entry; otherwise the stored move becomes
            // the whole line.
            if (tuple.Item1 != int.MinValue)
            {
                List<Move> list = new List<Move>();
                list.Add(tuple.Item2);
                // Scores beyond ±1000000 are divided by mateFound - depth when that is positive.
                // Example: a stored 3000000 with mateFound 5 at depth 2 returns 1000000.
                if ((tuple.Item1 > 1000000 || tuple.Item1 < -1000000) && gmanals.mateFound - depth > 0)
                {
                    return new Tuple<List<Move>, int>(list, tuple.Item1 / (gmanals.mateFound - depth));
                }
                return new Tuple<List<Move>, int>(list, tuple.Item1);
            }
            int num;
            if (depth <= 0)
            {
                num = Eval.Score(player, an.CurrentPosn, flag, fsharpList);
            }
            else
            {
                num = 0;
            }
            int num2 = num;
            int num3;
            // At depth <= 0 the static score is the stand-pat value, divided the same way when
            // beyond ±1000000 (2000000 with mateFound 4 at depth 0 gives 500000); at depth > 0
            // int.MinValue marks that no static score was taken.
            if (depth <= 0)
            {
                if (num2 > 1000000 || num2 < -1000000)
                {
                    num3 = num2 / (gmanals.mateFound - depth);
                }
                else
                {
                    num3 = num2;
                }
            }
            else
            {
                num3 = int.MinValue;
            }
            int num4 = num3;
            bool flag2;
            if (depth <= 0)
            {
                oMoveName type = moveAnalysed.mvName;
                oMoveName pawnPromotionQueen = oMoveName.PawnPromotionQueen;
                // At the leaf, a node reached by a move that captures nothing returns the static
                // score, unless that move is a queen promotion.
                flag2 = moveAnalysed.mvCapturedPiece == -1
                    && !type.Equals(pawnPromotionQueen, LanguagePrimitives.GenericEqualityComparer);
            }
            else
            {
                flag2 = false;
            }
            if (flag2)
            {
                return new Tuple<List<Move>, int>(movesPV_Parent, num4);
            }
            // The null-move reduction R is 3 above depth 6, else 2, and the pass is tried only
            // when depth > R + 1. Example: depth 7 gives R 3 and child depth 3; depth 4 gives R 2
            // and child depth 1; depth 3 is not tried. It is also skipped at the root, right after
            // another null move, in the end stage and in check.
            int num6 = (depth > 6 ? 3 : 2);
            bool flag4;
            if (depth > num6 + 1 && moveAnalysed.From != -1)
            {
                oMoveName type2 = moveAnalysed.mvName;
                oMoveName nullMove = oMoveName.NullMove;
                flag4 = !type2.Equals(nullMove, LanguagePrimitives.GenericEqualityComparer)
                    && !Funcs2.Stage(an.CurrentPosn).Equals(oStage.End, LanguagePrimitives.GenericEqualityComparer)
                    && !flag;
            }
            else
            {
                flag4 = false;
            }
            Tuple<List<Move>, int> tuple2;
            if (flag4)
            {
                Move move = an.CurrentPosn.CreateMove(oMoveName.NullMove, -1, -1, -1, -1, 0);
                // The side to move passes. A result of at least beta from the (-beta, -beta + 1)
                // window at depth - R - 1 lets this node cut. The other side is to move in the
                // subtree and the score cache, kept for the side to move, is cleared; both are
                // restored afterwards.
                int scr = an.CurrentPosn.Scr;
                an.CurrentPosn.PlayerToPlay = Attack.OtherPlayer(player);
                an.CurrentPosn.Scr = -1;
                tuple2 = AlphaBeta(Attack.OtherPlayer(player), ply - 1, depth - num6 - 1, -beta, -beta + 1,
                    move, new List<Move>(), intTotalExtensions, an);
                an.CurrentPosn.PlayerToPlay = player;
                an.CurrentPosn.Scr = scr;
            }
            else
            {
                // Without a null move this holds -num4, so the test below sees num4 itself. At
                // depth <= 0 that is the stand-pat test: a static score of at least beta returns
                // beta. At depth > 0 num4 is int.MinValue, whose negation stays int.MinValue in
                // unchecked arithmetic, so the test passes for any beta above it.
                tuple2 = new Tuple<List<Move>, int>(new List<Move>(), -num4);
            }
            Tuple<List<Move>, int> tuple3 = tuple2;
            int item = tuple3.Item2;
            List<Move> item2 = tuple3.Item1;
            bool flag5 = -item < beta;
            Tuple<List<Move>, int> result2;
            if (!flag5)
            {
                result2 = new Tuple<List<Move>, int>(movesPV_Parent, beta);
            }
            else
            {
                // In check all evasions are generated at any depth; otherwise all moves above
                // depth 0 and only captures at or below it.
                MpGenType mpGenType = flag ? MpGenType.GenEvasions : (depth > 0 ? MpGenType.GenAll : MpGenType.GenCaptures);
                MvsPoss currentMpMoves = Sort.mvsPossF(player, an.CurrentPosn, mpGenType, ply, fsharpList);
                // The loop starts at move 0 with ma = alpha, bound Alpha, Move_Blank as best move,
                // no raised score and no moves counted. num2, the static score or 0, is the
                // capture-search floor; item2, the null move's line or an empty list, is what each
                // child returns as its line when it exits early.
                result2 = SearchMoveLoop(ply, player, moveAnalysed, intTotalExtensions, depth, beta, an, fsharpList, flag,
                    num2, item2, mpGenType, currentMpMoves, 0, alpha, oHashType.Alpha, Move_Blank, false, 0,
                    movesPV_Parent);
            }
            return result2;
        }

        /// <summary>
        /// Starts a root search for gmanals.CurrentAnal with the full window, using the analysis's
        /// CurrentSearchDepth as both ply and depth, Move_Blank as the previous move, an empty line
        /// and no extensions.
        /// </summary>
        public static Tuple<List<Move>, int> Aspirate<TDepth, TScore>(Player player, TDepth depth, TScore lastS)
        {
            Anal currentAnal = gmanals.CurrentAnal;
            return AlphaBeta(player, currentAnal.CurrentSearchDepth, currentAnal.CurrentSearchDepth, MIN_SCORE,
                MAX_SCORE, Move_Blank, new List<Move>(), 0, currentAnal);
        }
    }
}
