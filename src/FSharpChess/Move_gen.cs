/*
 * Generates chess moves on a Posn board, whose Sqs maps a square ord to a piece id (-1 when empty)
 * and whose Pcs maps a piece id to its Piece. Movement comes from tables in Ref: step lists, rays
 * running outward from a square, and pawn push and attack squares. gen_lazy_moves and gen_captures
 * build pseudo-legal lists through closure classes that all append into one shared List<Move>.
 * GenerateLegalMoves and the AnyLegalMove and NoLegalMove helpers then try each move with
 * Move_do.DoMoveOK and Undo. do_checks returns the lines of attack on the king of the side to
 * move, and the gen_evasions_* functions use them to build only candidate answers to check, which
 * IsInCheckMate tests for any legal one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
namespace FSharpChess
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Move_gen
    {
        /// <summary>
        /// Walks the rays of a slider: r is the ray being scanned and rl holds the rays still to
        /// do. Empty squares are passed over. The first occupied square ends the ray, and it
        /// becomes a Standard capture only if it holds an enemy that is not a king. An own piece
        /// ends the ray with nothing added.
        /// </summary>
        internal static void AddRayCaptures(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
        {
            while (true)
            {
                // The current ray is used up, or was empty as given: move to the next ray, or
                // finish when none remain.
                if (r.IsEmpty)
                {
                    if (rl.IsEmpty)
                    {
                        return;
                    }
                    r = rl.Head;
                    rl = rl.Tail;
                    continue;
                }
                int ord = r.Head;
                if (psn.Sqs[ord] == -1)
                {
                    r = r.Tail;
                    continue;
                }
                if (psn.Pcs[psn.Sqs[ord]].pcIsWhite != pccol && psn.Pcs[psn.Sqs[ord]].Name != enmName.King)
                {
                    ans.Add(psn.CreateMove(oMoveName.Standard, pcid, pc.Sq, ord, psn.Sqs[ord], 0));
                }
                // A blocker ends this ray whatever its colour, so the scan jumps straight to the
                // next ray instead of taking r.Tail.
                if (rl.IsEmpty)
                {
                    return;
                }
                r = rl.Head;
                rl = rl.Tail;
            }
        }

        /// <summary>
        /// Adds a typ move from pcsqord to ord only when ord holds an enemy piece other than a
        /// king; empty squares and own pieces add nothing. CaptureMoveAdder calls it with Standard.
        /// </summary>
        internal static void AddCaptureAt(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, int ord, oMoveName typ)
        {
            int target = psn.Sqs[ord];
            if (target != -1 && psn.Pcs[target].pcIsWhite != pccol && psn.Pcs[target].Name != enmName.King)
            {
                ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, target, 0));
            }
        }

        /// <summary>
        /// Capture-only pawn moves for a pawn below its 7th rank: capOK is applied to each diagonal
        /// attack square for the pawn's colour, then each en passant side is tried. pccol true
        /// selects the PW tables and false the PB tables.
        /// </summary>
        internal static void AddPawnCaptures(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, int pcsqord, FSharpFunc<int, Unit> capOK, Unit unitVar)
        {
            ListModule.Iterate<int>(capOK, pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord]);
            // epPWl and epPBl say whether a left-side en passant can arise at all from this square
            // for that colour; epPlpc gives the neighbouring square whose occupant would be taken.
            if ((Ref.epPWl[pcsqord] && pccol) || (Ref.epPBl[pcsqord] && !pccol))
            {
                int victim = psn.Sqs[Ref.epPlpc[pcsqord]];
                // The victim must be an enemy pawn that has moved once, on the turn before this one. A
                // neighbouring pawn failing any of these cannot be taken en passant.
                if (victim != -1 && psn.Pcs[victim].NoOfMoves == 1 && psn.Pcs[victim].LastMoveTurnNo == psn.Trn - 1 && psn.Pcs[victim].Name == enmName.Pawn && psn.Pcs[victim].pcIsWhite != pc.pcIsWhite)
                {
                    // The capturing pawn lands on the square the victim skipped, not on the
                    // victim's square, so the victim's id is passed separately as the captured
                    // piece.
                    int skipord = pccol ? Ref.epPWlto[pcsqord] : Ref.epPBlto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pcsqord, skipord, victim, 0));
                }
            }
            // Same test for the right-hand neighbour, through the epP..r tables.
            if ((Ref.epPWr[pcsqord] && pccol) || (Ref.epPBr[pcsqord] && !pccol))
            {
                int victim = psn.Sqs[Ref.epPrpc[pcsqord]];
                if (victim != -1 && psn.Pcs[victim].NoOfMoves == 1 && psn.Pcs[victim].LastMoveTurnNo == psn.Trn - 1 && psn.Pcs[victim].Name == enmName.Pawn && psn.Pcs[victim].pcIsWhite != pc.pcIsWhite)
                {
                    int skipord = pccol ? Ref.epPWrto[pcsqord] : Ref.epPBrto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pc.Sq, skipord, victim, 0));
                }
            }
        }

        /// <summary>
        /// Piece ids first..first+15 belong to one side: 0-15 when pr.prIsWhite is true, otherwise 16-31.
        /// Ids whose Sq is -1 are skipped. The capacity of 80 is only a presize, so more moves
        /// still fit.
        /// </summary>
        public static List<Move> gen_captures_pr(Player pr, Posn psn)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 80;
            int first = pr.prIsWhite ? 0 : 16;
            for (int pcid = first; pcid < first + 16; pcid++)
            {
                if (psn.Pcs[pcid].Sq != -1)
                {
                    list.AddRange(gen_captures(pcid, psn));
                }
            }
            return list;
        }

        /// <summary>
        /// Works like AddRayCaptures, but every empty square passed on a ray also becomes a quiet
        /// Standard move with captured id -1. Example: a rook ray with two empty squares and then
        /// an enemy knight adds three moves on that ray; if the third square held an own piece it
        /// would add two.
        /// </summary>
        internal static void AddRayMoves(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
        {
            while (true)
            {
                if (r.IsEmpty)
                {
                    if (rl.IsEmpty)
                    {
                        return;
                    }
                    r = rl.Head;
                    rl = rl.Tail;
                    continue;
                }
                int ord = r.Head;
                if (psn.Sqs[ord] == -1)
                {
                    ans.Add(psn.CreateMove(oMoveName.Standard, pcid, pc.Sq, ord, -1, 0));
                    r = r.Tail;
                    continue;
                }
                // A king on the ray is never taken, but the ray still ends there.
                if (psn.Pcs[psn.Sqs[ord]].pcIsWhite != pccol && psn.Pcs[psn.Sqs[ord]].Name != enmName.King)
                {
                    ans.Add(psn.CreateMove(oMoveName.Standard, pcid, pc.Sq, ord, psn.Sqs[ord], 0));
                }
                if (rl.IsEmpty)
                {
                    return;
                }
                r = rl.Head;
                rl = rl.Tail;
            }
        }

        /// <summary>
        /// Same rule as AddCaptureAt: adds a typ move to ord only over an enemy non-king. It is
        /// reached through TypedCaptureAdder, CaptureAdder and AddPromotionCaptures, where typ is a
        /// promotion kind or Standard.
        /// </summary>
        internal static void AddTypedCapture(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, int ord, oMoveName typ)
        {
            int target = psn.Sqs[ord];
            if (target != -1 && psn.Pcs[target].pcIsWhite != pccol && psn.Pcs[target].Name != enmName.King)
            {
                ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, target, 0));
            }
        }

        /// <summary>
        /// Adds a typ move to ord only when ord is empty, so a pawn push never captures. target is
        /// then -1 and becomes the move's captured id.
        /// </summary>
        internal static void AddQuietMove(int pcid, Posn psn, List<Move> ans, int pcsqord, int ord, oMoveName typ)
        {
            int target = psn.Sqs[ord];
            if (target == -1)
            {
                ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, target, 0));
            }
        }

        /// <summary>
        /// Pseudo-legal moves for a pawn not on its 7th rank, added in this order: diagonal
        /// captures through capOK, the one-step push, the two-step push and both en passant
        /// captures.
        /// </summary>
        internal static void AddPawnMoves(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, int pcsqord, FSharpFunc<int, Unit> capOK, Unit unitVar)
        {
            ListModule.Iterate<int>(capOK, pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord]);
            int ord = pccol ? Ref.movPW[pcsqord] : Ref.movPB[pcsqord];
            AddQuietMove(pcid, psn, ans, pcsqord, ord, oMoveName.Standard);
            // movPW2 and movPB2 hold -1 where no two-step push exists, which the test below relies
            // on.
            int ord2 = pccol ? Ref.movPW2[pcsqord] : Ref.movPB2[pcsqord];
            // The two-step push also needs the one-step square empty; AddQuietMove then checks the
            // landing square. Example: a pawn with a piece directly in front of it gets neither
            // push.
            if (ord2 != -1 && psn.Sqs[ord] == -1)
            {
                AddQuietMove(pcid, psn, ans, pcsqord, ord2, oMoveName.Standard);
            }
            // En passant uses the same tests as AddPawnCaptures, because this path builds the full
            // move list rather than captures alone.
            if ((Ref.epPWl[pcsqord] && pccol) || (Ref.epPBl[pcsqord] && !pccol))
            {
                int victim = psn.Sqs[Ref.epPlpc[pcsqord]];
                if (victim != -1 && psn.Pcs[victim].NoOfMoves == 1 && psn.Pcs[victim].LastMoveTurnNo == psn.Trn - 1 && psn.Pcs[victim].Name == enmName.Pawn && psn.Pcs[victim].pcIsWhite != pc.pcIsWhite)
                {
                    int skipord = pccol ? Ref.epPWlto[pcsqord] : Ref.epPBlto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pcsqord, skipord, victim, 0));
                }
            }
            if ((Ref.epPWr[pcsqord] && pccol) || (Ref.epPBr[pcsqord] && !pccol))
            {
                int victim = psn.Sqs[Ref.epPrpc[pcsqord]];
                if (victim != -1 && psn.Pcs[victim].NoOfMoves == 1 && psn.Pcs[victim].LastMoveTurnNo == psn.Trn - 1 && psn.Pcs[victim].Name == enmName.Pawn && psn.Pcs[victim].pcIsWhite != pc.pcIsWhite)
                {
                    int skipord = pccol ? Ref.epPWrto[pcsqord] : Ref.epPBrto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pc.Sq, skipord, victim, 0));
                }
            }
        }

        /// <summary>
        /// King moves: each step square in movsK goes through moveOK (a StepMoveAdder), then
        /// castling is added where Move_check.CanCastle allows it. Ids 4 and 20 are the white and
        /// black kings, and the bool argument is true for the king side. The king moves two
        /// squares, to pcsqord + 2 on the king side and pcsqord - 2 on the queen side, with no
        /// captured piece.
        /// </summary>
        internal static List<Move> AddCastlingMoves(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, FSharpFunc<int, Unit> moveOK, Unit unitVar)
        {
            ListModule.Iterate<int>(moveOK, Ref.movsK[pcsqord]);
            if (pccol && Move_check.CanCastle(4, true, psn))
            {
                ans.Add(psn.CreateMove(oMoveName.CastleKingSide, pcid, pcsqord, pcsqord + 2, -1, 0));
            }
            if (!pccol && Move_check.CanCastle(20, true, psn))
            {
                ans.Add(psn.CreateMove(oMoveName.CastleKingSide, pcid, pcsqord, pcsqord + 2, -1, 0));
            }
            if (pccol && Move_check.CanCastle(4, false, psn))
            {
                ans.Add(psn.CreateMove(oMoveName.CastleQueenSide, pcid, pcsqord, pcsqord - 2, -1, 0));
            }
            if (!pccol && Move_check.CanCastle(20, false, psn))
            {
                ans.Add(psn.CreateMove(oMoveName.CastleQueenSide, pcid, pcsqord, pcsqord - 2, -1, 0));
            }
            return ans;
        }

        /// <summary>
        /// Pseudo-legal moves of piece pcid. Movement rules and occupancy are respected, but
        /// whether the own king is left in check is not tested here; GenerateLegalMoves and
        /// AnyLegalMove test that afterwards. All four closures capture the same list, so whatever
        /// they add lands in the returned list. Callers skip pieces whose Sq is -1 before calling.
        /// </summary>
        public static List<Move> gen_lazy_moves(int pcid, Posn psn)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 30;
            Piece piece = psn.Pcs[pcid];
            bool pccol = piece.pcIsWhite;
            int pcsqord = piece.Sq;
            // Knights and kings use StepMoveAdder: one table square per move, a move to an empty
            // square or a capture of an enemy non-king.
            FSharpFunc<int, Unit> moveOK = new StepMoveAdder(pcid, psn, list, pccol, pcsqord);
            // The two-argument closures take a square and a move kind; they serve pawn promotions,
            // where one square yields four kinds.
            FSharpFunc<int, FSharpFunc<oMoveName, Unit>> typedCapOK = new TypedCaptureAdder(pcid, psn, list, pccol, pcsqord);
            FSharpFunc<int, Unit> capOK = new CaptureAdder(pcid, psn, list, pccol, pcsqord);
            FSharpFunc<int, FSharpFunc<oMoveName, Unit>> quietMoveOK = new QuietMoveAdder(pcid, psn, list, pcsqord);
            switch (piece.Name)
            {
                case enmName.Pawn:
                    // null stands for the F# unit value.
                    return AddPawnOrPromotionMoves(pcid, psn, list, piece, pccol, pcsqord, typedCapOK, capOK, quietMoveOK, null);
                case enmName.Bishop:
                    AddRayMoves(pcid, psn, list, piece, pccol, Ref.raysB[pcsqord].Head, Ref.raysB[pcsqord].Tail);
                    return list;
                case enmName.Knight:
                    ListModule.Iterate<int>(moveOK, Ref.movsN[pcsqord]);
                    return list;
                case enmName.Rook:
                    AddRayMoves(pcid, psn, list, piece, pccol, Ref.raysR[pcsqord].Head, Ref.raysR[pcsqord].Tail);
                    return list;
                case enmName.Queen:
                    AddRayMoves(pcid, psn, list, piece, pccol, Ref.raysQ[pcsqord].Head, Ref.raysQ[pcsqord].Tail);
                    return list;
                case enmName.King:
                    // AddCastlingMoves returns the same list object it was given.
                    return AddCastlingMoves(pcid, psn, list, pccol, pcsqord, moveOK, null);
                default:
                    // Reached only for a Name outside the six piece kinds.
                    throw new InvalidName();
            }
        }

        /// <summary>
        /// Pseudo-legal moves for all on-board pieces of pr, using ids 0-15 for white and 16-31 for
        /// black, concatenated in id order.
        /// </summary>
        public static List<Move> gen_lazy_moves_pr(Player pr, Posn psn)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 80;
            int first = pr.prIsWhite ? 0 : 16;
            for (int pcid = first; pcid < first + 16; pcid++)
            {
                if (psn.Pcs[pcid].Sq != -1)
                {
                    list.AddRange(gen_lazy_moves(pcid, psn));
                }
            }
            return list;
        }

        /// <summary>
        /// Legal moves of piece pc: each pseudo-legal move is tried on psn with Move_do.DoMoveOK
        /// and dropped when that returns false. psn is changed during the test, and Undo follows
        /// each accepted move.
        /// </summary>
        public static List<Move> GenerateLegalMoves(int pc, Posn psn)
        {
            List<Move> moves = gen_lazy_moves(pc, psn);
            // Walking from the end means RemoveAt(i) shifts only entries already checked, so no
            // entry is skipped. Example: with three moves where index 1 fails, indices 2, 1 and 0
            // are visited and the list ends with the old entries 0 and 2.
            for (int i = moves.Count - 1; i >= 0; i--)
            {
                Move mv = moves[i];
                if (Move_do.DoMoveOK(mv, psn))
                {
                    // Undo is paired with each true result, so the next move is tried from the
                    // same position.
                    Move_do.Undo(mv, psn);
                }
                else
                {
                    moves.RemoveAt(i);
                }
            }
            return moves;
        }

        /// <summary>
        /// All legal moves of the side to move, gathered piece by piece in id order.
        /// </summary>
        public static List<Move> GenerateLegalMovesPr(Posn psn)
        {
            List<Move> list = new List<Move>();
            // The side to move is taken from psn.PlayerToPlay, not from a Player argument.
            int first = psn.PlayerToPlay.prIsWhite ? 0 : 16;
            for (int pcid = first; pcid < first + 16; pcid++)
            {
                if (psn.Pcs[pcid].Sq != -1)
                {
                    list.AddRange(GenerateLegalMoves(pcid, psn));
                }
            }
            return list;
        }

        /// <summary>
        /// Scans mvl from index i and returns true at the first move DoMoveOK accepts, after
        /// undoing it; returns false when no move from i onward is accepted. Moves after the first
        /// legal one are never tried. When i equals mvl.Count, the result is false.
        /// </summary>
        internal static bool AnyLegalMove(Posn psn, List<Move> mvl, int i)
        {
            // The != test needs i to be no greater than mvl.Count on entry.
            for (; i != mvl.Count; i++)
            {
                Move mv = mvl[i];
                if (Move_do.DoMoveOK(mv, psn))
                {
                    Move_do.Undo(mv, psn);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks piece ids i..top inclusive and skips ids whose Sq is -1. Returns false at the
        /// first one for which HasLegalMove holds.
        /// </summary>
        internal static bool NoPieceCanMove(Posn psn, int top, int i)
        {
            for (; i <= top; i++)
            {
                // Example: top 15 with i 0 covers the white pieces, and top 31 with i 16 covers
                // the black ones.
                if (psn.Pcs[i].Sq != -1 && HasLegalMove(psn, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// For each square in ml that holds an enemy piece (colour not kingisW) of kind nm, conses
        /// the one-square list [ord] onto attl. Results come out in reverse order of ml. Used for
        /// pawn and knight checks, where the attacker's square alone describes the check.
        /// </summary>
        internal static FSharpList<FSharpList<int>> CollectAttackers(Posn psn, bool kingisW, enmName nm, FSharpList<int> ml, FSharpList<FSharpList<int>> attl)
        {
            for (; !ml.IsEmpty; ml = ml.Tail)
            {
                int ord = ml.Head;
                int pcid = psn.Sqs[ord];
                if (pcid != -1 && psn.Pcs[pcid].pcIsWhite != kingisW && psn.Pcs[pcid].Name == nm)
                {
                    attl = FSharpList<FSharpList<int>>.Cons(FSharpList<int>.Cons(ord, FSharpList<int>.Empty), attl);
                }
            }
            return attl;
        }

        /// <summary>
        /// Walks each ray outward from the king's square. r is the ray being scanned, rl the rays
        /// left, and r2 the empty squares passed so far on this ray, newest first. At the first
        /// occupied square the ray ends; if that square holds an enemy of kind nm or a queen, the
        /// path is reversed into king-outward order with the attacker last. Example: a ray a, b, c
        /// with a and b empty and an enemy rook on c gives r2 = [b; a], then [c; b; a], stored as
        /// [a; b; c].
        /// </summary>
        internal static FSharpList<FSharpList<int>> CollectSliderChecks(Posn psn, bool kingisW, enmName nm, FSharpList<int> r, FSharpList<FSharpList<int>> rl, FSharpList<int> r2, FSharpList<FSharpList<int>> attl)
        {
            while (true)
            {
                if (r.IsEmpty)
                {
                    if (rl.IsEmpty)
                    {
                        return attl;
                    }
                    r = rl.Head;
                    rl = rl.Tail;
                    // r2 restarts empty for each new ray, so a path never mixes squares from two
                    // rays.
                    r2 = FSharpList<int>.Empty;
                    continue;
                }
                int ord = r.Head;
                int pcid = psn.Sqs[ord];
                if (pcid == -1)
                {
                    r2 = FSharpList<int>.Cons(ord, r2);
                    r = r.Tail;
                    continue;
                }
                // Queens count in both the diagonal and the straight calls; each ray is scanned by
                // only one of those calls, so a queen is listed once.
                if (psn.Pcs[pcid].pcIsWhite != kingisW && (psn.Pcs[pcid].Name == nm || psn.Pcs[pcid].Name == enmName.Queen))
                {
                    attl = FSharpList<FSharpList<int>>.Cons(ListModule.Reverse<int>(FSharpList<int>.Cons(ord, r2)), attl);
                }
                if (rl.IsEmpty)
                {
                    return attl;
                }
                r = rl.Head;
                rl = rl.Tail;
                r2 = FSharpList<int>.Empty;
            }
        }

        /// <summary>
        /// Returns one list per piece giving check to the king of the side in psn.PlayerToPlay. King ids are
        /// 4 and 20. Pawn and knight entries hold just the attacker's square; slider entries also
        /// hold the squares between. The order is pawns, knights, bishops, rooks.
        /// </summary>
        public static FSharpList<FSharpList<int>> do_checks(Posn psn)
        {
            // kingisW is the colour of the side to move; attackers are pieces of the other colour.
            bool kingisW = psn.PlayerToPlay.prIsWhite;
            int kingid = kingisW ? 4 : 20;
            int kingord = psn.Pcs[kingid].Sq;
            // attsPBto[kingord] lists the squares from which a black pawn attacks kingord, so it
            // finds pawns checking a white king; attsPWto does the same for a black king.
            FSharpList<FSharpList<int>> pawnChecks = CollectAttackers(psn, kingisW, enmName.Pawn, kingisW ? Ref.attsPBto[kingord] : Ref.attsPWto[kingord], FSharpList<FSharpList<int>>.Empty);
            // Knight moves are symmetric, so the knight squares reached from the king are exactly
            // the squares a checking knight could stand on.
            FSharpList<FSharpList<int>> knightChecks = CollectAttackers(psn, kingisW, enmName.Knight, Ref.movsN[kingord], FSharpList<FSharpList<int>>.Empty);
            FSharpList<FSharpList<int>> bishopChecks = CollectSliderChecks(psn, kingisW, enmName.Bishop, Ref.raysB[kingord].Head, Ref.raysB[kingord].Tail, FSharpList<int>.Empty, FSharpList<FSharpList<int>>.Empty);
            FSharpList<FSharpList<int>> rookChecks = CollectSliderChecks(psn, kingisW, enmName.Rook, Ref.raysR[kingord].Head, Ref.raysR[kingord].Tail, FSharpList<int>.Empty, FSharpList<FSharpList<int>>.Empty);
            // Example: a knight check together with a rook check gives [[n]; [path...; r]], a
            // two-entry list that gen_evasions_pr treats as a double check.
            return Operators.op_Append(pawnChecks, Operators.op_Append(knightChecks, Operators.op_Append(bishopChecks, rookChecks)));
        }

        /// <summary>
        /// Returns false when some check list longer than one square starts with ord. One-square
        /// entries (pawn, knight or adjacent slider) are ignored, and an empty il gives true.
        /// Equality is F# generic equality on T.
        /// </summary>
        internal static bool NoCheckLineStartsAt<T>(T ord, FSharpList<FSharpList<T>> il)
        {
            for (; !il.IsEmpty; il = il.Tail)
            {
                // Example: a rook path [a; b; r] refuses a king step to a, while a knight entry
                // [n] never refuses n, so taking the knight stays possible.
                if (il.Head.Length != 1 && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(il.Head[0], ord))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// King moves to squares that KingMayEvadeTo accepts against the current checks, as
        /// filtered in KingEvasionAdder.
        /// </summary>
        public static List<Move> gen_evasions_K(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.prIsWhite;
            int kingid = kingcol ? 4 : 20;
            int kingord = psn.Pcs[kingid].Sq;
            // The closure carries the checks so that KingEvasionAdder can filter each of the
            // king's step squares from movsK.
            FSharpFunc<int, Unit> moveOK = new KingEvasionAdder(psn, checks, list, kingcol, kingid, kingord);
            ListModule.Iterate<int>(moveOK, Ref.movsK[kingord]);
            return list;
        }

        /// <summary>
        /// Pawn answers to the first check only; gen_evasions_pr calls this only for a single
        /// check. checks must be non-empty because checks[0] is read.
        /// </summary>
        public static List<Move> gen_evasions_P(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.prIsWhite;
            AddPawnEvasions(psn, list, kingcol, checks[0]);
            return list;
        }

        /// <summary>
        /// Knight answers to the first check; checks must be non-empty.
        /// </summary>
        public static List<Move> gen_evasions_N(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.prIsWhite;
            AddKnightEvasions(psn, list, kingcol, checks[0]);
            return list;
        }

        /// <summary>
        /// il is one diagonal ray leading out from the path square ordl.Head. Empty squares on it
        /// are skipped. The first occupied square holds the only piece that could reach ordl.Head
        /// along this ray, and a move is added if that piece is an own bishop or queen. The move
        /// captures whatever stands on ordl.Head: -1 on an empty path square, the attacker on the
        /// last square. A ray that runs out while still empty adds nothing.
        /// </summary>
        internal static void AddBishopInterpose(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> ordl, FSharpList<int> il)
        {
            // il.Head is read at once, so il must be non-empty.
            int pcid = psn.Sqs[il.Head];
            while (pcid == -1)
            {
                if (il.Tail.IsEmpty)
                {
                    return;
                }
                il = il.Tail;
                pcid = psn.Sqs[il.Head];
            }
            if (psn.Pcs[pcid].pcIsWhite == kingcol && (psn.Pcs[pcid].Name == enmName.Bishop || psn.Pcs[pcid].Name == enmName.Queen))
            {
                ans.Add(psn.CreateMove(oMoveName.Standard, pcid, il.Head, ordl.Head, psn.Sqs[ordl.Head], 0));
            }
        }

        /// <summary>
        /// Bishop and queen answers to the first check; checks must be non-empty.
        /// </summary>
        public static List<Move> gen_evasions_B(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.prIsWhite;
            AddBishopEvasions(psn, list, kingcol, checks[0]);
            return list;
        }

        /// <summary>
        /// Straight-line counterpart of AddBishopInterpose: the first piece found along il is used
        /// if it is an own rook or queen.
        /// </summary>
        internal static void AddRookInterpose(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> ordl, FSharpList<int> il)
        {
            int pcid = psn.Sqs[il.Head];
            while (pcid == -1)
            {
                if (il.Tail.IsEmpty)
                {
                    return;
                }
                il = il.Tail;
                pcid = psn.Sqs[il.Head];
            }
            if (psn.Pcs[pcid].pcIsWhite == kingcol && (psn.Pcs[pcid].Name == enmName.Rook || psn.Pcs[pcid].Name == enmName.Queen))
            {
                ans.Add(psn.CreateMove(oMoveName.Standard, pcid, il.Head, ordl.Head, psn.Sqs[ordl.Head], 0));
            }
        }

        /// <summary>
        /// Rook and queen answers to the first check; checks must be non-empty.
        /// </summary>
        public static List<Move> gen_evasions_R(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.prIsWhite;
            AddRookEvasions(psn, list, kingcol, checks[0]);
            return list;
        }

        /// <summary>
        /// Candidate answers to check, all still subject to DoMoveOK. King steps come first. For a
        /// single check, captures or blocks by pawns, knights, bishops or queens, and rooks or
        /// queens on that check's path follow. With two or more checks only king moves are
        /// generated.
        /// </summary>
        public static List<Move> gen_evasions_pr(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 40;
            list.AddRange(gen_evasions_K(pr, psn, checks));
            // Example: a checks list of length 1 runs all five generators, while length 2 runs
            // only the king's.
            if (checks.Length < 2)
            {
                list.AddRange(gen_evasions_P(pr, psn, checks));
                list.AddRange(gen_evasions_N(pr, psn, checks));
                list.AddRange(gen_evasions_B(pr, psn, checks));
                list.AddRange(gen_evasions_R(pr, psn, checks));
            }
            return list;
        }

        /// <summary>
        /// Negation of AnyLegalMove: returns false at the first move from index i that DoMoveOK
        /// accepts (undone before returning), and true when none is accepted, including an empty
        /// range.
        /// </summary>
        internal static bool NoLegalMove(Posn psn, List<Move> mvl, int i)
        {
            for (; i != mvl.Count; i++)
            {
                Move mv = mvl[i];
                if (Move_do.DoMoveOK(mv, psn))
                {
                    Move_do.Undo(mv, psn);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// F# closure object for gen_captures. It holds the piece id, position, output list, colour
        /// and from-square, and turns each square it is called with into a Standard capture through
        /// AddCaptureAt. Invoke returns null, the F# unit.
        /// </summary>
        [Serializable]
        internal class CaptureMoveAdder : FSharpFunc<int, Unit>
        {
            public int pcid;
            public Posn psn;
            public List<Move> ans;
            public bool pccol;
            public int pcsqord;
            internal CaptureMoveAdder(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
            {
                this.pcid = pcid;
                this.psn = psn;
                this.ans = ans;
                this.pccol = pccol;
                this.pcsqord = pcsqord;
            }
            public override Unit Invoke(int ord)
            {
                Move_gen.AddCaptureAt(this.pcid, this.psn, this.ans, this.pccol, this.pcsqord, ord, oMoveName.Standard);
                return null;
            }
        }
        /// <summary>
        /// Closure holding the moving piece's state. Each Invoke decides one destination square
        /// from a step table, and successive calls append to the same ans list in table order.
        /// </summary>
        [Serializable]
        internal class StepMoveAdder : FSharpFunc<int, Unit>
        {
            public int pcid;
            public Posn psn;
            public List<Move> ans;
            public bool pccol;
            public int pcsqord;
            internal StepMoveAdder(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
            {
                this.pcid = pcid;
                this.psn = psn;
                this.ans = ans;
                this.pccol = pccol;
                this.pcsqord = pcsqord;
            }
            public override Unit Invoke(int ord)
            {
                int target = this.psn.Sqs[ord];
                if (target == -1 || (this.psn.Pcs[target].pcIsWhite != this.pccol && this.psn.Pcs[target].Name != enmName.King))
                {
                    this.ans.Add(this.psn.CreateMove(oMoveName.Standard, this.pcid, this.pcsqord, ord, target, 0));
                }
                return null;
            }
        }
        /// <summary>
        /// Two-argument closure (square, move kind) for promotion captures. Deriving from
        /// OptimizedClosures lets InvokeFast call Invoke(ord, typ) directly instead of building a
        /// one-argument function first.
        /// </summary>
        [Serializable]
        internal class TypedCaptureAdder : OptimizedClosures.FSharpFunc<int, oMoveName, Unit>
        {
            public int pcid;
            public Posn psn;
            public List<Move> ans;
            public bool pccol;
            public int pcsqord;
            internal TypedCaptureAdder(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
            {
                this.pcid = pcid;
                this.psn = psn;
                this.ans = ans;
                this.pccol = pccol;
                this.pcsqord = pcsqord;
            }
            public override Unit Invoke(int ord, oMoveName typ)
            {
                Move_gen.AddTypedCapture(this.pcid, this.psn, this.ans, this.pccol, this.pcsqord, ord, typ);
                return null;
            }
        }
        /// <summary>
        /// One-argument closure giving Standard captures through AddTypedCapture; it is passed as
        /// capOK to AddPawnMoves for the diagonal pawn captures.
        /// </summary>
        [Serializable]
        internal class CaptureAdder : FSharpFunc<int, Unit>
        {
            public int pcid;
            public Posn psn;
            public List<Move> ans;
            public bool pccol;
            public int pcsqord;
            internal CaptureAdder(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
            {
                this.pcid = pcid;
                this.psn = psn;
                this.ans = ans;
                this.pccol = pccol;
                this.pcsqord = pcsqord;
            }
            public override Unit Invoke(int ord)
            {
                Move_gen.AddTypedCapture(this.pcid, this.psn, this.ans, this.pccol, this.pcsqord, ord, oMoveName.Standard);
                return null;
            }
        }
        /// <summary>
        /// Two-argument closure for pushes: a move of the given kind to an empty square only, used
        /// for promotion pushes.
        /// </summary>
        [Serializable]
        internal class QuietMoveAdder : OptimizedClosures.FSharpFunc<int, oMoveName, Unit>
        {
            public int pcid;
            public Posn psn;
            public List<Move> ans;
            public int pcsqord;
            internal QuietMoveAdder(int pcid, Posn psn, List<Move> ans, int pcsqord)
            {
                this.pcid = pcid;
                this.psn = psn;
                this.ans = ans;
                this.pcsqord = pcsqord;
            }
            public override Unit Invoke(int ord, oMoveName typ)
            {
                Move_gen.AddQuietMove(this.pcid, this.psn, this.ans, this.pcsqord, ord, typ);
                return null;
            }
        }
        /// <summary>
        /// Closure over the check list, used with the king's step table in gen_evasions_K. kingid
        /// and kingord fix the moving piece, so no lookup is needed for each square.
        /// </summary>
        [Serializable]
        internal class KingEvasionAdder : FSharpFunc<int, Unit>
        {
            public Posn psn;
            public FSharpList<FSharpList<int>> checks;
            public List<Move> ans;
            public bool kingcol;
            public int kingid;
            public int kingord;
            internal KingEvasionAdder(Posn psn, FSharpList<FSharpList<int>> checks, List<Move> ans, bool kingcol, int kingid, int kingord)
            {
                this.psn = psn;
                this.checks = checks;
                this.ans = ans;
                this.kingcol = kingcol;
                this.kingid = kingid;
                this.kingord = kingord;
            }
            /// <summary>
            /// KingMayEvadeTo must accept the square before occupancy is considered. The king may
            /// step to an empty square or capture an enemy non-king.
            /// </summary>
            public override Unit Invoke(int ord)
            {
                if (Move_gen.KingMayEvadeTo(this.checks, ord))
                {
                    int target = this.psn.Sqs[ord];
                    if (target == -1 || (this.psn.Pcs[target].pcIsWhite != this.kingcol && this.psn.Pcs[target].Name != enmName.King))
                    {
                        this.ans.Add(this.psn.CreateMove(oMoveName.Standard, this.kingid, this.kingord, ord, target, 0));
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Capture moves only of piece pcid. Knights and kings use CaptureMoveAdder over their step
        /// tables (a king never castles here), sliders stop at the first blocker. A pawn on its 7th
        /// rank gives its capture promotions of all four kinds and the quiet push to a queen; any
        /// other pawn gives its diagonal captures and en passant. Kings are never targets.
        /// </summary>
        public static List<Move> gen_captures(int pcid, Posn psn)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 10;
            Piece piece = psn.Pcs[pcid];
            bool pccol = piece.pcIsWhite;
            int pcsqord = piece.Sq;
            // capOK serves the knight and king step tables and the pawn diagonals below the 7th
            // rank.
            FSharpFunc<int, Unit> capOK = new CaptureMoveAdder(pcid, psn, list, pccol, pcsqord);
            switch (piece.Name)
            {
                case enmName.Pawn:
                    // ri is the rank index: 6 is the white 7th rank and 1 the black one, so any
                    // move from there promotes.
                    if ((pccol && Ref.ri[pcsqord] == 6) || (!pccol && Ref.ri[pcsqord] == 1))
                    {
                        FSharpList<int> atts = pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord];
                        // Four passes, one per kind, so moves come grouped by kind: all
                        // queen-promotion captures, then rook, bishop and knight. Example: two
                        // enemy pieces on the attack squares give eight promotion captures.
                        AddPromotionCaptures(pcid, psn, list, pccol, pcsqord, atts, oMoveName.PawnPromotionQueen);
                        AddPromotionCaptures(pcid, psn, list, pccol, pcsqord, atts, oMoveName.PawnPromotionRook);
                        AddPromotionCaptures(pcid, psn, list, pccol, pcsqord, atts, oMoveName.PawnPromotionBishop);
                        AddPromotionCaptures(pcid, psn, list, pccol, pcsqord, atts, oMoveName.PawnPromotionKnight);
                        // The push promotes to a queen only, and it is added only when the square
                        // in front is empty.
                        AddQuietMove(pcid, psn, list, pcsqord, pccol ? Ref.movPW[pcsqord] : Ref.movPB[pcsqord], oMoveName.PawnPromotionQueen);
                    }
                    else
                    {
                        AddPawnCaptures(pcid, psn, list, piece, pccol, pcsqord, capOK, null);
                    }
                    return list;
                case enmName.Bishop:
                    AddRayCaptures(pcid, psn, list, piece, pccol, Ref.raysB[pcsqord].Head, Ref.raysB[pcsqord].Tail);
                    return list;
                case enmName.Knight:
                    ListModule.Iterate<int>(capOK, Ref.movsN[pcsqord]);
                    return list;
                case enmName.Rook:
                    AddRayCaptures(pcid, psn, list, piece, pccol, Ref.raysR[pcsqord].Head, Ref.raysR[pcsqord].Tail);
                    return list;
                case enmName.Queen:
                    AddRayCaptures(pcid, psn, list, piece, pccol, Ref.raysQ[pcsqord].Head, Ref.raysQ[pcsqord].Tail);
                    return list;
                case enmName.King:
                    ListModule.Iterate<int>(capOK, Ref.movsK[pcsqord]);
                    return list;
                default:
                    throw new InvalidName();
            }
        }

        /// <summary>
        /// One promotion kind over the pawn's attack squares; AddTypedCapture skips empty squares,
        /// own pieces and kings.
        /// </summary>
        internal static void AddPromotionCaptures(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, FSharpList<int> atts, oMoveName typ)
        {
            for (; !atts.IsEmpty; atts = atts.Tail)
            {
                AddTypedCapture(pcid, psn, ans, pccol, pcsqord, atts.Head, typ);
            }
        }

        /// <summary>
        /// Pawn moves for gen_lazy_moves. On the 7th rank (white ri 6, black ri 1) every move
        /// promotes: per kind Queen, Rook, Bishop, Knight, the captures through typedCapOK and the
        /// push through quietMoveOK. Elsewhere AddPawnMoves gives captures, pushes and en passant.
        /// </summary>
        internal static List<Move> AddPawnOrPromotionMoves(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, int pcsqord, FSharpFunc<int, FSharpFunc<oMoveName, Unit>> typedCapOK, FSharpFunc<int, Unit> capOK, FSharpFunc<int, FSharpFunc<oMoveName, Unit>> quietMoveOK, Unit unitVar)
        {
            if ((pccol && Ref.ri[pcsqord] == 6) || (!pccol && Ref.ri[pcsqord] == 1))
            {
                FSharpList<int> atts = pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord];
                int ord = pccol ? Ref.movPW[pcsqord] : Ref.movPB[pcsqord];
                FSharpList<oMoveName> kinds = FSharpList<oMoveName>.Cons(oMoveName.PawnPromotionQueen, FSharpList<oMoveName>.Cons(oMoveName.PawnPromotionRook, FSharpList<oMoveName>.Cons(oMoveName.PawnPromotionBishop, FSharpList<oMoveName>.Cons(oMoveName.PawnPromotionKnight, FSharpList<oMoveName>.Empty))));
                // Example: with one capturable enemy and an empty square ahead, each kind adds two
                // moves, eight in all; with the push square blocked it is four.
                for (; !kinds.IsEmpty; kinds = kinds.Tail)
                {
                    oMoveName typ = kinds.Head;
                    for (FSharpList<int> l = atts; !l.IsEmpty; l = l.Tail)
                    {
                        // InvokeFast passes both arguments to the two-argument closure in one
                        // call.
                        FSharpFunc<int, oMoveName>.InvokeFast<Unit>(typedCapOK, l.Head, typ);
                    }
                    FSharpFunc<int, oMoveName>.InvokeFast<Unit>(quietMoveOK, ord, typ);
                }
                return ans;
            }
            // capOK is passed on for the diagonal captures; typedCapOK and quietMoveOK are used
            // only on the 7th rank.
            AddPawnMoves(pcid, psn, ans, pc, pccol, pcsqord, capOK, null);
            return ans;
        }

        /// <summary>
        /// True when piece pcid is on the board and has at least one legal move.
        /// </summary>
        internal static bool HasLegalMove(Posn psn, int pcid)
        {
            if (psn.Pcs[pcid].Sq == -1)
            {
                return false;
            }
            // gen_lazy_moves builds the whole pseudo-legal list, but AnyLegalMove stops at the
            // first accepted move.
            return AnyLegalMove(psn, gen_lazy_moves(pcid, psn), 0);
        }

        /// <summary>
        /// King-evasion filter: ord is refused when it heads a check path of two or more squares
        /// (the king would stay on the checking line); an adjacent checker may be taken.
        /// </summary>
        internal static bool KingMayEvadeTo(FSharpList<FSharpList<int>> checks, int ord)
        {
            return NoCheckLineStartsAt<int>(ord, checks);
        }

        /// <summary>
        /// Adds a pawn move to ord, as the four promotion kinds when ord is on the last rank
        /// (rank 7 for white, rank 0 for black), otherwise as a Standard move.
        /// </summary>
        internal static void AddPawnEvasion(Posn psn, List<Move> ans, bool kingcol, int pcid, int from, int ord, int capt)
        {
            // A capture or push that lands on the last rank gives four moves with the same squares
            // and captured id.
            if ((kingcol && Ref.ri[ord] == 7) || (!kingcol && Ref.ri[ord] == 0))
            {
                ans.Add(psn.CreateMove(oMoveName.PawnPromotionQueen, pcid, from, ord, capt, 0));
                ans.Add(psn.CreateMove(oMoveName.PawnPromotionRook, pcid, from, ord, capt, 0));
                ans.Add(psn.CreateMove(oMoveName.PawnPromotionBishop, pcid, from, ord, capt, 0));
                ans.Add(psn.CreateMove(oMoveName.PawnPromotionKnight, pcid, from, ord, capt, 0));
            }
            else
            {
                ans.Add(psn.CreateMove(oMoveName.Standard, pcid, from, ord, capt, 0));
            }
        }

        /// <summary>
        /// True when square ord holds a pawn of colour kingcol.
        /// </summary>
        internal static bool IsOwnPawnAt(Posn psn, bool kingcol, int ord)
        {
            int pcid = psn.Sqs[ord];
            return pcid != -1 && psn.Pcs[pcid].pcIsWhite == kingcol && psn.Pcs[pcid].Name == enmName.Pawn;
        }

        /// <summary>
        /// Pawn evasions against one check. check is the path from the king outward with the
        /// attacker last. Own pawns capture the attacker (promotion kinds on the last rank, en
        /// passant when the attacker is a pawn that has just made its double step) and push onto
        /// the empty path squares: one step, or two from the start rank over an empty square.
        /// Legality is left to DoMoveOK.
        /// </summary>
        internal static void AddPawnEvasions(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> check)
        {
            // The attacker is the last square of the path; for pawn and knight checks the path is
            // only that square.
            int att = ListModule.Last<int>(check);
            int victim = psn.Sqs[att];
            // Captures of the attacker: a white pawn attacks att from attsPWto[att], a black one
            // from attsPBto[att].
            for (FSharpList<int> l = kingcol ? Ref.attsPWto[att] : Ref.attsPBto[att]; !l.IsEmpty; l = l.Tail)
            {
                // victim is the attacker's id. Each own pawn on an attacking square can take it,
                // and AddPawnEvasion makes that a promotion when att is on the last rank.
                if (victim != -1 && IsOwnPawnAt(psn, kingcol, l.Head))
                {
                    AddPawnEvasion(psn, ans, kingcol, psn.Sqs[l.Head], l.Head, att, victim);
                }
            }
            // En passant: the attacker is an enemy pawn that has just made its double step, with
            // the same test as AddPawnCaptures. The capturing pawn lands on the skipped square.
            if (victim != -1 && psn.Pcs[victim].Name == enmName.Pawn && psn.Pcs[victim].pcIsWhite != kingcol && psn.Pcs[victim].NoOfMoves == 1 && psn.Pcs[victim].LastMoveTurnNo == psn.Trn - 1 && ((kingcol && Ref.ri[att] == 4) || (!kingcol && Ref.ri[att] == 3)))
            {
                // Squares step by 8 per rank. A black pawn on ri 4 that came from ri 6 skipped the
                // square one rank up, att + 8, and a white pawn on ri 3 skipped att - 8. Example:
                // an attacker on 36 gives skipord 44.
                int skipord = kingcol ? att + 8 : att - 8;
                if (psn.Sqs[skipord] == -1)
                {
                    // fi is the file index; the file tests keep att - 1 and att + 1 on the
                    // attacker's rank instead of wrapping onto a neighbouring rank.
                    if (Ref.fi[att] > 0 && IsOwnPawnAt(psn, kingcol, att - 1))
                    {
                        ans.Add(psn.CreateMove(oMoveName.EnPassent, psn.Sqs[att - 1], att - 1, skipord, victim, 0));
                    }
                    if (Ref.fi[att] < 7 && IsOwnPawnAt(psn, kingcol, att + 1))
                    {
                        ans.Add(psn.CreateMove(oMoveName.EnPassent, psn.Sqs[att + 1], att + 1, skipord, victim, 0));
                    }
                }
            }
            // Pushes onto the empty squares of the path.
            for (FSharpList<int> l = check; !l.IsEmpty; l = l.Tail)
            {
                int ord = l.Head;
                // Occupied path squares are skipped. Only the attacker's square is occupied, and
                // it was handled by the captures above.
                if (psn.Sqs[ord] != -1)
                {
                    continue;
                }
                // A white pawn pushes up by 8, so it comes from ord - 8; a black pawn comes from
                // ord + 8.
                int from = kingcol ? ord - 8 : ord + 8;
                // The range test keeps the from-square on the board near the first or last rank.
                if (from >= 0 && from < 64)
                {
                    if (IsOwnPawnAt(psn, kingcol, from))
                    {
                        AddPawnEvasion(psn, ans, kingcol, psn.Sqs[from], from, ord, -1);
                    }
                    // Double step: white lands on rank 3 from rank 1, black on rank 4 from rank 6.
                    else if (psn.Sqs[from] == -1 && ((kingcol && Ref.ri[ord] == 3) || (!kingcol && Ref.ri[ord] == 4)))
                    {
                        // The two-step origin is two ranks back; the square passed over, from, has
                        // already been checked empty.
                        int from2 = kingcol ? ord - 16 : ord + 16;
                        if (IsOwnPawnAt(psn, kingcol, from2))
                        {
                            ans.Add(psn.CreateMove(oMoveName.Standard, psn.Sqs[from2], from2, ord, -1, 0));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Knight evasions: for each square t of the check path, every own knight a knight's move
        /// away goes to t, capturing the piece there if any (only the attacker's square is occupied).
        /// </summary>
        internal static void AddKnightEvasions(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> check)
        {
            for (; !check.IsEmpty; check = check.Tail)
            {
                int t = check.Head;
                for (FSharpList<int> l = Ref.movsN[t]; !l.IsEmpty; l = l.Tail)
                {
                    int pcid = psn.Sqs[l.Head];
                    if (pcid != -1 && psn.Pcs[pcid].pcIsWhite == kingcol && psn.Pcs[pcid].Name == enmName.Knight)
                    {
                        // Example: a rook path of three squares lets one knight add up to three
                        // moves, one for each path square it reaches.
                        ans.Add(psn.CreateMove(oMoveName.Standard, pcid, l.Head, t, psn.Sqs[t], 0));
                    }
                }
            }
        }

        /// <summary>
        /// Bishop and queen evasions: for each square of the check path, each diagonal ray from it
        /// is searched by AddBishopInterpose for an own bishop or queen.
        /// </summary>
        internal static void AddBishopEvasions(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> check)
        {
            for (; !check.IsEmpty; check = check.Tail)
            {
                for (FSharpList<FSharpList<int>> rl = Ref.raysB[check.Head]; !rl.IsEmpty; rl = rl.Tail)
                {
                    // The current list position is passed, and its head is the target square for
                    // the move.
                    AddBishopInterpose(psn, ans, kingcol, check, rl.Head);
                }
            }
        }

        /// <summary>
        /// Rook and queen evasions: as AddBishopEvasions, over the rank and file rays with AddRookInterpose.
        /// </summary>
        internal static void AddRookEvasions(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> check)
        {
            for (; !check.IsEmpty; check = check.Tail)
            {
                for (FSharpList<FSharpList<int>> rl = Ref.raysR[check.Head]; !rl.IsEmpty; rl = rl.Tail)
                {
                    // The current list position is passed, and its head is the target square for
                    // the move.
                    AddRookInterpose(psn, ans, kingcol, check, rl.Head);
                }
            }
        }

        /// <summary>
        /// True when player pr, in check from checks (non-empty), has no legal evasion.
        /// </summary>
        public static bool in_mate_quick(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            // Tries only the candidates from gen_evasions_pr and stops at the first legal one.
            return NoLegalMove(psn, gen_evasions_pr(pr, psn, checks), 0);
        }

        /// <summary>
        /// True when the side to move (psn.PlayerToPlay) is in check and has no legal evasion.
        /// </summary>
        public static bool IsInCheckMate(Posn psn)
        {
            FSharpList<FSharpList<int>> checks = do_checks(psn);
            // With no checks the result is false, however many legal moves exist.
            if (checks.IsEmpty)
            {
                return false;
            }
            return in_mate_quick(psn.PlayerToPlay, psn, checks);
        }
    }
}
