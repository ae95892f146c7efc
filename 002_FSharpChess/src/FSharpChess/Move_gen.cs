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
        /// Walks each ray outward from the piece and stops at the first occupied square, so only
        /// that nearest blocker can be captured. A king is never offered as a capture target.
        /// </summary>
        internal static void AddRayCaptures(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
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
                // Empty square: keep sliding along the same ray.
                if (psn.ec[ord] == -1)
                {
                    r = r.Tail;
                    continue;
                }
                // The ray is blocked here. Add the capture only if the blocker is the other colour
                // and not a king, then move to the next ray whatever the result.
                if (psn.ed[psn.ec[ord]].cw != pccol && psn.ed[psn.ec[ord]].cu != enmName.King)
                {
                    ans.Add(psn.CreateMove(oMoveName.Standard, pcid, pc.cv, ord, psn.ec[ord], 0));
                }
                // Returns as soon as the last ray is blocked. The remaining squares of that ray
                // are behind the blocker and must not be scanned.
                if (rl.IsEmpty)
                {
                    return;
                }
                r = rl.Head;
                rl = rl.Tail;
            }
        }

        /// <summary>
        /// Adds a capture only when the square holds an enemy piece other than the king. Empty
        /// squares and own pieces add nothing.
        /// </summary>
        internal static void AddCaptureAt(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, int ord, oMoveName typ)
        {
            int target = psn.ec[ord];
            if (target != -1 && psn.ed[target].cw != pccol && psn.ed[target].cu != enmName.King)
            {
                ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, target, 0));
            }
        }

        /// <summary>
        /// Adds the diagonal captures from the per-colour attack tables, then checks both en
        /// passant sides. The left and right tables are looked up by the pawn's square and picked
        /// by pccol.
        /// </summary>
        internal static void AddPawnCaptures(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, int pcsqord, FSharpFunc<int, Unit> capOK, Unit unitVar)
        {
            ListModule.Iterate<int>(capOK, pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord]);
            if ((Ref.epPWl[pcsqord] && pccol) || (Ref.epPBl[pcsqord] && !pccol))
            {
                // The en passant victim stands beside the pawn, but the capturing move lands on
                // the square it skipped (skipord). The victim id is passed separately, because the
                // landing square is empty.
                int victim = psn.ec[Ref.epPlpc[pcsqord]];
                // The victim must be an enemy pawn whose cy is 1 and whose cx equals psn.eg. A
                // neighbouring pawn failing any of these cannot be taken en passant.
                if (victim != -1 && psn.ed[victim].cy == 1 && psn.ed[victim].cx == psn.eg && psn.ed[victim].cu == enmName.Pawn && psn.ed[victim].cw != pc.cw)
                {
                    int skipord = pccol ? Ref.epPWlto[pcsqord] : Ref.epPBlto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pcsqord, skipord, victim, 0));
                }
            }
            if ((Ref.epPWr[pcsqord] && pccol) || (Ref.epPBr[pcsqord] && !pccol))
            {
                int victim = psn.ec[Ref.epPrpc[pcsqord]];
                if (victim != -1 && psn.ed[victim].cy == 1 && psn.ed[victim].cx == psn.eg && psn.ed[victim].cu == enmName.Pawn && psn.ed[victim].cw != pc.cw)
                {
                    int skipord = pccol ? Ref.epPWrto[pcsqord] : Ref.epPBrto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pc.cv, skipord, victim, 0));
                }
            }
        }

        /// <summary>
        /// Piece ids first..first+15 belong to one side: 0-15 when pr.dw is true, otherwise 16-31.
        /// Ids whose cv is -1 are skipped. The capacity of 80 is only a presize, so more moves
        /// still fit.
        /// </summary>
        public static List<Move> gen_captures_pr(Player pr, Posn psn)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 80;
            int first = pr.dw ? 0 : 16;
            for (int pcid = first; pcid < first + 16; pcid++)
            {
                if (psn.ed[pcid].cv != -1)
                {
                    list.AddRange(gen_captures(pcid, psn));
                }
            }
            return list;
        }

        /// <summary>
        /// Like AddRayCaptures, but every empty square before the blocker also becomes a quiet
        /// move. Example: a ray of three squares holding empty, empty, enemy rook gives two quiet
        /// moves and one capture.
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
                if (psn.ec[ord] == -1)
                {
                    ans.Add(psn.CreateMove(oMoveName.Standard, pcid, pc.cv, ord, -1, 0));
                    r = r.Tail;
                    continue;
                }
                if (psn.ed[psn.ec[ord]].cw != pccol && psn.ed[psn.ec[ord]].cu != enmName.King)
                {
                    ans.Add(psn.CreateMove(oMoveName.Standard, pcid, pc.cv, ord, psn.ec[ord], 0));
                }
                if (rl.IsEmpty)
                {
                    return;
                }
                r = rl.Head;
                rl = rl.Tail;
            }
        }

        internal static void AddTypedCapture(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, int ord, oMoveName typ)
        {
            int target = psn.ec[ord];
            if (target != -1 && psn.ed[target].cw != pccol && psn.ed[target].cu != enmName.King)
            {
                ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, target, 0));
            }
        }

        /// <summary>
        /// Adds the move only if the target square is empty, so pawn pushes never capture.
        /// </summary>
        internal static void AddQuietMove(int pcid, Posn psn, List<Move> ans, int pcsqord, int ord, oMoveName typ)
        {
            int target = psn.ec[ord];
            if (target == -1)
            {
                ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, target, 0));
            }
        }

        internal static void AddPawnMoves(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, int pcsqord, FSharpFunc<int, Unit> capOK, Unit unitVar)
        {
            ListModule.Iterate<int>(capOK, pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord]);
            int ord = pccol ? Ref.movPW[pcsqord] : Ref.movPB[pcsqord];
            AddQuietMove(pcid, psn, ans, pcsqord, ord, oMoveName.Standard);
            // ord2 is -1 where no double step exists from this square.
            int ord2 = pccol ? Ref.movPW2[pcsqord] : Ref.movPB2[pcsqord];
            // The double step also needs the single-step square to be empty, so a pawn cannot jump
            // a blocker. AddQuietMove then checks that the landing square is empty too.
            if (ord2 != -1 && psn.ec[ord] == -1)
            {
                AddQuietMove(pcid, psn, ans, pcsqord, ord2, oMoveName.Standard);
            }
            if ((Ref.epPWl[pcsqord] && pccol) || (Ref.epPBl[pcsqord] && !pccol))
            {
                int victim = psn.ec[Ref.epPlpc[pcsqord]];
                if (victim != -1 && psn.ed[victim].cy == 1 && psn.ed[victim].cx == psn.eg && psn.ed[victim].cu == enmName.Pawn && psn.ed[victim].cw != pc.cw)
                {
                    int skipord = pccol ? Ref.epPWlto[pcsqord] : Ref.epPBlto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pcsqord, skipord, victim, 0));
                }
            }
            if ((Ref.epPWr[pcsqord] && pccol) || (Ref.epPBr[pcsqord] && !pccol))
            {
                int victim = psn.ec[Ref.epPrpc[pcsqord]];
                if (victim != -1 && psn.ed[victim].cy == 1 && psn.ed[victim].cx == psn.eg && psn.ed[victim].cu == enmName.Pawn && psn.ed[victim].cw != pc.cw)
                {
                    int skipord = pccol ? Ref.epPWrto[pcsqord] : Ref.epPBrto[pcsqord];
                    ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pc.cv, skipord, victim, 0));
                }
            }
        }

        /// <summary>
        /// Adds the ordinary king steps through moveOK, then castling. Ids 4 and 20 are the two
        /// kings passed to CanCastle. The true/false argument picks the side: the destination is
        /// two files toward the rook, pcsqord + 2 for king side and pcsqord - 2 for queen side.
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
        /// Produces pseudo-legal moves. Moves that leave the own king in check are not removed
        /// here; GenerateLegalMoves filters them.
        /// </summary>
        public static List<Move> gen_lazy_moves(int pcid, Posn psn)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 30;
            Piece piece = psn.ed[pcid];
            bool cw = piece.cw;
            int cv = piece.cv;
            // Knights use KnightMoveAdder: one table square per move, a move to an empty square or
            // a capture of an enemy non-king.
            FSharpFunc<int, Unit> moveOK = new KnightMoveAdder(pcid, psn, list, cw, cv);
            FSharpFunc<int, FSharpFunc<oMoveName, Unit>> typedCapOK = new TypedCaptureAdder(pcid, psn, list, cw, cv);
            FSharpFunc<int, Unit> capOK = new CaptureAdder(pcid, psn, list, cw, cv);
            FSharpFunc<int, FSharpFunc<oMoveName, Unit>> quietMoveOK = new QuietMoveAdder(pcid, psn, list, cv);
            // A piece type outside the six handled below throws InvalidName.
            switch (piece.cu)
            {
                case enmName.Pawn:
                    return nb(pcid, psn, list, piece, cw, cv, typedCapOK, capOK, quietMoveOK, null);
                case enmName.Bishop:
                    AddRayMoves(pcid, psn, list, piece, cw, Ref.raysB[cv].Head, Ref.raysB[cv].Tail);
                    return list;
                case enmName.Knight:
                    ListModule.Iterate<int>(moveOK, Ref.movsN[cv]);
                    return list;
                case enmName.Rook:
                    AddRayMoves(pcid, psn, list, piece, cw, Ref.raysR[cv].Head, Ref.raysR[cv].Tail);
                    return list;
                case enmName.Queen:
                    AddRayMoves(pcid, psn, list, piece, cw, Ref.raysQ[cv].Head, Ref.raysQ[cv].Tail);
                    return list;
                case enmName.King:
                    // The king's list comes back from AddCastlingMoves, which fills the same list
                    // object.
                    return AddCastlingMoves(pcid, psn, list, cw, cv, moveOK, null);
                default:
                    throw new InvalidName();
            }
        }

        public static List<Move> gen_lazy_moves_pr(Player pr, Posn psn)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 80;
            int first = pr.dw ? 0 : 16;
            for (int pcid = first; pcid < first + 16; pcid++)
            {
                if (psn.ed[pcid].cv != -1)
                {
                    list.AddRange(gen_lazy_moves(pcid, psn));
                }
            }
            return list;
        }

        /// <summary>
        /// Each pseudo-legal move is tried on psn. Only moves that DoMoveOK accepts are undone
        /// here, and the rejected ones are removed.
        /// </summary>
        public static List<Move> GenerateLegalMoves(int pc, Posn psn)
        {
            List<Move> moves = gen_lazy_moves(pc, psn);
            // Iterating backwards keeps RemoveAt(i) from shifting moves that are still unvisited.
            for (int i = moves.Count - 1; i >= 0; i--)
            {
                Move mv = moves[i];
                if (Move_do.DoMoveOK(mv, psn))
                {
                    Move_do.Undo(mv, psn);
                }
                else
                {
                    moves.RemoveAt(i);
                }
            }
            return moves;
        }

        public static List<Move> GenerateLegalMovesPr(Posn psn)
        {
            List<Move> list = new List<Move>();
            // The side to move is taken from psn.en, not from a Player argument.
            int first = psn.en.dw ? 0 : 16;
            for (int pcid = first; pcid < first + 16; pcid++)
            {
                if (psn.ed[pcid].cv != -1)
                {
                    list.AddRange(GenerateLegalMoves(pcid, psn));
                }
            }
            return list;
        }

        /// <summary>
        /// Returns true at the first move from index i that DoMoveOK accepts, undoing it first.
        /// Moves before i are not tried. An empty range gives false.
        /// </summary>
        internal static bool AnyLegalMove(Posn psn, List<Move> mvl, int i)
        {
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
        /// Checks piece ids i..top inclusive and skips ids whose cv is -1. Returns false at the
        /// first one for which nf holds.
        /// </summary>
        internal static bool AreSquaresSafe(Posn psn, int top, int i)
        {
            for (; i <= top; i++)
            {
                if (psn.ed[i].cv != -1 && nf(psn, i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Each matching attacker becomes a one-element list holding its square. That matches the
        /// shape of slider checks, whose lists also end with the attacker's square.
        /// </summary>
        internal static FSharpList<FSharpList<int>> CollectAttackers(Posn psn, bool kingisW, enmName nm, FSharpList<int> ml, FSharpList<FSharpList<int>> attl)
        {
            for (; !ml.IsEmpty; ml = ml.Tail)
            {
                int ord = ml.Head;
                int pcid = psn.ec[ord];
                if (pcid != -1 && psn.ed[pcid].cw != kingisW && psn.ed[pcid].cu == nm)
                {
                    attl = FSharpList<FSharpList<int>>.Cons(FSharpList<int>.Cons(ord, FSharpList<int>.Empty), attl);
                }
            }
            return attl;
        }

        /// <summary>
        /// r2 gathers the empty squares passed on the current ray and is reset when a new ray
        /// starts. A queen counts as an attacker on both bishop and rook rays.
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
                    r2 = FSharpList<int>.Empty;
                    continue;
                }
                int ord = r.Head;
                int pcid = psn.ec[ord];
                if (pcid == -1)
                {
                    r2 = FSharpList<int>.Cons(ord, r2);
                    r = r.Tail;
                    continue;
                }
                if (psn.ed[pcid].cw != kingisW && (psn.ed[pcid].cu == nm || psn.ed[pcid].cu == enmName.Queen))
                {
                    // r2 was built by prepending, so adding the attacker and reversing gives the
                    // path in order from the king outward, with the attacker last. Example: empty
                    // squares a and b, then the attacker on c, give [a; b; c].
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
        /// Returns one list per piece giving check to the king of the side in psn.en. King ids are
        /// 4 and 20. Pawn and knight entries hold just the attacker's square; slider entries also
        /// hold the squares between. The order is pawns, knights, bishops, rooks.
        /// </summary>
        public static FSharpList<FSharpList<int>> do_checks(Posn psn)
        {
            bool kingisW = psn.en.dw;
            int kingid = kingisW ? 4 : 20;
            int kingord = psn.ed[kingid].cv;
            // For a white king the squares come from attsPBto, the squares from which a black pawn
            // would attack kingord. The reverse table is used for a black king.
            FSharpList<FSharpList<int>> pawnChecks = CollectAttackers(psn, kingisW, enmName.Pawn, kingisW ? Ref.attsPBto[kingord] : Ref.attsPWto[kingord], FSharpList<FSharpList<int>>.Empty);
            FSharpList<FSharpList<int>> knightChecks = CollectAttackers(psn, kingisW, enmName.Knight, Ref.movsN[kingord], FSharpList<FSharpList<int>>.Empty);
            FSharpList<FSharpList<int>> bishopChecks = CollectSliderChecks(psn, kingisW, enmName.Bishop, Ref.raysB[kingord].Head, Ref.raysB[kingord].Tail, FSharpList<int>.Empty, FSharpList<FSharpList<int>>.Empty);
            FSharpList<FSharpList<int>> rookChecks = CollectSliderChecks(psn, kingisW, enmName.Rook, Ref.raysR[kingord].Head, Ref.raysR[kingord].Tail, FSharpList<int>.Empty, FSharpList<FSharpList<int>>.Empty);
            // An empty result means the king is not in check.
            return Operators.op_Append(pawnChecks, Operators.op_Append(knightChecks, Operators.op_Append(bishopChecks, rookChecks)));
        }

        internal static bool AllEntriesEqual<T>(T ord, FSharpList<FSharpList<T>> il)
        {
            for (; !il.IsEmpty; il = il.Tail)
            {
                if (il.Head.Length != 1 && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(il.Head[0], ord))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// King moves to squares that nk accepts against the current checks, as filtered in
        /// KingEvasionAdder.
        /// </summary>
        public static List<Move> gen_evasions_K(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.dw;
            int kingid = kingcol ? 4 : 20;
            int kingord = psn.ed[kingid].cv;
            FSharpFunc<int, Unit> moveOK = new KingEvasionAdder(psn, checks, list, kingcol, kingid, kingord);
            ListModule.Iterate<int>(moveOK, Ref.movsK[kingord]);
            return list;
        }

        public static List<Move> gen_evasions_P(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.dw;
            // checks[0] must exist, so the non-king evasion generators need at least one check.
            no(psn, list, kingcol, checks[0]);
            return list;
        }

        public static List<Move> gen_evasions_N(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.dw;
            np(psn, list, kingcol, checks[0]);
            return list;
        }

        /// <summary>
        /// Skips the empty squares of il and stops at the first occupied one. If no square is
        /// occupied it returns without a move. If that piece is an own bishop or queen, it moves to
        /// ordl.Head and captures whatever stands there.
        /// </summary>
        internal static void AddBishopInterpose(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> ordl, FSharpList<int> il)
        {
            int pcid = psn.ec[il.Head];
            while (pcid == -1)
            {
                if (il.Tail.IsEmpty)
                {
                    return;
                }
                il = il.Tail;
                pcid = psn.ec[il.Head];
            }
            if (psn.ed[pcid].cw == kingcol && (psn.ed[pcid].cu == enmName.Bishop || psn.ed[pcid].cu == enmName.Queen))
            {
                ans.Add(psn.CreateMove(oMoveName.Standard, pcid, il.Head, ordl.Head, psn.ec[ordl.Head], 0));
            }
        }

        public static List<Move> gen_evasions_B(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.dw;
            nr(psn, list, kingcol, checks[0]);
            return list;
        }

        /// <summary>
        /// Same as AddBishopInterpose, but accepts an own rook or queen.
        /// </summary>
        internal static void AddRookInterpose(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> ordl, FSharpList<int> il)
        {
            int pcid = psn.ec[il.Head];
            while (pcid == -1)
            {
                if (il.Tail.IsEmpty)
                {
                    return;
                }
                il = il.Tail;
                pcid = psn.ec[il.Head];
            }
            if (psn.ed[pcid].cw == kingcol && (psn.ed[pcid].cu == enmName.Rook || psn.ed[pcid].cu == enmName.Queen))
            {
                ans.Add(psn.CreateMove(oMoveName.Standard, pcid, il.Head, ordl.Head, psn.ec[ordl.Head], 0));
            }
        }

        public static List<Move> gen_evasions_R(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 8;
            bool kingcol = pr.dw;
            nt(psn, list, kingcol, checks[0]);
            return list;
        }

        /// <summary>
        /// King moves are always listed. Against two or more checkers only the king can escape, so
        /// the other generators run only for a single check. They read checks[0], so checks should
        /// not be empty.
        /// </summary>
        public static List<Move> gen_evasions_pr(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
        {
            List<Move> list = new List<Move>();
            list.Capacity = 40;
            list.AddRange(gen_evasions_K(pr, psn, checks));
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
        /// The inverse of AnyLegalMove: returns false at the first legal move from index i, undoing
        /// it first, and true if none is found.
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
        [Serializable]
        internal class KnightMoveAdder : FSharpFunc<int, Unit>
        {
            public int pcid;
            public Posn psn;
            public List<Move> ans;
            public bool pccol;
            public int pcsqord;
            internal KnightMoveAdder(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
            {
                this.pcid = pcid;
                this.psn = psn;
                this.ans = ans;
                this.pccol = pccol;
                this.pcsqord = pcsqord;
            }
            /// <summary>
            /// A move is added when the square is empty or holds an enemy non-king. Own pieces
            /// block it.
            /// </summary>
            public override Unit Invoke(int ord)
            {
                int target = this.psn.ec[ord];
                if (target == -1 || (this.psn.ed[target].cw != this.pccol && this.psn.ed[target].cu != enmName.King))
                {
                    this.ans.Add(this.psn.CreateMove(oMoveName.Standard, this.pcid, this.pcsqord, ord, target, 0));
                }
                return null;
            }
        }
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
            /// nk must accept the square before occupancy is considered. The king may step to an
            /// empty square or capture an enemy non-king.
            /// </summary>
            public override Unit Invoke(int ord)
            {
                if (Move_gen.nk(this.checks, ord))
                {
                    int target = this.psn.ec[ord];
                    if (target == -1 || (this.psn.ed[target].cw != this.kingcol && this.psn.ed[target].cu != enmName.King))
                    {
                        this.ans.Add(this.psn.CreateMove(oMoveName.Standard, this.kingid, this.kingord, ord, target, 0));
                    }
                }
                return null;
            }
        }
    }
}
