/*
 * Scores a chess position for one player by adding material values and positional points for each
 * piece, then adjusting for piece pairs, castling and repetition. Score is the entry point: it
 * returns the cached psn.Scr when one is present; otherwise it may test for mate, or else takes
 * Points for this player minus Points for the opponent, and caches the result. Points walks one
 * side's sixteen piece ids and calls Value and PositionalPoints for each piece still on the board.
 * PositionalPoints branches on the piece kind and uses the scan helpers below. These walk square
 * lists and ray lists from Ref over psn.Sqs (square to piece id, -1 when empty) and psn.Pcs (piece
 * id to piece, Sq -1 when captured).
 */
using System;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Linq;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Reflection;

namespace FSharpChess {
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Eval {

        /// <summary>
        /// Material values share units with PositionalPoints. Points counts the king's 10000 for
        /// any side whose king is on the board, so with both kings present it cancels in the
        /// difference Score takes.
        /// </summary>
        public static int ValuePawn {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return 100;
            }
        }

        public static int ValueBishop {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return 325;
            }
        }

        public static int ValueKnight {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return 325;
            }
        }

        public static int ValueRook {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return 500;
            }
        }

        public static int ValueQueen {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return 1000;
            }
        }

        public static int ValueKing {
            [System.Diagnostics.DebuggerNonUserCode]
            get {
                return 10000;
            }
        }

        /// <summary>
        /// Give the value of a piece. A pawn on the first or last rank is valued at 85.
        /// </summary>
        public static int Value(int pcid, Posn psn) {
            // Only the pawn case looks at the square; every other kind gets its fixed value
            // whether or not it is on the board.
            Piece pc = psn.Pcs[pcid];
            enmName index = pc.Name;
            int num = 0;
            switch (index) {
                case enmName.Pawn:
                    // A Sq of -1 marks a captured piece, and the check keeps Ref.ri from being
                    // indexed with -1. A captured pawn therefore gets the full 100, while a pawn
                    // standing on rank index 0 or 7 gets 85.
                    if ((pc.Sq != -1) && ((Ref.ri[pc.Sq] == 7) || (Ref.ri[pc.Sq] == 0))) {
                        num = 85;
                    }
                    else {
                        num = ValuePawn;
                    }
                    break;
                case enmName.Bishop:
                    num = ValueBishop;
                    break;
                case enmName.Knight:
                    num = ValueKnight;
                    break;
                case enmName.Rook:
                    num = ValueRook;
                    break;
                case enmName.Queen:
                    num = ValueQueen;
                    break;
                case enmName.King:
                    num = ValueKing;
                    break;
                default:
                    // Any enmName outside the six listed kinds throws InvalidName, so new piece
                    // kinds must be added here and in PositionalPoints.
                    throw new InvalidName();
            }
            return num;
        }

        /// <summary>
        /// Walks the square list and returns true as soon as one square holds a pawn whose colour
        /// differs from pccol. It returns false for an empty list or when no square matches; empty
        /// squares and non-pawns are simply passed over.
        /// </summary>
        internal static bool HasEnemyPawnAlongOrder(Posn psn, bool pccol, FSharpList<int> ordl) {
            while (true) {
                if (ordl.IsEmpty) {
                    return false;
                }
                int index = psn.Sqs[ordl.Head];
                if (index != -1 && psn.Pcs[index].pcIsWhite != pccol && psn.Pcs[index].Name == enmName.Pawn) {
                    return true;
                }
                ordl = ordl.Tail;
            }
        }

        /// <summary>
        /// Chooses the Ref table by the piece's colour (canattPWto when pccol is true, canattPBto
        /// otherwise) for square ord, then asks whether any listed square holds an enemy pawn.
        /// </summary>
        internal static bool IsAttackedByPawn(Posn psn, bool pccol, int ord) {
            FSharpList<int> list;
            if (pccol) {
                list = Ref.canattPWto[ord];
            }
            else {
                list = Ref.canattPBto[ord];
            }
            return HasEnemyPawnAlongOrder(psn, pccol, list);
        }

        /// <summary>
        /// Walks each ray outward and stops that ray at the first occupied square. Returns true
        /// only if the first blocker on some ray is an own piece of kind nm. An own queen found
        /// there sets DefendedByQ instead.
        /// </summary>
        internal static bool IsDefendedAlongRays(
            Posn psn, Piece pc, FSharpRef<bool> DefendedByQ, enmName nm, FSharpList<int> r, FSharpList<FSharpList<int>> rl) {
            // r is the ray being walked and rl holds the rays still to visit. The loop moves to
            // the next ray whenever r runs out or a blocker ends it, and returns false once both
            // are exhausted.
            bool result;
            for (; ; ) {
                if (r.IsEmpty) {
                    if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                        return false;
                    }
                    r = rl.Head;
                    rl = rl.Tail;
                }
                else {
                    int head = r.Head;

                    // An empty square does not block, so the scan continues outward along the same
                    // ray.
                    if (psn.Sqs[head] == -1) {
                        r = r.Tail;
                    }
                    else {
                        if (psn.Pcs[psn.Sqs[head]].pcIsWhite == pc.pcIsWhite && psn.Pcs[psn.Sqs[head]].Name == nm) {
                            result = true;
                            break;
                        }
                        // An own queen blocks the ray but does not count as a defender of kind nm.
                        // Its presence is recorded through the shared reference, and the scan
                        // moves on to the next ray.
                        if (psn.Pcs[psn.Sqs[head]].pcIsWhite == pc.pcIsWhite && psn.Pcs[psn.Sqs[head]].Name == enmName.Queen) {
                            DefendedByQ.contents = true;
                            if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                                result = false;
                                break;
                            }
                            r = rl.Head;
                            rl = rl.Tail;
                        }
                        else {
                            // Any other blocker, whether an enemy piece or an own piece of another
                            // kind, ends this ray without a result.
                            if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                                result = false;
                                break;
                            }
                            r = rl.Head;
                            rl = rl.Tail;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Unlike the ray scan, every square in ml is checked on its own and nothing blocks. The
        /// result is true if any listed square holds an own piece of kind nm, and false for an
        /// empty list.
        /// </summary>
        internal static bool HasDefenderOfKind(Posn psn, Piece pc, enmName nm, FSharpList<int> ml) {
            bool result;
            for (; ; ) {
                if (ml.IsEmpty) {
                    result = false;
                    break;
                }
                int head = ml.Head;
                if (psn.Sqs[head] == -1) {
                    ml = ml.Tail;
                }
                else {
                    if (psn.Pcs[psn.Sqs[head]].pcIsWhite == pc.pcIsWhite && psn.Pcs[psn.Sqs[head]].Name == nm) {
                        result = true;
                        break;
                    }
                    ml = ml.Tail;
                }
            }
            return result;
        }

        /// <summary>
        /// Uses the pawn table for the defended piece's colour at its square, so pc.Sq must not be
        /// -1. The Unit argument is ignored.
        /// </summary>
        internal static bool IsDefendedByPawn(Posn psn, Piece pc, Unit unitVar0) {
            FSharpList<int> list;
            if (pc.pcIsWhite) {
                list = Ref.attsPWto[pc.Sq];
            }
            else {
                list = Ref.attsPBto[pc.Sq];
            }
            return HasDefenderOfKind(psn, pc, enmName.Pawn, list);
        }

        /// <summary>
        /// Ref.raysB[pc.Sq] must hold at least one ray, because Head and Tail are taken before the
        /// scan. The first ray is passed as r and the rest as rl.
        /// </summary>
        internal static bool IsDefendedOnDiagonals(Posn psn, Piece pc, FSharpRef<bool> DefendedByQ, Unit unitVar0) {
            return IsDefendedAlongRays(psn, pc, DefendedByQ, enmName.Bishop, Ref.raysB[pc.Sq].Head, Ref.raysB[pc.Sq].Tail);
        }

        /// <summary>
        /// Works like IsDefendedOnDiagonals but looks for a rook along the lines in Ref.raysR, and
        /// shares the same DefendedByQ reference.
        /// </summary>
        internal static bool IsDefendedOnLines(Posn psn, Piece pc, FSharpRef<bool> DefendedByQ, Unit unitVar0) {
            return IsDefendedAlongRays(psn, pc, DefendedByQ, enmName.Rook, Ref.raysR[pc.Sq].Head, Ref.raysR[pc.Sq].Tail);
        }

        /// <summary>
        /// Returns one bonus for the cheapest kind of defender found, checked in a fixed order:
        /// pawn 6, knight 5, bishop 5, rook 3, queen 2, king 2, otherwise 0. Only the first match
        /// counts, so bonuses never add up. For example, a rook defended by both a knight and a
        /// bishop scores 5.
        /// </summary>
        internal static int DefenderBonus(Posn psn, int pcid, Unit unitVar0) {
            Piece pc = psn.Pcs[pcid];
            // The flag starts false and is shared by both ray scans. If a pawn or knight defender
            // returns early, the queen is never looked for.
            FSharpRef<bool> DefendedByQ = new FSharpRef<bool>(false);
            int result;
            if (IsDefendedByPawn(psn, pc, null)) {
                result = 6;
                return result;
            }
            if (HasDefenderOfKind(psn, pc, enmName.Knight, Ref.movsN[pc.Sq])) {
                result = 5;
                return result;
            }
            if (IsDefendedOnDiagonals(psn, pc, DefendedByQ, null)) {
                result = 5;
                return result;
            }
            if (IsDefendedOnLines(psn, pc, DefendedByQ, null)) {
                result = 3;
                return result;
            }
            // DefendedByQ is set when the bishop or rook ray scan meets an own queen first on some
            // ray. That is why the queen is only checked after both ray scans have run.
            if (DefendedByQ.contents) {
                result = 2;
                return result;
            }
            if (HasDefenderOfKind(psn, pc, enmName.King, Ref.movsK[pc.Sq])) {
                result = 2;
                return result;
            }
            result = 0;
            return result;
        }

        /// <summary>
        /// Returns the Manhattan distance, counted in ranks plus files, from the piece to the
        /// opposing king, using ids 4 and 20 as the kings. A piece with id below 16 measures to id
        /// 20, others to id 4. Example: a piece on file 2 rank 3 and a king on file 5 rank 6 give 3
        /// + 3 = 6. A captured piece gives 0.
        /// </summary>
        internal static int DistanceToKing(Posn psn, int pcid, Unit unitVar0) {
            int index = psn.Pcs[pcid].Sq;
            int num;
            if (index != -1) {
                if (pcid < 16) {
                    num = Math.Abs(Ref.ri[index] - Ref.ri[psn.Pcs[20].Sq]) + 
                        Math.Abs(Ref.fi[index] - Ref.fi[psn.Pcs[20].Sq]);
                }
                else {
                    num = Math.Abs(Ref.ri[index] - Ref.ri[psn.Pcs[4].Sq]) + 
                        Math.Abs(Ref.fi[index] - Ref.fi[psn.Pcs[4].Sq]);
                }
            }
            else {
                num = 0;
            }
            return num;
        }

        /// <summary>
        /// Fills sqrs from index i with the squares a sliding piece could reach: every empty square
        /// along each ray, plus the first enemy non-king piece that blocks it. Own pieces and enemy
        /// kings end a ray without being recorded. Slots not written keep their -1, which the
        /// summing helpers treat as the end.
        /// </summary>
        internal static void CollectRayMoves(Posn psn, bool pccol, int[] sqrs, int i, FSharpList<int> r, FSharpList<FSharpList<int>> rl) {
            for (; ; ) {
                if (r.IsEmpty) {
                    if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                        return;
                    }
                    r = rl.Head;
                    rl = rl.Tail;
                }
                else {
                    int head = r.Head;
                    if (psn.Sqs[head] == -1) {
                        sqrs[i] = head;
                        i = i + 1;
                        r = r.Tail;
                    }
                    else {
                        // On a capture square the slot is written, but i only advances when
                        // another ray follows. The entry is still kept, because the next slot
                        // remains -1 and marks the end.
                        if (psn.Pcs[psn.Sqs[head]].pcIsWhite != pccol && psn.Pcs[psn.Sqs[head]].Name != enmName.King) {
                            sqrs[i] = head;
                            if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                                return;
                            }
                            i = i + 1;
                            r = rl.Head;
                            rl = rl.Tail;
                        }
                        else {
                            if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                                return;
                            }
                            r = rl.Head;
                            rl = rl.Tail;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Both ids are pieces standing on the two squares a pawn attacks. If both are enemy pieces
        /// other than king or pawn, the result is the smaller of their Values; for a knight and a
        /// rook that is min(325, 500) = 325. If only one qualifies the result is 3, and if neither
        /// qualifies it is 0.
        /// </summary>
        internal static int CaptureExchangeValue(Posn psn, bool pccol, int pieceid1, int pieceid2, Unit unitVar) {
            int result;
            if (psn.Pcs[pieceid2].pcIsWhite != pccol && psn.Pcs[pieceid2].Name != enmName.King && psn.Pcs[pieceid2].Name != enmName.Pawn && psn.Pcs[pieceid1].pcIsWhite != pccol && psn.Pcs[pieceid1].Name != enmName.King && psn.Pcs[pieceid1].Name != enmName.Pawn) {
                result = Math.Min(Eval.Value(pieceid1, psn), Eval.Value(pieceid2, psn));
                return result;
            }
            if (psn.Pcs[pieceid2].pcIsWhite != pccol && psn.Pcs[pieceid2].Name != enmName.King && psn.Pcs[pieceid2].Name != enmName.Pawn) {
                result = 3;
                return result;
            }
            if (psn.Pcs[pieceid1].pcIsWhite != pccol && psn.Pcs[pieceid1].Name != enmName.King && psn.Pcs[pieceid1].Name != enmName.Pawn) {
                result = 3;
                return result;
            }
            result = 0;
            return result;
        }

        /// <summary>
        /// Reads only the first two entries of caps, so the caller must pass at least two squares.
        /// If both squares are occupied, CaptureExchangeValue decides. If exactly one is occupied
        /// by an enemy piece other than king or pawn, the result is 30. All other cases give 0.
        /// </summary>
        internal static int CaptureValue(Posn psn, bool pccol, FSharpList<int> caps, Unit unitVar) {
            int index = psn.Sqs[caps[0]];
            int index2 = psn.Sqs[caps[1]];
            int result;
            if (index == -1 && index2 == -1) {
                result = 0;
                return result;
            }
            if (index != -1) {
                if (index2 != -1) {
                    result = Eval.CaptureExchangeValue(psn, pccol, index, index2, null);
                    return result;
                }
                if (psn.Pcs[index].pcIsWhite != pccol && psn.Pcs[index].Name != enmName.King && psn.Pcs[index].Name != enmName.Pawn) {
                    result = 30;
                    return result;
                }
                result = 0;
                return result;
            }
            else {
                if (psn.Pcs[index2].pcIsWhite != pccol && psn.Pcs[index2].Name != enmName.King && psn.Pcs[index2].Name != enmName.Pawn) {
                    result = 30;
                    return result;
                }
                result = 0;
                return result;
            }
        }

        /// <summary>
        /// True when rank rnk lies further in pccol's direction of travel than pcrnk: a higher rank
        /// when pccol is true, a lower rank when it is false.
        /// </summary>
        internal static bool IsMoreAdvanced(bool pccol, int pcrnk, int rnk) {
            bool result;
            if (pccol) {
                result = rnk > pcrnk;
            }
            else {
                result = rnk < pcrnk;
            }
            return result;
        }

        /// <summary>
        /// Adds the table value of each square in sqrs, starting at index i, onto vl, and stops at
        /// the first -1. The caller passes the bishop's own square value as the starting vl.
        /// Example: own square 40 plus reachable squares worth 30, 20 and 10 gives 100.
        /// </summary>
        internal static int SumBishopSquares(int[] bishopAintSquareValues, int[] sqrs, int vl, int i) {
            for (; ; ) {
                int num = sqrs[i];
                if (num == -1) {
                    return vl;
                }
                int num2 = vl + bishopAintSquareValues[num];
                i = i + 1;
                vl = num2;
            }
        }

        /// <summary>
        /// Returns a pair of flags: whether an own pawn and whether an enemy pawn stand anywhere on
        /// the list. It stops early with (true, true) once both have been seen. Squares holding no
        /// pawn are skipped, and an empty list returns the flags it was given.
        /// </summary>
        internal static Tuple<bool, bool> ScanFilePawns(Posn psn, bool pccol, FSharpList<int> ordl, bool hf, bool he) {
            for (; ; ) {
                if (ordl.Equals(FSharpList<int>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                    return new Tuple<bool, bool>(hf, he);
                }
                int index = psn.Sqs[ordl.Head];
                if (index != -1 && psn.Pcs[index].Name == enmName.Pawn) {
                    if (psn.Pcs[index].pcIsWhite == pccol) {
                        if (he) {
                            return new Tuple<bool, bool>(true, true);
                        }
                        ordl = ordl.Tail;
                        hf = true;
                        he = false;
                    }
                    else {
                        if (hf) {
                            return new Tuple<bool, bool>(true, true);
                        }
                        ordl = ordl.Tail;
                        hf = false;
                        he = true;
                    }
                }
                else {
                    ordl = ordl.Tail;
                }
            }
        }

        /// <summary>
        /// Works the same way as SumBishopSquares, but over the rook table. It reads sqrs until the
        /// first -1, so the array must contain at least one -1 slot after the collected squares.
        /// </summary>
        internal static int SumRookSquares(int[] rookAintSquareValues, int[] sqrs, int vl, int i) {
            for (; ; ) {
                int num = sqrs[i];
                if (num == -1) {
                    return vl;
                }
                int num2 = vl + rookAintSquareValues[num];
                i = i + 1;
                vl = num2;
            }
        }

        /// <summary>
        /// Adds 7 for each square along a ray until an own pawn or own rook blocks it. Enemy pieces
        /// do not block. The check ip &gt; 90 is made only when moving to a new ray, so the total
        /// can pass 90 within a single ray. Example: three open squares before an own pawn give 21.
        /// </summary>
        internal static int CountOpenFileSquares(Posn psn, bool pccol, FSharpList<int> r, FSharpList<FSharpList<int>> rl, int ip) {
            for (; ; ) {
                if (r.IsEmpty) {
                    if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer) || 
                        ip > 90) {
                        return ip;
                    }
                    r = rl.Head;
                    rl = rl.Tail;
                }
                else {
                    int head = r.Head;
                    int index = psn.Sqs[head];
                    if (index != -1 && (psn.Pcs[index].Name == enmName.Pawn || psn.Pcs[index].Name == enmName.Rook) && 
                        psn.Pcs[index].pcIsWhite == pccol) {
                        if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer) || 
                            ip > 90) {
                            return ip;
                        }
                        r = rl.Head;
                        rl = rl.Tail;
                    }
                    else {
                        r = r.Tail;
                        ip = ip + 7;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the king-side ray table for the colour and passes its first ray and remaining
        /// rays to CountOpenFileSquares with a starting count of 0. The result is subtracted from
        /// the king's score.
        /// </summary>
        internal static int CountOpenFilesNearKing(Posn psn, bool pccol, int pcord, Unit unitVar0) {
            int result;
            if (pccol) {
                result = Eval.CountOpenFileSquares(psn, pccol, Ref.OpenWK[pcord].Head, Ref.OpenWK[pcord].Tail, 0);
            }
            else {
                result = Eval.CountOpenFileSquares(psn, pccol, Ref.OpenBK[pcord].Head, Ref.OpenBK[pcord].Tail, 0);
            }
            return result;
        }

        /// <summary>
        /// Returns true as soon as any square in the list holds an own pawn. It returns false for
        /// an empty list or when no own pawn is found; other pieces are ignored.
        /// </summary>
        internal static bool HasFriendlyPawnOnRay(Posn psn, bool pccol, FSharpList<int> ordl) {
            for (; ; ) {
                if (ordl.Equals(FSharpList<int>.Empty, LanguagePrimitives.GenericEqualityComparer)) {
                    return false;
                }
                int index = psn.Sqs[ordl.Head];
                if (index != -1 && psn.Pcs[index].Name == enmName.Pawn && psn.Pcs[index].pcIsWhite == pccol) {
                    break;
                }
                ordl = ordl.Tail;
            }
            return true;
        }

        /// <summary>
        /// Points awarded for having pieces in good positions.
        /// </summary>
        public static int PositionalPoints(int pcid, Posn psn) {
            // Every case indexes tables with pcsqr, so pc.Sq must not be -1. Points and
            // PositionalScorer only call this for pieces still on the board.
            Piece pc = psn.Pcs[pcid];
            bool pccol = pc.pcIsWhite;
            int pcsqr = pc.Sq;
            enmName index = pc.Name;
            int num = 0;
            switch (index) {
                case enmName.Pawn: {

                    FSharpList<int> PAtts;
                    if (pccol) {
                        PAtts = Ref.attsPW[pcsqr];
                    }
                    else {
                        PAtts = Ref.attsPB[pcsqr];
                    }
                    int PAttTotal;
                    // CaptureValue reads two squares, so a pawn whose attack list has fewer than
                    // two entries gets no capture term.
                    if (PAtts.Length < 2) {
                        PAttTotal = 0;
                    }
                    else {
                        PAttTotal = Eval.CaptureValue(psn, pccol, PAtts, null);
                    }

                    // Ref.fi and Ref.ri give the file and rank of the square as indices from 0 to
                    // 7, used for the DistFrom8 lookup, the per-file table and colorSq.
                    int pcFi = Ref.fi[pcsqr];
                    int pcRi = Ref.ri[pcsqr];

                    int Col1L;
                    if (pccol) {
                        Col1L = 8;
                    }
                    else {
                        Col1L = 24;
                    }
                    int Col1H;
                    if (pccol) {
                        Col1H = 15;
                    }
                    else {
                        Col1H = 31;
                    }

                    // Lead is cleared by an own pawn on the file to the left, and Iso by one on
                    // the file to the right. DoubP is set by another own pawn on the same file.
                    // Each flag reads the whole side's pawns.
                    bool Lead = true;
                    bool Iso = true;
                    bool DoubP = false;
                    bool FirstP = true;
                    if (Col1H >= Col1L) {

                        int index2 = Col1L;
                        do {

                            Piece psn_edL = psn.Pcs[index2];
                            int index3 = psn_edL.Sq;

                            if (index3 != -1) {

                                int FiSqEdL = Ref.fi[index3];

                                // This loop scans only this side's ids 8 to 15 or 24 to 31. It
                                // treats them as the pawn ids and checks Name, because a promoted
                                // pawn keeps its id.
                                if (psn_edL.Name == enmName.Pawn && !psn_edL.Equals(pc, LanguagePrimitives.GenericEqualityComparer)) {
                                    if (FiSqEdL == pcFi) {
                                        DoubP = true;
                                    }
                                    if (FiSqEdL == pcFi - 1) {
                                        Lead = false;
                                    }
                                    if (FiSqEdL == pcFi + 1) {
                                        Iso = false;
                                    }
                                    // FirstP is cleared when another own pawn stands directly
                                    // beside this one, or on an adjacent file behind it (a lower
                                    // square index for prIsWhite true, a higher one for prIsWhite false).
                                    if (index3 == pcsqr + 1 || index3 == pcsqr - 1 || ((FiSqEdL == pcFi - 1 || FiSqEdL == pcFi + 1) && ((pccol && index3 < pcsqr) || (!pccol && index3 > pcsqr)))) {
                                        FirstP = false;
                                    }
                                }

                            }

                            index2 = index2 + 1;
                        } while (index2 != Col1H + 1);
                    }

                    // The ranges are swapped so the second loop scans the opposing side's ids for
                    // pawns that could stop this one.
                    if (!pccol) {
                        Col1L = 8;
                    }
                    else {
                        Col1L = 24;
                    }

                    if (!pccol) {
                        Col1H = 15;
                    }
                    else {
                        Col1H = 31;
                    }

                    bool Passed = true;
                    if (Col1H >= Col1L) {

                        int num7 = Col1L;
                        do {

                            Piece psn_edL = psn.Pcs[num7];
                            int index3 = psn_edL.Sq;

                            if (index3 != -1) {

                                int FiSqEdL = Ref.fi[index3];
                                // An enemy pawn further along this pawn's path, on the same file
                                // or either adjacent file, means the pawn is not passed.
                                if (psn_edL.Name == enmName.Pawn && Eval.IsMoreAdvanced(pccol, pcRi, Ref.ri[index3]) && (FiSqEdL == pcFi || FiSqEdL == pcFi + 1 || FiSqEdL == pcFi - 1)) {
                                    Passed = false;
                                }

                            }
                            num7 = num7 + 1;
                        } while (num7 != Col1H + 1);
                    }

                    // Penalties are weighted by file, and central files cost most. A pawn on file
                    // 3 with no own pawn on either side loses 5 for Lead, 5 for Iso and 10 for
                    // both, giving -20. It loses 3 more if FirstP still holds.
                    int[] DistFrom8 = new int[]{1, 3, 4, 5, 5, 4, 3, 1};
                    if (Lead) {
                        num = num - DistFrom8[pcFi];
                    }
                    if (Iso) {
                        num = num - DistFrom8[pcFi];
                    }
                    if (DoubP) {
                        num = num - 7;
                    }
                    if (Lead && Iso) {
                        num = num - 10;
                    }
                    if (FirstP) {
                        num = num - 3;
                    }

                    // Outside the endgame, a pawn on file 3 or 4 that still stands on its side's
                    // second rank (rank 1 or rank 6) costs 2 points.
                    if (!Funcs2.Stage(psn).Equals(oStage.End) && (pcFi == 3 || pcFi == 4) && ((pccol && pcRi == 1) || (!pccol && pcRi == 6))) {
                        num = num - 2;
                    }

                    if (Funcs2.Stage(psn).Equals(oStage.Opening) && (pcFi == 3 || pcFi == 4) && ((pccol && pcRi == 4) || (!pccol && pcRi == 3))) {
                        num = num + 3;
                    }

                    // This local table is indexed by file, pcFi, and gives more to central files.
                    // It is separate from Ref.ri.
                    int[] ri = new int[]{0, 6, 16, 32, 32, 16, 6, 0};
                    int[] colorSq = new int[]{0, 0, 0, 45, 75, 120, 240, 999};
                    int index8;
                    if (pccol) {
                        index8 = colorSq[pcRi];
                    }
                    else {
                        // colorSq is indexed by rank counted from the pawn's own side, so a pawn
                        // with prIsWhite false on rank 1 uses entry 6.
                        index8 = colorSq[7 - pcRi];
                    }
                    // A passed pawn gets a flat 80, and its advance bonus is cut to a fifth.
                    // Example: with pccol true on rank 5, the bonus 120 becomes 240 / 10 = 24.
                    if (Passed) {
                        num = num + 80;
                        index8 = (index8 << 1) / 10;
                    }
                    // The pawn-advance bonus grows as material comes off the board. With Wct + Bct =
                    // 0 it is scaled by 2, and with Wct + Bct = 16 it is scaled by 1.
                    index8 = index8 * ((32 - psn.Wct - psn.Bct) * 2) / 32;
                    // Example: with Wct + Bct = 20, the passed-pawn bonus of 24 scales to 24 * 24
                    // / 32 = 18. The capture term and the file bonus from the local ri table are
                    // then added.
                    return num + index8 + PAttTotal + ri[pcFi];
                }

                case enmName.Bishop: {

                    int[] sqrBishopA = new int[]{
                        10, 10, 10, 10, 10, 10, 10, 10, 
                        10, 25, 20, 20, 20, 20, 25, 10,
                        10, 49, 30, 30, 30, 30, 49, 10,
                        10, 20, 30, 40, 40, 30, 20, 10,
                        10, 20, 30, 40, 40, 30, 20, 10,
                        10, 49, 30, 30, 30, 30, 49, 10,
                        10, 25, 20, 20, 20, 20, 25, 10,
                        10, 10, 10, 10, 10, 10, 10, 10};

                    // The table value of the bishop's own square is scaled to a fifth, so a
                    // central 40 gives 8 and an edge 10 gives 2.
                    num = num + sqrBishopA[pcsqr] * 2 / 10;

                    // Outside the endgame, a bishop standing where an enemy pawn can take it loses
                    // 30.
                    if (!Funcs2.Stage(psn).Equals(oStage.End) && Eval.IsAttackedByPawn(psn, pccol, pcsqr)) {
                        num = num - 30;
                    }

                    //Make list of free and blocked spaces
                    int[] free = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};

                    Eval.CollectRayMoves(psn, pccol, free, 0, Ref.raysB[pcsqr].Head, Ref.raysB[pcsqr].Tail);

                    int bishopSquVal = Eval.SumBishopSquares(sqrBishopA, free, sqrBishopA[pcsqr], 0);
                    // The mobility sum starts from the bishop's own square value. Example: 40 plus
                    // reachable squares worth 200 gives 240, then 240 >> 2 = 60, then 60 / 10 = 6.
                    return num + Eval.DefenderBonus(psn, pcid, null) + (bishopSquVal >> 2) / 10;
                }

                case enmName.Knight: {

                    int[] sqrKnightA = new int[]{
                        1, 1, 1, 1, 1, 1, 1, 1, 
                        1, 7, 7, 7, 7, 7, 7, 1,
                        1, 7, 18, 18, 18, 18, 7, 1,
                        1, 7, 18, 27, 27, 18, 7, 1,
                        1, 7, 18, 27, 27, 18, 7, 1,
                        1, 7, 18, 18, 18, 18, 7, 1,
                        1, 7, 7, 7, 7, 7, 7, 1,
                        1, 1, 1, 1, 1, 1, 1, 1};

                    // In the endgame a knight loses 16 per step of distance to the enemy king. At
                    // other stages it scores its table value times 0.8, so a central 27 gives 21.
                    if (Funcs2.Stage(psn).Equals(oStage.End)) {
                        num = num - (Eval.DistanceToKing(psn, pcid, null) << 4);
                    }
                    else {
                        num = num + sqrKnightA[pcsqr] * 8 / 10;
                    }
                    // The 3-point penalty for standing on a square an enemy pawn can attack
                    // applies at every stage, unlike the bishop's 30.
                    if (Eval.IsAttackedByPawn(psn, pccol, pcsqr)) {
                        num = num - 3;
                    }

                    return num + Eval.DefenderBonus(psn, pcid, null);
                }

                case enmName.Rook: {

                    // Outside the opening, the rook loses one point per step of Manhattan distance
                    // to the enemy king.
                    if (!Funcs2.Stage(psn).Equals(oStage.Opening)) {
                        num = num - Eval.DistanceToKing(psn, pcid, null);
                    }

                    if (!Funcs2.Stage(psn).Equals(oStage.End)) {

                        // Bonus points
                        // 2 point bonus if no own pawn on file 
                        // 1 point if no opposition pawn on file
                        Tuple<bool, bool> tuple = Eval.ScanFilePawns(psn, pccol, Ref.fileRaysR[pcsqr], false, false);
                        bool ownPawnOnFile = tuple.Item1;
                        bool enemyPawnOnFile = tuple.Item2;
                        if (!ownPawnOnFile) {
                            num = num + 2;
                        }
                        if (!enemyPawnOnFile) {
                            num = num + 1;
                        }
                        // A rook on its side's seventh rank (rank 6 for pccol true, rank 1
                        // otherwise) earns 3 more points outside the endgame.
                        if ((pccol && Ref.ri[pcsqr] == 6) || (!pccol && Ref.ri[pcsqr] == 1)) {
                            num = num + 3;
                        }
                    }

                    int[] sqrRookA = new int[]{
                        10, 10, 10, 10, 10, 10, 10, 10, 
                        10, 20, 20, 20, 20, 20, 20, 10,
                        10, 20, 30, 30, 30, 30, 20, 10,
                        10, 20, 30, 40, 40, 30, 20, 10,
                        10, 20, 30, 40, 40, 30, 20, 10,
                        10, 20, 30, 30, 30, 30, 20, 10,
                        10, 20, 20, 20, 20, 20, 20, 10,
                        10, 10, 10, 10, 10, 10, 10, 10};

                    int[] free2 = new int[]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1, -1};

                    // This fills free2 the same way as the bishop case, but over the rook rays,
                    // where at most fourteen squares can be collected.
                    Eval.CollectRayMoves(psn, pccol, free2, 0, Ref.raysR[pcsqr].Head, Ref.raysR[pcsqr].Tail);

                    int rookSquVal = Eval.SumRookSquares(sqrRookA, free2, sqrRookA[pcsqr], 0);
                    // The mobility term is computed as for the bishop: the sum of square values
                    // including the rook's own square, shifted right by 2, then divided by 10.
                    return num + Eval.DefenderBonus(psn, pcid, null) + (rookSquVal >> 2) / 10;
                }

                case enmName.Queen: {

                    // In the opening the queen loses 7 per rank advanced from its own back rank.
                    // With pccol true on rank 3 that is -21. At other stages it loses the distance
                    // to the enemy king instead.
                    if (Funcs2.Stage(psn).Equals(oStage.Opening)) {
                        if (pccol) {
                            num = num - Ref.ri[pcsqr] * 7;
                        }
                        else {
                            num = num - (7 - Ref.ri[pcsqr]) * 7;
                        }
                    }
                    else {
                        num = num - Eval.DistanceToKing(psn, pcid, null);
                    }
                    return num + Eval.DefenderBonus(psn, pcid, null);
                }

                case enmName.King: {

                    // King is better in corner
                    bool enemyQueenPresent;
                    // Ids 3 and 19 are checked as the opposing queen. Without it, or in the
                    // opening, the king-safety terms below are skipped entirely.
                    if (!pccol) {
                        enemyQueenPresent = psn.Pcs[3].Sq != -1;
                    }
                    else {
                        enemyQueenPresent = psn.Pcs[19].Sq != -1;
                    }

                    if (!Funcs2.Stage(psn).Equals(oStage.Opening) && enemyQueenPresent) {

                        // Pawn line protecting king from same colour
                        int pOneSq;
                        if (pccol) {
                            pOneSq = Ref.pawnOneWK[pcsqr];
                        }
                        else {
                            pOneSq = Ref.pawnOneBK[pcsqr];
                        }
                        int pOnePc;
                        // pawnOneWK and pawnOneBK give a square in front of the king, or -1 when
                        // there is none. A missing own pawn there costs 7. The square after it is
                        // then checked the same way, and a second miss costs 15 more.
                        if (pOneSq == -1) {
                            pOnePc = -1;
                        }
                        else {
                            pOnePc = psn.Sqs[pOneSq];
                        }
                        if (pOnePc == -1 || psn.Pcs[pOnePc].Name != enmName.Pawn || psn.Pcs[pOnePc].pcIsWhite != pccol) {
                            num = num - 7;
                            int pTwoSq;
                            if (pOneSq == -1) {
                                pTwoSq = -1;
                            }
                            else if (pccol) {
                                pTwoSq = Ref.pawnOneWK[pOneSq];
                            }
                            else {
                                pTwoSq = Ref.pawnOneBK[pOneSq];
                            }
                            int pTwoPc;
                            if (pTwoSq == -1) {
                                pTwoPc = -1;
                            }
                            else {
                                pTwoPc = psn.Sqs[pTwoSq];
                            }
                            if (pTwoPc == -1 || psn.Pcs[pTwoPc].Name != enmName.Pawn || psn.Pcs[pTwoPc].pcIsWhite != pccol) {
                                num = num - 15;
                            }
                        }

                        // After castling, the king may have made one move before losing 20.
                        // Without castling, any king move costs 20.
                        bool castled = (!pccol && psn.Bcas) || (pccol && psn.Wcas);
                        if (castled) {
                            if (pc.NoOfMoves >= 2) {
                                num = num - 20;
                            }
                        }
                        else if (pc.NoOfMoves >= 1) {
                            num = num - 20;
                        }

                        num = num - Eval.CountOpenFilesNearKing(psn, pccol, pcsqr, null);

                        FSharpList<int> piecesWhereVulnerable;
                        if (pccol) {
                            piecesWhereVulnerable = Ref.frRaysWP[pcsqr];
                        }
                        else {
                            piecesWhereVulnerable = Ref.frRaysBP[pcsqr];
                        }
                        // Each of the three Ref ray lists for the king's square that holds no own
                        // pawn costs 20. So up to 60 points can be lost here.
                        if (!Eval.HasFriendlyPawnOnRay(psn, pccol, piecesWhereVulnerable)) {
                            num = num - 20;
                        }

                        FSharpList<int> raysLeft;
                        if (pccol) {
                            raysLeft = Ref.frRaysWPl[pcsqr];
                        }
                        else {
                            raysLeft = Ref.frRaysBPl[pcsqr];
                        }
                        if (!Eval.HasFriendlyPawnOnRay(psn, pccol, raysLeft)) {
                            num = num - 20;
                        }

                        FSharpList<int> raysRight;
                        if (pccol) {
                            raysRight = Ref.frRaysWPr[pcsqr];
                        }
                        else {
                            raysRight = Ref.frRaysBPr[pcsqr];
                        }
                        if (!Eval.HasFriendlyPawnOnRay(psn, pccol, raysRight)) {
                            num = num - 20;
                        }
                    }

                    int[] sqrKingA = new int[]{
                        1, 1, 1, 1, 1, 1, 1, 1, 
                        1, 7, 7, 7, 7, 7, 7, 1,
                        1, 7, 18, 18, 18, 18, 7, 1,
                        1, 7, 18, 27, 27, 18, 7, 1,
                        1, 7, 18, 27, 27, 18, 7, 1,
                        1, 7, 18, 18, 18, 18, 7, 1,
                        1, 7, 7, 7, 7, 7, 7, 1,
                        1, 1, 1, 1, 1, 1, 1, 1};

                    // Outside the endgame a central king loses up to 2 points (27 / 10). In the
                    // endgame it gains its table value / 10, plus one point for each adjacent
                    // square that is empty or holds an enemy non-king piece.
                    if (!Funcs2.Stage(psn).Equals(oStage.End)) {
                        num = num - sqrKingA[pcsqr] / 10;
                    }
                    else {
                        FSharpRef<int> count = new FSharpRef<int>(0);
                        // The closure adds to count for each square in Ref.movsK[pcsqr], and the
                        // total is read back after ListModule.Iterate has run.
                        FSharpFunc<int, Unit> piecesToClose = new Eval.OpenSquareCounter(psn, pccol, count);
                        FSharpList<int> frElim = Ref.movsK[pcsqr];
                        ListModule.Iterate<int>(piecesToClose, frElim);
                        num = num + count.contents;
                        num = num + sqrKingA[pcsqr] / 10;
                    }
                    return num;
                }
                default:
                    throw new InvalidName();
            }
        }

        /// <summary>
        /// Gives the sum of all positionial points for pieces (see <f>PositionalPoints</f>)
        /// </summary>
        public static int PositionPoints(Player pr, Posn psn) {
            // Each piece id is mapped to its positional points, and Summer folds the resulting
            // list into one sum starting at 0.
            FSharpFunc<int, int> f = new Eval.PositionalScorer(psn);
            Eval.Summer f2 = new Eval.Summer();
            int state = 0;
            FSharpList<int> list2;
            if (pr.prIsWhite) {
                // This uses the same id ranges as Points: 0 to 15 when prIsWhite is true, otherwise 16 to
                // 31. PositionalScorer gives 0 for captured pieces.
                list2 = ListModule.Map<int, int>(f, SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, 15))));
            }
            else {
                list2 = ListModule.Map<int, int>(f, SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(16, 1, 31))));
            }
            return ListModule.Fold<int, int>(f2, state, list2);
        }

        /// <summary>
        /// Simply adds material and positional points. The piece must still be on the board,
        /// because PositionalPoints indexes by its square.
        /// </summary>
        public static int PointsTotal(int pcid, Posn psn) {
            int num = Eval.Value(pcid, psn);
            int num2 = Eval.PositionalPoints(pcid, psn);
            return num + num2;
        }

        /// <summary>
        /// Total points for a player by adding up positional points and values of all pieces
        /// </summary>
        public static int Points(Player pr, Posn psn) {
            bool pccol = pr.prIsWhite;
            int num = 0;
            int bishops = 0;
            int rooks = 0;

            Tuple<int, int> tuple;
            if (pccol) {
                // Piece ids 0 to 15 belong to the side whose prIsWhite is true and ids 16 to 31 to the
                // other side. Captured pieces have Sq equal to -1 and are skipped.
                tuple = new Tuple<int, int>(0, 15);
            }
            else {
                tuple = new Tuple<int, int>(16, 31);
            }

            int num3 = tuple.Item1;
            int num4 = tuple.Item2;
            if (num4 >= num3) {
                int index2 = num3;
                do {
                    Piece pc = psn.Pcs[index2];
                    if (pc.Sq != -1) {
                        num = num + Eval.PointsTotal(index2, psn);

                        if (pc.Name == enmName.Bishop) {
                            bishops = bishops + 1;
                        }
                        if (pc.Name == enmName.Rook) {
                            rooks = rooks + 1;
                        }
                    }
                    index2 = index2 + 1;
                } while (index2 != num4 + 1);
            }

            // The bishop pair adds 50 and two rooks add 10. Both counts come only from pieces
            // still on the board, so a promoted piece counts towards them.
            if (bishops >= 2) {
                num = num + 50;
            }

            if (rooks >= 2) {
                num = num + 10;
            }

            bool lastMoveDouble;
            if (psn.Mhst.Count > 0) {
                lastMoveDouble = psn.Mhst[psn.Mhst.Count - 1].IsThreeMoveRepetition;
            }
            else {
                lastMoveDouble = false;
            }

            if (lastMoveDouble) {
                // When the last move is flagged IsThreeMoveRepetition, a human player gets a huge bonus of one
                // billion and a computer player gets nothing.
                int num10 = pr.Intellegence.Equals(oIntellegence.Human) ? 1000000000 : 0;
                num = num + num10;
            }

            // A castled side gains 12. An uncastled side whose king id (4 or 20) has moved loses
            // 25, and the corner rook checks are skipped.
            bool castled = (!pccol && psn.Bcas) || (pccol && psn.Wcas);
            if (castled) {
                num = num + 12;
            }
            else {
                bool line;
                if (pccol) {
                    line = Funcs2.HasMoved(4, psn);
                }
                else {
                    line = Funcs2.HasMoved(20, psn);
                }

                if (line) {
                    num = num - 25;
                }
                else {
                    int num14;
                    if (pccol) {
                        num14 = psn.Sqs[7];
                    }
                    else {
                        num14 = psn.Sqs[63];
                    }
                    // The corner squares are 7 and 0 for pccol true, and 63 and 56 otherwise. Each
                    // corner that lacks an own rook which has not moved costs 11. Sqs yields a
                    // piece id, and that id is what HasMoved receives.
                    if (num14 == -1 || psn.Pcs[num14].Name != enmName.Rook || psn.Pcs[num14].pcIsWhite != pccol || Funcs2.HasMoved(num14, psn)) {
                        num = num - 11;
                    }

                    int num15;
                    if (pccol) {
                        num15 = psn.Sqs[0];
                    }
                    else {
                        num15 = psn.Sqs[56];
                    }
                    if (num15 == -1 || psn.Pcs[num15].Name != enmName.Rook || psn.Pcs[num15].pcIsWhite != pccol || Funcs2.HasMoved(num15, psn)) {
                        num = num - 11;
                    }
                }
            }
            return num;
        }

        /// <summary>
        /// Calculate score of a position
        /// </summary>
        public static int Score(Player pr, Posn psn, bool testCM, FSharpList<FSharpList<int>> checks) {

            // -1 in Scr means no score has been cached for this position.
            if (psn.Scr != -1) {
                // The cached score Scr is stored from the viewpoint of the side to move (PlayerToPlay), so it
                // is negated when scoring for the other player.
                return pr.prIsWhite == psn.PlayerToPlay.prIsWhite ? psn.Scr : -psn.Scr;
            }

            int finalScore;
            // Mate is tested only when testCM is true. If the mate test holds, the side to move is
            // the one mated: pr gets -999999999 when it is to move and 999999999 otherwise.
            if (testCM && Move_gen.in_mate_quick(pr, psn, checks)) {
                finalScore = pr.prIsWhite == psn.PlayerToPlay.prIsWhite ? -999999999 : 999999999;
            }
            else {
                finalScore = Eval.Points(pr, psn) - Eval.Points(Attack.OtherPlayer(pr), psn);
            }

            int score2;
            // The stored value is converted to the side to move's viewpoint so the cache check
            // above can read it for either player. The return value stays from pr's viewpoint.
            if (pr.prIsWhite == psn.PlayerToPlay.prIsWhite) {
                score2 = finalScore;
            }
            else {
                score2 = -finalScore;
            }

            psn.Scr = score2;

            return finalScore;
        }

        [Serializable]
        internal class OpenSquareCounter : FSharpFunc<int, Unit> {
            public Posn Position;
            public bool pccol;
            public FSharpRef<int> Count;

            internal OpenSquareCounter(Posn psn, bool pccol, FSharpRef<int> count) {
                this.Position = psn;
                this.pccol = pccol;
                this.Count = count;
            }

            public override Unit Invoke(int ord) {
                int pcid = Position.Sqs[ord];
                bool counts;
                if (pcid == -1) {
                    counts = true;
                }
                else {
                    counts = Position.Pcs[pcid].pcIsWhite != pccol && Position.Pcs[pcid].Name != enmName.King;
                }
                if (counts) {
                    Count.contents = Count.contents + 1;
                    return null;
                }
                return null;
            }
        }

        [Serializable]
        internal class PositionalScorer : FSharpFunc<int, int> {
            public Posn Position;

            internal PositionalScorer(Posn psn) {
                this.Position = psn;
            }

            public override int Invoke(int i) {
                return Position.Pcs[i].Sq != -1 ? Eval.PositionalPoints(i, Position) : 0;
            }
        }

        [Serializable]
        internal class Summer : OptimizedClosures.FSharpFunc<int, int, int> {
            internal Summer() {
            }

            public override int Invoke(int x, int y) {
                return x + y;
            }
        }
    }
}
