/*
 * Scores chess positions for one player. Score returns a cached value when there is one; otherwise
 * it returns a mate score or Points for the player minus Points for the opponent, and stores the
 * result on the position. Points adds material from Value and positional bonuses from
 * PositionalPoints for every on-board piece of one side, then adds terms for bishop pairs, rook
 * pairs, castling flags and repetition. PositionalPoints branches on the piece kind and calls the
 * helpers above it: ray scans for mobility and defenders, pawn-structure loops, and king shelter
 * and open-file counts. All of these read the Ref square tables and the board arrays Sqs (square
 * to piece id, -1 when empty) and Pcs (piece id to Piece, Sq -1 when captured). Many terms also
 * depend on the game stage reported by Funcs2.Stage.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;

namespace FSharpChess
{
    [global::Microsoft.FSharp.Core.CompilationMappingAttribute(global::Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static class Eval
    {
        /// <summary>
        /// Fixed material values. Value below returns the same numbers from its own literals and
        /// never reads these properties, so a change here alone does not change scoring.
        /// </summary>
        public static int ValuePawn
        {
            [DebuggerNonUserCode]
            get
            {
                return 100;
            }
        }

        public static int ValueBishop
        {
            [DebuggerNonUserCode]
            get
            {
                // 0x145 is 325, the same value as the knight.
                return 0x145;
            }
        }

        public static int ValueKnight
        {
            [DebuggerNonUserCode]
            get
            {
                return 0x145;
            }
        }

        public static int ValueRook
        {
            [DebuggerNonUserCode]
            get
            {
                return 500;
            }
        }

        public static int ValueQueen
        {
            [DebuggerNonUserCode]
            get
            {
                // 0x3e8 is 1000.
                return 0x3e8;
            }
        }

        public static int ValueKing
        {
            [DebuggerNonUserCode]
            get
            {
                // 0x2710 is 10000. That is more than the rest of a side's starting material, which
                // is 8 * 100 + 4 * 325 + 2 * 500 + 1000 = 4100.
                return 0x2710;
            }
        }

        /// <summary>
        /// Reads only the piece's Name and, for pawns, its rank. A captured pawn (Sq -1) skips the
        /// rank test and is worth 100.
        /// </summary>
        public static int Value(int pcid, Posn psn)
        {
            Piece piece = psn.Pcs[pcid];
            switch (piece.Name)
            {
                case enmName.Pawn:
                    // A pawn standing on rank index 7 or 0 is worth 0x55 (85) instead of 100. The
                    // Sq != -1 check must come first because Ref.ri cannot take -1.
                    if ((((piece.Sq != -1) && (Ref.ri[piece.Sq] == 7)) || ((piece.Sq != -1) && (Ref.ri[piece.Sq] == 0))))
                    {
                        // The rank test has no colour check, so either edge rank gives 85 for a
                        // pawn of either colour.
                        return 0x55;
                    }
                    return 100;

                case enmName.Bishop:
                    return 0x145;

                case enmName.Knight:
                    return 0x145;

                case enmName.Rook:
                    return 500;

                case enmName.Queen:
                    return 0x3e8;

                case enmName.King:
                    return 0x2710;
            }
            // Reached only when Name matches none of the six cases above.
            throw new InvalidName();
        }

        /// <summary>
        /// Walks ordl one square at a time. An F# list has a null TailOrNull only when it is empty,
        /// which ends the walk with false. The result is true at the first square that holds a pawn
        /// whose pcIsWhite differs from pccol. Empty squares and other pieces are passed over and
        /// do not block.
        /// </summary>
        internal static bool ContainsEnemyPawn(Posn psn, bool pccol, FSharpList<int> ordl)
        {
            while (true)
            {
                if (ordl.TailOrNull == null)
                {
                    return false;
                }
                int ord = psn.Sqs[ordl.Head];
                if (((ord != -1) && (psn.Pcs[ord].pcIsWhite != pccol)) && (psn.Pcs[ord].Name == enmName.Pawn))
                {
                    return true;
                }
                else
                {
                    ordl = ordl.Tail;
                }
            }
        }

        /// <summary>
        /// pccol picks the table: Ref.canattPWto when true, Ref.canattPBto otherwise.
        /// ContainsEnemyPawn then looks for a pawn of the other colour on the listed squares for
        /// ord. The piece standing on ord plays no part, only pccol.
        /// </summary>
        internal static bool IsSquareAttackedByPawn(Posn psn, bool pccol, int ord)
        {
            FSharpList<int> ordl;
            if (pccol)
            {
                ordl = Ref.canattPWto[ord];
            }
            else
            {
                ordl = Ref.canattPBto[ord];
            }
            return Eval.ContainsEnemyPawn(psn, pccol, ordl);
        }

        /// <summary>
        /// Scans each ray of squares outward from the piece. Empty squares are skipped. The first
        /// occupied square ends the ray: if it holds a piece of pc's colour and kind nm, the result
        /// is true. If that piece is a queen of the same colour, DefendedByQ is set and the scan
        /// moves to the next ray. Any other blocker also just moves the scan to the next ray. It
        /// returns false once all rays are used.
        /// </summary>
        internal static bool IsDefendedAlongRays(Posn psn, Piece pc, FSharpRef<bool> DefendedByQ, enmName nm, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
        {
            // The loop keeps r as the ray now being scanned and rl as the rays still waiting. Each
            // branch either moves one square along r or starts the next ray from rl.
            while (true)
            {
                if (r.TailOrNull == null)
                {
                    // rl is the list of rays not yet scanned. When it is empty and the current ray
                    // is done, no defender was found.
                    if (rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer))
                    {
                        return false;
                    }
                    else
                    {
                        r = rl.Head;
                        rl = rl.Tail;
                    }
                }
                else
                {
                    int head = r.Head;
                    if (psn.Sqs[head] == -1)
                    {
                        r = r.Tail;
                    }
                    else
                    {
                        if ((psn.Pcs[psn.Sqs[head]].pcIsWhite == pc.pcIsWhite) && (psn.Pcs[psn.Sqs[head]].Name == nm))
                        {
                            return true;
                        }
                        else
                        {
                            // A same-coloured queen is not a match for nm here. It only sets the
                            // shared flag and ends this ray, so DefenderBonus can score queen
                            // cover lower than bishop or rook cover.
                            if ((psn.Pcs[psn.Sqs[head]].pcIsWhite == pc.pcIsWhite) && (psn.Pcs[psn.Sqs[head]].Name == enmName.Queen))
                            {
                                DefendedByQ.contents = true;
                                if (rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer))
                                {
                                    return false;
                                }
                                else
                                {
                                    r = rl.Head;
                                    rl = rl.Tail;
                                }
                            }
                            else
                            {
                                if (rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer))
                                {
                                    return false;
                                }
                                else
                                {
                                    r = rl.Head;
                                    rl = rl.Tail;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Like IsDefendedAlongRays but for jump or step squares (knight, king, pawn), where nothing
        /// blocks. Every square in ml is checked.
        /// </summary>
        internal static bool HasDefenderOfKind(Posn psn, Piece pc, enmName nm, FSharpList<int> ml)
        {
            // The loop walks ml to the end and stops early only on a match. The order of squares
            // does not matter.
            while (true)
            {
                if (ml.TailOrNull == null)
                {
                    return false;
                }
                else
                {
                    int head = ml.Head;
                    if (psn.Sqs[head] == -1)
                    {
                        ml = ml.Tail;
                    }
                    else
                    {
                        // A match needs both pc's colour and the exact kind nm, so an enemy piece
                        // of that kind is ignored and the walk goes on.
                        if ((psn.Pcs[psn.Sqs[head]].pcIsWhite == pc.pcIsWhite) && (psn.Pcs[psn.Sqs[head]].Name == nm))
                        {
                            return true;
                        }
                        else
                        {
                            ml = ml.Tail;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The table is chosen by pc's own colour and is then searched for a same-coloured pawn, so
        /// it must list the squares from which such a pawn bears on pc.Sq. pc must be on the board,
        /// because pc.Sq indexes the table.
        /// </summary>
        internal static bool IsDefendedByPawn(Posn psn, Piece pc, Unit unitVar0)
        {
            FSharpList<int> attackers;
            if (pc.pcIsWhite)
            {
                attackers = Ref.attsPWto[pc.Sq];
            }
            else
            {
                attackers = Ref.attsPBto[pc.Sq];
            }
            return Eval.HasDefenderOfKind(psn, pc, enmName.Pawn, attackers);
        }

        internal static bool IsDefendedOnDiagonals(Posn psn, Piece pc, FSharpRef<bool> DefendedByQ, Unit unitVar0)
        {
            // Splits the bishop ray list for pc.Sq into its first ray and the rest, which is the
            // shape IsDefendedAlongRays expects. Head throws on an empty list, so Ref.raysB must
            // hold at least one ray for every square used.
            return Eval.IsDefendedAlongRays(psn, pc, DefendedByQ, enmName.Bishop, Ref.raysB[pc.Sq].Head, Ref.raysB[pc.Sq].Tail);
        }


        internal static bool IsDefendedOnLines(Posn psn, Piece pc, FSharpRef<bool> DefendedByQ, Unit unitVar0)
        {

            // Same split over the rook rays. A same-coloured queen met first on a line sets
            // DefendedByQ just as it does on a diagonal.
            return Eval.IsDefendedAlongRays(psn, pc, DefendedByQ, enmName.Rook, Ref.raysR[pc.Sq].Head, Ref.raysR[pc.Sq].Tail);
        }

        /// <summary>
        /// Bonus by the cheapest kind of same-coloured piece bearing on this piece's square: pawn
        /// 6, knight or bishop 5, rook 3, queen seen on a ray or king 2, none 0. The order matters:
        /// DefendedByQ is only filled by the bishop and rook ray scans, so it must be read after
        /// both have run.
        /// </summary>
        internal static int DefenderBonus(Posn psn, int pcid, Unit unitVar0)
        {

            Piece piece = psn.Pcs[pcid];
            // One flag is shared by both ray scans, so a queen seen on either a diagonal or a line
            // counts.
            FSharpRef<bool> DefendedByQ = new FSharpRef<bool>(false);
            if (Eval.IsDefendedByPawn(psn, piece, null))
            {
                return 6;
            }
            else
            {
                // Knight moves are symmetric. An own knight on any square a knight could reach
                // from piece.Sq therefore bears on this piece, and the king test below uses the
                // same idea with king moves.
                if (Eval.HasDefenderOfKind(psn, piece, enmName.Knight, Ref.movsN[piece.Sq]))
                {
                    return 5;
                }
                else
                {
                    if (Eval.IsDefendedOnDiagonals(psn, piece, DefendedByQ, null))
                    {
                        return 5;
                    }
                    else
                    {
                        if (Eval.IsDefendedOnLines(psn, piece, DefendedByQ, null))
                        {
                            return 3;
                        }
                        else
                        {
                            // Reached only when neither ray scan found a bishop or a rook.
                            // Example: a rook covered only by its own queen on a diagonal fails
                            // the pawn, knight, bishop and rook tests, and the flag then gives 2.
                            if (DefendedByQ.contents)
                            {
                                return 2;
                            }
                            else
                            {
                                if (Eval.HasDefenderOfKind(psn, piece, enmName.King, Ref.movsK[piece.Sq]))
                                {
                                    return 2;
                                }
                                else
                                {
                                    return 0;
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Manhattan distance in ranks plus files from this piece to the king of the other side.
        /// Ids below 0x10 measure to piece 0x14, and the rest measure to piece 4. A captured piece
        /// (Sq -1) returns 0. Example: rank gap 2 and file gap 3 give 5.
        /// </summary>
        internal static int KingDistance(Posn psn, int pcid, Unit unitVar0)
        {
            // index is this piece's square. The other piece's Sq is used without a -1 check, so
            // that piece must be on the board when this is called.
            int index = psn.Pcs[pcid].Sq;
            if (index != -1)
            {
                if (pcid < 0x10)
                {
                    return Math.Abs(Ref.ri[index] - Ref.ri[psn.Pcs[0x14].Sq]) + Math.Abs(Ref.fi[index] - Ref.fi[psn.Pcs[0x14].Sq]);
                }
                else
                {
                    return Math.Abs(Ref.ri[index] - Ref.ri[psn.Pcs[4].Sq]) + Math.Abs(Ref.fi[index] - Ref.fi[psn.Pcs[4].Sq]);
                }
            }
            else
            {
                return 0;
            }

        }

        /// <summary>
        /// Writes into sqrs, starting at slot i, every square this piece could move to along its
        /// rays. That is each empty square, plus the first occupied square when it holds an enemy
        /// piece that is not a king. An own piece or an enemy king ends the ray without being
        /// written. Slots that are not written keep their value, which callers preset to -1 as an
        /// end marker. Example: a ray of empty, empty, enemy knight writes three squares and then
        /// moves to the next ray.
        /// </summary>
        internal static void FillRaySquares(Posn psn, bool pccol, int[] sqrs, int i, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
        {
            while (true)
            {
                if (r.TailOrNull == null)
                {
                    if (!rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer))
                    {
                        r = rl.Head;
                        rl = rl.Tail;

                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                int head = r.Head;
                if (psn.Sqs[head] == -1)
                {
                    sqrs[i] = head;
                    i = i + 1;
                    r = r.Tail;

                    continue;
                }
                else
                {
                    if ((psn.Pcs[psn.Sqs[head]].pcIsWhite != pccol) && (psn.Pcs[psn.Sqs[head]].Name != enmName.King))
                    {
                        // The capture square is written before the ray ends. i advances only when
                        // another ray follows, because on the last ray nothing more is written.
                        sqrs[i] = head;
                        if (!rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer))
                        {
                            i = i + 1;
                            r = rl.Head;
                            rl = rl.Tail;

                            continue;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else
                    {
                        if (!rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer))
                        {
                            r = rl.Head;
                            rl = rl.Tail;

                            continue;
                        }
                        else
                        {
                            // break leaves the loop, and the method then returns just as the
                            // return statements above do.
                            break;
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Gives the cheaper value when both pieces are enemy pieces that are neither king nor
        /// pawn. It gives 3 when exactly one of them is such a piece, and 0 when neither is. Both
        /// ids must be real pieces, which CaptureValue ensures by checking for -1 first.
        /// </summary>
        internal static int ExchangeValue(Posn psn, bool pccol, int pieceid1, int pieceid2, Unit unitVar)
        {
            if ((((psn.Pcs[pieceid2].pcIsWhite != pccol) && (psn.Pcs[pieceid2].Name != enmName.King)) && (psn.Pcs[pieceid2].Name != enmName.Pawn)) && (((psn.Pcs[pieceid1].pcIsWhite != pccol) && (psn.Pcs[pieceid1].Name != enmName.King)) && (psn.Pcs[pieceid1].Name != enmName.Pawn)))
            {
                // Example: an enemy rook (500) and an enemy knight (325) give 325. Value is used
                // here, so a pawn would never reach this line.
                return Math.Min(Eval.Value(pieceid1, psn), Eval.Value(pieceid2, psn));
            }
            else
            {
                if ((psn.Pcs[pieceid2].pcIsWhite != pccol) && (psn.Pcs[pieceid2].Name != enmName.King))
                {
                    if (psn.Pcs[pieceid2].Name != enmName.Pawn)
                    {
                        return 3;
                    }
                    else
                    {
                        if ((psn.Pcs[pieceid1].pcIsWhite != pccol) && (psn.Pcs[pieceid1].Name != enmName.King))
                        {
                            if (psn.Pcs[pieceid1].Name != enmName.Pawn)
                            {
                                return 3;
                            }
                            else
                            {
                                return 0;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                }
                else
                {
                    if ((psn.Pcs[pieceid1].pcIsWhite != pccol) && (psn.Pcs[pieceid1].Name != enmName.King))
                    {
                        if (psn.Pcs[pieceid1].Name != enmName.Pawn)
                        {
                            return 3;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

        }

        /// <summary>
        /// caps must hold at least two squares; only the first two are read and the rest are
        /// ignored. Both empty gives 0. When one is empty, the result is 30 if the other holds an
        /// enemy piece that is neither king nor pawn, and 0 otherwise. When both are occupied,
        /// ExchangeValue decides from the two piece ids.
        /// </summary>
        internal static int CaptureValue(Posn psn, bool pccol, FSharpList<int> caps, Unit unitVar)
        {
            int index = psn.Sqs[caps.Head];
            int index2 = psn.Sqs[caps.Tail.Head];
            if ((index != -1) || (index2 != -1))
            {
                if (index == -1)
                {
                    if (((psn.Pcs[index2].pcIsWhite != pccol) && (psn.Pcs[index2].Name != enmName.King)) && (psn.Pcs[index2].Name != enmName.Pawn))
                    {
                        return 30;
                    }
                    return 0;
                }
                else
                {
                    if (index2 == -1)
                    {
                        if (((psn.Pcs[index].pcIsWhite != pccol) && (psn.Pcs[index].Name != enmName.King)) && (psn.Pcs[index].Name != enmName.Pawn))
                        {
                            return 30;
                        }
                        return 0;
                    }
                    return Eval.ExchangeValue(psn, pccol, index, index2, null);
                }
            }
            return 0;

        }

        /// <summary>
        /// With pccol true, rank rnk is ahead when it is greater than pcrnk. Otherwise it is ahead
        /// when it is smaller. Example: pcrnk 3 and rnk 5 give true for pccol true and false for
        /// pccol false.
        /// </summary>
        internal static bool IsAheadOfRank(bool pccol, int pcrnk, int rnk)
        {
            if (pccol)
            {
                return rnk > pcrnk;
            }
            return rnk < pcrnk;
        }

        /// <summary>
        /// Adds table values for the squares in sqrs, from slot i up to the first -1. The caller
        /// passes the piece's own square value as the starting vl, so that square counts once.
        /// There is no bound check, so sqrs must hold a -1 after its last filled slot.
        /// </summary>
        internal static int SumBishopSquareValues(int[] bishopAintSquareValues, int[] sqrs, int vl, int i)
        {
            while (true)
            {
                int num = sqrs[i];
                if (num == -1)
                {
                    return vl;
                }
                else
                {
                    vl = vl + bishopAintSquareValues[num];
                    i++;
                }
            }

        }

        /// <summary>
        /// Walks every square of ordl. It returns (true, true) as soon as pawns of both colours
        /// have been seen. Otherwise it returns (true, false) if only pccol's pawns appear, (false,
        /// true) if only the other colour's pawns appear, and the starting flags if there are no
        /// pawns at all. Non-pawn pieces are skipped.
        /// </summary>
        internal static Tuple<bool, bool> FilePawnFlags(Posn psn, bool pccol, FSharpList<int> ordl, bool hf, bool he)
        {
            while (true)
            {
                if (ordl.Equals(ListModule.Empty<int>(), LanguagePrimitives.GenericEqualityComparer))
                {
                    return new Tuple<bool, bool>(hf, he);
                }
                else
                {
                    int index = psn.Sqs[ordl.Head];
                    if ((index != -1) && (psn.Pcs[index].Name == enmName.Pawn))
                    {
                        if (psn.Pcs[index].pcIsWhite == pccol)
                        {
                            if (he)
                            {
                                return new Tuple<bool, bool>(true, true);
                            }
                            else
                            {
                                ordl = ordl.Tail;
                                hf = true;
                                he = false;
                            }
                        }
                        else
                        {
                            if (hf)
                            {
                                return new Tuple<bool, bool>(true, true);
                            }
                            else
                            {
                                ordl = ordl.Tail;
                                hf = false;
                                he = true;
                            }
                        }
                    }
                    else
                    {
                        ordl = ordl.Tail;
                    }
                }
            }

        }

        /// <summary>
        /// Same walk as SumBishopSquareValues, applied with the rook table. It needs the same -1
        /// end marker in sqrs.
        /// </summary>
        internal static int SumRookSquareValues(int[] rookAintSquareValues, int[] sqrs, int vl, int i)
        {
            while (true)
            {
                int num = sqrs[i];
                if (num == -1)
                {
                    return vl;
                }
                else
                {
                    vl = vl + rookAintSquareValues[num];
                    i++;
                }
            }

        }

        /// <summary>
        /// Adds 7 to ip for each square that is empty or does not hold pccol's own pawn or rook.
        /// Enemy pieces of any kind count and do not stop the ray. An own pawn or rook ends the
        /// current ray. Example: three open squares and then an own pawn give 21, and the scan
        /// moves to the next ray.
        /// </summary>
        internal static int CountRookFileSquares(Posn psn, bool pccol, FSharpList<int> r, FSharpList<FSharpList<int>> rl, int ip)
        {
            while (true)
            {
                if (r.TailOrNull == null)
                {
                    // Once ip passes 90, no further ray is started. The current ray still runs to
                    // its end, so the result can exceed 90: ip 84 followed by two more open
                    // squares on the same ray gives 98.
                    if ((!rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer) && (ip <= 90)))
                    {
                        r = rl.Head;
                        rl = rl.Tail;

                        continue;
                    }
                    else
                    {
                        return ip;
                    }
                }
                int head = r.Head;
                int index = psn.Sqs[head];
                if (((index == -1) || ((psn.Pcs[index].Name != enmName.Pawn) && (psn.Pcs[index].Name != enmName.Rook))) || (psn.Pcs[index].pcIsWhite != pccol))
                {
                    r = r.Tail;
                    ip = ip + 7;
                }
                else
                {
                    if (!rl.Equals(ListModule.Empty<FSharpList<int>>(), LanguagePrimitives.GenericEqualityComparer) && (ip <= 90))
                    {
                        r = rl.Head;
                        rl = rl.Tail;
                    }
                    else
                    {
                        // break leaves the loop, and ip is returned below exactly as on the other
                        // exit.
                        break;
                    }
                }
            }

            return ip;

        }

        /// <summary>
        /// Uses Ref.OpenWK when pccol is true and Ref.OpenBK otherwise, with the count starting at
        /// 0. PositionalPoints subtracts the result from the king's score, so each open square
        /// costs 7.
        /// </summary>
        internal static int KingOpenFileValue(Posn psn, bool pccol, int pcord, Unit unitVar0)
        {
            if (pccol)
            {
                return Eval.CountRookFileSquares(psn, pccol, Ref.OpenWK[pcord].Head, Ref.OpenWK[pcord].Tail, 0);
            }
            return Eval.CountRookFileSquares(psn, pccol, Ref.OpenBK[pcord].Head, Ref.OpenBK[pcord].Tail, 0);
        }

        /// <summary>
        /// Returns true at the first pawn of pccol's colour on any square in ordl. Enemy pawns and
        /// other pieces do not stop the walk, so the whole list is searched before it returns
        /// false.
        /// </summary>
        internal static bool HasOwnPawnOnRay(Posn psn, bool pccol, FSharpList<int> ordl)
        {
            while (true)
            {
                if (ordl.Equals(ListModule.Empty<int>(), LanguagePrimitives.GenericEqualityComparer))
                {
                    return false;
                }
                else
                {
                    int index = psn.Sqs[ordl.Head];
                    if ((index != -1) && (psn.Pcs[index].Name == enmName.Pawn))
                    {
                        if (psn.Pcs[index].pcIsWhite == pccol)
                        {
                            return true;
                        }
                        else
                        {
                            ordl = ordl.Tail;
                        }
                    }
                    else
                    {
                        ordl = ordl.Tail;
                    }
                }
            }

        }

        /// <summary>
        /// Positional bonus for one piece, on top of its material value. The caller must make sure
        /// the piece is on the board (Sq not -1), since num indexes the square tables directly.
        /// </summary>
        public static int PositionalPoints(int pcid, Posn psn)
        {
            Piece piece = psn.Pcs[pcid];
            bool pccol = piece.pcIsWhite;
            int num = piece.Sq;
            int points = 0;
            switch (piece.Name)
            {
                case enmName.Pawn:
                    {
                        // caps is the square list from Ref.attsPW or Ref.attsPB for num, chosen by
                        // colour. CaptureValue reads two entries, so it is skipped when the list
                        // is shorter.
                        FSharpList<int> caps;
                        if (pccol)
                        {
                            caps = Ref.attsPW[num];
                        }
                        else
                        {
                            caps = Ref.attsPB[num];
                        }
                        int pieceAttckedByValue;
                        if (caps.Length < 2)
                        {
                            pieceAttckedByValue = 0;
                        }
                        else
                        {
                            pieceAttckedByValue = Eval.CaptureValue(psn, pccol, caps, null);
                        }
                        int fi = Ref.fi[num];
                        int ri = Ref.ri[num];
                        // stFile and enFile bound piece ids here, not files. They cover ids 8 to
                        // 15 when pccol is true and 24 to 31 otherwise. The loop then compares
                        // this pawn with every other piece in that range whose Name is Pawn and
                        // whose Sq is not -1.
                        int stFile;
                        if (pccol)
                        {
                            stFile = 8;
                        }
                        else
                        {
                            stFile = 0x18;
                        }
                        int enFile;
                        if (pccol)
                        {
                            enFile = 15;
                        }
                        else
                        {
                            enFile = 0x1f;
                        }
                        // pcl and pcr stay true while no such pawn is found on the file to the
                        // left or right. pdp becomes true when one shares the file. pq becomes
                        // false when one is on num plus or minus 1, or on a neighbouring file at a
                        // lower square number (pccol true) or a higher one (pccol false).
                        bool pcl = true;
                        bool pcr = true;
                        bool pdp = false;
                        bool pq = true;
                        for (int i = stFile; i <= enFile; i++)
                        {
                            Piece pc = psn.Pcs[i];
                            int pcf = pc.Sq;
                            if (pcf != -1)
                            {
                                int f = Ref.fi[pcf];
                                // The second test leaves out the pawn being scored, so it never
                                // counts as its own neighbour or as a doubled pawn.
                                if (((pc.Name == enmName.Pawn) && !pc.Equals(piece, LanguagePrimitives.GenericEqualityComparer)))
                                {
                                    if (f == fi)
                                    {
                                        pdp = true;
                                    }
                                    if (f == (fi - 1))
                                    {
                                        pcl = false;
                                    }
                                    if (f == (fi + 1))
                                    {
                                        pcr = false;
                                    }

                                    if (((pcf == (num + 1)) || (pcf == (num - 1))) || (((f == (fi - 1)) || (f == (fi + 1))) && ((pccol && (pcf < num)) || (!pccol && (pcf > num)))))
                                    {
                                        pq = false;
                                    }
                                }
                            }
                        }

                        // The bounds now flip to the other side's id range. passed is cleared if
                        // any pawn there stands ahead of this one, as judged by IsAheadOfRank, on
                        // the same file or a neighbouring one.
                        if (!pccol)
                        {
                            stFile = 8;
                        }
                        else
                        {
                            stFile = 0x18;
                        }
                        if (!pccol)
                        {
                            enFile = 15;
                        }
                        else
                        {
                            enFile = 0x1f;
                        }
                        bool passed = true;
                        for (int i = stFile; i <= enFile; i++)
                        {
                            Piece pc = psn.Pcs[i];
                            int pcf = pc.Sq;
                            if (pcf != -1)
                            {
                                int f = Ref.fi[pcf];
                                if (((pc.Name == enmName.Pawn) && Eval.IsAheadOfRank(pccol, ri, Ref.ri[pcf])) && ((f == fi) || (f == (fi + 1)) || (f == (fi - 1))))
                                {
                                    passed = false;
                                }
                            }
                        }

                        // Each empty neighbouring file costs pfv[fi], and having both empty costs
                        // 10 more. Example: a pawn on file index 3 with no pawns beside it loses 5
                        // + 5 + 10 = 20, and another 7 if it is doubled.
                        int[] pfv = new int[] { 1, 3, 4, 5, 5, 4, 3, 1 };
                        if (pcl)
                        {
                            points = points - pfv[fi];
                        }
                        if (pcr)
                        {
                            points = points - pfv[fi];
                        }
                        if (pdp)
                        {
                            points = points - 7;
                        }
                        if (pcl && pcr)
                        {
                            points = points - 10;
                        }
                        if (pq)
                        {
                            points = points - 3;
                        }
                        // Outside the End stage, a pawn on file index 3 or 4 that still stands on
                        // rank index 1 (pccol true) or 6 (otherwise) loses 2. In the Opening, such
                        // a pawn on rank index 4 or 3 instead gains 3.
                        if (!Funcs2.Stage(psn).Equals(oStage.End, LanguagePrimitives.GenericEqualityComparer) && ((fi == 3) || (fi == 4)) && ((pccol && (ri == 1)) || (!pccol && (ri == 6))))
                        {
                            points = points - 2;
                        }
                        if (Funcs2.Stage(psn).Equals(oStage.Opening, LanguagePrimitives.GenericEqualityComparer) && ((fi == 3) || (fi == 4)) && ((pccol && (ri == 4)) || (!pccol && (ri == 3))))
                        {
                            points = points + 3;
                        }

                        // pvs adds a bonus by file, highest in the centre. pmvr is indexed by rank
                        // as counted from pccol's own side: pccol uses ri and the other colour
                        // uses 7 - ri. Both colours therefore get 240 one rank short of the far
                        // edge.
                        int[] pvs = new int[] { 0, 6, 0x10, 0x20, 0x20, 0x10, 6, 0 };
                        int[] pmvr = new int[] { 0, 0, 0, 0x2d, 0x4b, 120, 240, 0x3e7 };
                        int pmv;
                        if (pccol)
                        {
                            pmv = pmvr[ri];
                        }
                        else
                        {
                            pmv = pmvr[7 - ri];
                        }
                        // A passed pawn gets a flat 80, and pmv is cut to a fifth: 240 becomes 480
                        // / 10 = 48.
                        if (passed)
                        {
                            points = points + 80;
                            pmv = (pmv << 1) / 10;
                        }
                        // The bonus is scaled by (32 - Wct - Bct) * 2 / 32. Example: with Wct + Bct =
                        // 16, 48 * 32 / 32 = 48. Multiplying before dividing keeps integer
                        // precision.
                        pmv = pmv * ((32 - psn.Wct - psn.Bct) * 2) / 32;
                        // Example: a passed pawn with pccol true on ri 6 and file index 3, Wct +
                        // Bct = 16 and no capture value. It returns points (80 plus the flag
                        // terms) + 48 + 0 + pvs[3] = 32.
                        return points + pmv + pieceAttckedByValue + pvs[fi];
                    }
                case enmName.Bishop:
                    {
                        int[] bishopAintSquareValues = new int[] {
                        10,   10,  10,  10,  10,  10,  10,  10,  10,  25,  20,  20,  20,  20,  25,  10, 
                        10,  49,  30,  30,  30,  30,  49,  10,  10,  20,  30,  40,  40,  30,  20,  10, 
                        10,  20,  30,  40,  40,  30,  20,  10,  10,  49,  30,  30,  30,  30,  49,  10, 
                        10,  25,  20,  20,  20,  20,  25,  10,  10,  10,  10,  10,  10,  10,  10,  10
                        };
                        // Each square value is doubled and divided by 10. Example: a table value
                        // of 49 gives 98 / 10 = 9, and 10 gives 2.
                        points = points + (bishopAintSquareValues[num] << 1) / 10;
                        // Loses 30 when an opposing pawn sits on a listed square for num. This
                        // penalty does not apply in the End stage.
                        if (!Funcs2.Stage(psn).Equals(oStage.End, LanguagePrimitives.GenericEqualityComparer) && Eval.IsSquareAttackedByPawn(psn, pccol, num))
                        {
                            points = points - 30;
                        }
                        // The 15 slots are preset to -1. FillRaySquares fills them from slot 0,
                        // and the first unfilled -1 ends the sum that follows.
                        int[] bsqrs = ArrayModule.Create<int>(15, -1);
                        Eval.FillRaySquares(psn, pccol, bsqrs, 0, Ref.raysB[num].Head, Ref.raysB[num].Tail);
                        int bsum = Eval.SumBishopSquareValues(bishopAintSquareValues, bsqrs, bishopAintSquareValues[num], 0);
                        // bsum includes the bishop's own square value. Shifting right by 2 and
                        // then dividing by 10 divides by 40 in total with integer truncation, so
                        // bsum 200 gives 5.
                        return points + Eval.DefenderBonus(psn, pcid, null) + (bsum >> 2) / 10;
                    }
                case enmName.Knight:
                    {
                        int[] pckam = new int[] {
                        1,  1,  1,  1,  1,  1,  1,  1,  1,  7,  7,  7,  7,  7,  7,  1,
                        1,  7, 18, 18, 18, 18,  7,  1,  1,  7, 18, 27, 27, 18,  7,  1,
                        1,  7, 18, 27, 27, 18,  7,  1,  1,  7, 18, 18, 18, 18,  7,  1,
                        1,  7,  7,  7,  7,  7,  7,  1,  1,  1,  1,  1,  1,  1,  1,  1
                        };
                        // In the End stage, KingDistance is multiplied by 16, so a distance of 5
                        // costs 80. Otherwise the table value is scaled by 8 / 10: 27 gives 21, 18
                        // gives 14, and 1 gives 0.
                        if (Funcs2.Stage(psn).Equals(oStage.End, LanguagePrimitives.GenericEqualityComparer))
                        {
                            points = points - (Eval.KingDistance(psn, pcid, null) << 4);
                        }
                        else
                        {
                            points = points + ((pckam[num] << 3) / 10);
                        }
                        // This -3 applies in every stage, unlike the bishop's -30.
                        if (Eval.IsSquareAttackedByPawn(psn, pccol, num))
                        {
                            points = points - 3;
                        }
                        return points + Eval.DefenderBonus(psn, pcid, null);
                    }
                case enmName.Rook:
                    {
                        if (!Funcs2.Stage(psn).Equals(oStage.Opening, LanguagePrimitives.GenericEqualityComparer))
                        {
                            // Outside the Opening, each rank or file of distance costs 1.
                            points = points - Eval.KingDistance(psn, pcid, null);
                        }
                        if (!Funcs2.Stage(psn).Equals(oStage.End, LanguagePrimitives.GenericEqualityComparer))
                        {
                            // Taken together, the two flags give +3 when the file ray has no
                            // pawns, +2 when only enemy pawns appear, +1 when only own pawns
                            // appear, and 0 when both appear.
                            Tuple<bool, bool> ptp = Eval.FilePawnFlags(psn, pccol, Ref.fileRaysR[num], false, false);
                            bool cosf = ptp.Item1;
                            bool fite = ptp.Item2;
                            if (!cosf)
                            {
                                points = points + 2;
                            }
                            if (!fite)
                            {
                                points = points + 1;
                            }
                            // +3 on rank index 6 for pccol true, or rank index 1 otherwise.
                            if ((pccol && (Ref.ri[num] == 6)) || (!pccol && (Ref.ri[num] == 1)))
                            {
                                points = points + 3;
                            }
                        }

                        int[] pfl = new int[] { 
                        10,  10,  10,  10,  10,  10,  10,  10,  10,  20,  20,  20,  20,  20,  20,  10,
                         10,  20,  30,  30,  30,  30,  20,  10,  10,  20,  30,  40,  40,  30,  20,  10, 
                         10,  20,  30,  40,  40,  30,  20,  10,  10,  20,  30,  30,  30,  30,  20,  10, 
                         10,  20,  20,  20,  20,  20,  20,  10,  10,  10,  10,  10,  10,  10,  10,  10};
                        // Same mobility count as the bishop: squares reached along rook rays are
                        // summed from the table, starting with the rook's own square value, then
                        // divided by 40.
                        int[] rsqrs = ArrayModule.Create<int>(15, -1);
                        Eval.FillRaySquares(psn, pccol, rsqrs, 0, Ref.raysR[num].Head, Ref.raysR[num].Tail);
                        int rsum = Eval.SumRookSquareValues(pfl, rsqrs, pfl[num], 0);
                        return points + Eval.DefenderBonus(psn, pcid, null) + (rsum >> 2) / 10;
                    }
                case enmName.Queen:
                    {
                        // In the Opening, a queen loses 7 for each rank it has moved from its own
                        // edge. Example: pccol true on ri 3 loses 21, and the other colour on ri 3
                        // loses 28. In other stages it loses its KingDistance instead.
                        if (Funcs2.Stage(psn).Equals(oStage.Opening, LanguagePrimitives.GenericEqualityComparer))
                        {
                            int y;
                            if (!pccol)
                            {
                                y = 7 - Ref.ri[num];
                            }
                            else
                            {
                                y = Ref.ri[num];
                            }
                            points = points - (y * 7);
                        }
                        else
                        {
                            points = points - Eval.KingDistance(psn, pcid, null);
                        }
                        return points + Eval.DefenderBonus(psn, pcid, null);
                    }
                case enmName.King:
                    {
                        // aeat is true while piece id 3 (pccol false) or id 0x13 (pccol true) is
                        // on the board. The shelter, move and open-file penalties below run only
                        // then, and only outside the Opening.
                        bool aeat;
                        int stw;
                        if (!pccol)
                        {
                            stw = psn.Pcs[3].Sq;
                        }
                        else
                        {
                            stw = psn.Pcs[0x13].Sq;
                        }
                        if (stw != -1)
                        {
                            aeat = true;
                        }
                        else
                        {
                            aeat = false;
                        }
                        if (!Funcs2.Stage(psn).Equals(oStage.Opening, LanguagePrimitives.GenericEqualityComparer) && aeat)
                        {
                            // fcid is the square that Ref.pawnOneWK or Ref.pawnOneBK gives for
                            // num, or -1 when there is none. Applying the same table to fcid gives
                            // the square beyond it. Each lookup checks for -1 before indexing Sqs.
                            int fcid;
                            if (pccol)
                            {
                                fcid = Ref.pawnOneWK[num];
                            }
                            else
                            {
                                fcid = Ref.pawnOneBK[num];
                            }
                            int fpo;
                            if (fcid == -1)
                            {
                                fpo = -1;
                            }
                            else
                            {
                                fpo = psn.Sqs[fcid];
                            }
                            // Having no own pawn on the first square costs 7. If the second square
                            // also lacks one, it costs 15 more, for 22 in all. An own pawn on the
                            // first square skips the second check entirely.
                            if ((fpo == -1) || (psn.Pcs[fpo].Name != enmName.Pawn) || (psn.Pcs[fpo].pcIsWhite != pccol))
                            {
                                points = points - 7;
                                int fcid2;
                                if (fcid == -1)
                                {
                                    fcid2 = -1;
                                }
                                else if (pccol)
                                {
                                    fcid2 = Ref.pawnOneWK[fcid];
                                }
                                else
                                {
                                    fcid2 = Ref.pawnOneBK[fcid];
                                }
                                int foo;
                                if (fcid2 == -1)
                                {
                                    foo = -1;
                                }
                                else
                                {
                                    foo = psn.Sqs[fcid2];
                                }
                                if ((foo == -1) || (psn.Pcs[foo].Name != enmName.Pawn) || (psn.Pcs[foo].pcIsWhite != pccol))
                                {
                                    points = points - 15;
                                }
                            }
                            // A side with Bcas or Wcas set tolerates one more count in NoOfMoves before
                            // losing 20.
                            if ((!pccol && psn.Bcas) || (pccol && psn.Wcas))
                            {
                                if (piece.NoOfMoves >= 2)
                                {
                                    points = points - 20;
                                }
                            }
                            else
                            {
                                if (piece.NoOfMoves >= 1)
                                {
                                    points = points - 20;
                                }
                            }
                            // Subtracts 7 for each open square that KingOpenFileValue counts, as
                            // traced in CountRookFileSquares.
                            points = points - Eval.KingOpenFileValue(psn, pccol, num, null);
                            FSharpList<int> frontRay;
                            if (pccol)
                            {
                                frontRay = Ref.frRaysWP[num];
                            }
                            else
                            {
                                frontRay = Ref.frRaysBP[num];
                            }
                            // Each of the three rays without an own pawn costs 20, so at most 60
                            // is lost here.
                            if (!Eval.HasOwnPawnOnRay(psn, pccol, frontRay))
                            {
                                points = points - 20;
                            }
                            FSharpList<int> leftRay;
                            if (pccol)
                            {
                                leftRay = Ref.frRaysWPl[num];
                            }
                            else
                            {
                                leftRay = Ref.frRaysBPl[num];
                            }
                            if (!Eval.HasOwnPawnOnRay(psn, pccol, leftRay))
                            {
                                points = points - 20;
                            }
                            FSharpList<int> rightRay;
                            if (pccol)
                            {
                                rightRay = Ref.frRaysWPr[num];
                            }
                            else
                            {
                                rightRay = Ref.frRaysBPr[num];
                            }
                            if (!Eval.HasOwnPawnOnRay(psn, pccol, rightRay))
                            {
                                points = points - 20;
                            }
                        }
                        int[] pkam = new int[] {
                        1,  1,  1,  1,  1,  1,  1,  1,  1,  7,  7,  7,  7,  7,  7,  1,
                        1,  7, 18, 18, 18, 18,  7,  1,  1,  7, 18, 27, 27, 18,  7,  1,
                        1,  7, 18, 27, 27, 18,  7,  1,  1,  7, 18, 18, 18, 18,  7,  1,
                        1,  7,  7,  7,  7,  7,  7,  1,  1,  1,  1,  1,  1,  1,  1,  1
                        };
                        // pkam / 10 is 2 for 27, 1 for 18 and 0 for 7 or 1. It is added in the End
                        // stage and subtracted in other stages, so a central king is favoured only
                        // late in the game.
                        if (Funcs2.Stage(psn).Equals(oStage.End, LanguagePrimitives.GenericEqualityComparer))
                        {
                            FSharpRef<int> targets = new FSharpRef<int>(0);
                            // The counter shares targets with this method. Each square in
                            // Ref.movsK[num] that is empty or holds an enemy non-king adds 1, and
                            // the total is read after Iterate returns.
                            FSharpFunc<int, Unit> counter = new Eval.EnemyTargetCounter(psn, pccol, targets);
                            ListModule.Iterate<int>(counter, Ref.movsK[num]);
                            points = points + targets.contents;
                            points = points + pkam[num] / 10;
                        }
                        else
                        {
                            points = points - pkam[num] / 10;
                        }
                        return points;
                    }
                default:
                    // Reached only for a Name outside the six piece kinds.
                    throw new InvalidName();
            }
        }

        /// <summary>
        /// Sums only the positional part for one side, with no material. Ids 0 to 15 belong to the
        /// side where prIsWhite is true and 16 to 31 to the other. Captured pieces contribute 0 through
        /// the mapper.
        /// </summary>
        public static int PositionPoints(Player pr, Posn psn)
        {
            FSharpFunc<int, int> mapper = new Eval.PositionalPointsMapper(psn);
            Eval.IntSumFunction sum = new Eval.IntSumFunction();
            FSharpList<int> pts;
            if (pr.prIsWhite)
            {
                pts = ListModule.Map<int, int>(mapper, SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(0, 1, 15))));
            }
            else
            {
                pts = ListModule.Map<int, int>(mapper, SeqModule.ToList<int>(Operators.CreateSequence<int>(Operators.OperatorIntrinsics.RangeInt32(16, 1, 31))));
            }
            // The fold with IntSumFunction adds the 16 mapped values, starting from 0.
            return ListModule.Fold<int, int>(sum, 0, pts);
        }

        public static int PointsTotal(int pcid, Posn psn)
        {
            // PositionalPoints indexes tables with Sq, so callers must pass an on-board piece, as
            // Points does before calling this.
            return Eval.Value(pcid, psn) + Eval.PositionalPoints(pcid, psn);
        }

        public static int Points(Player pr, Posn psn)
        {
            bool pccol = pr.prIsWhite;
            int points = 0;
            int bishops = 0;
            int rooks = 0;
            int first;
            int last;
            if (pccol)
            {
                first = 0;
                last = 15;
            }
            else
            {
                first = 16;
                last = 31;
            }
            for (int i = first; i <= last; i++)
            {
                Piece pc = psn.Pcs[i];
                // Only on-board pieces are scored and counted. This keeps PositionalPoints from
                // indexing tables with -1.
                if (pc.Sq != -1)
                {
                    points = points + Eval.PointsTotal(i, psn);
                    if (pc.Name == enmName.Bishop)
                    {
                        bishops = bishops + 1;
                    }
                    if (pc.Name == enmName.Rook)
                    {
                        rooks = rooks + 1;
                    }
                }
            }
            // Both counts are by Name, so any two or more pieces named Bishop give +50, and two or
            // more named Rook give +10.
            if (bishops >= 2)
            {
                points = points + 50;
            }
            if (rooks >= 2)
            {
                points = points + 10;
            }
            bool lastMoveFlag;
            // Mhst is read only when it has at least one entry. An empty history leaves the flag
            // false.
            if (psn.Mhst.Count > 0)
            {
                lastMoveFlag = psn.Mhst[psn.Mhst.Count - 1].IsThreeMoveRepetition;
            }
            else
            {
                lastMoveFlag = false;
            }
            // When the last move's IsThreeMoveRepetition flag is set, a Human player gets +1000000000.
            // Combined with the checkmate scores near 999999999, a difference of scores could exceed
            // int range.
            if (lastMoveFlag)
            {
                int bonus;
                if (pr.Intellegence.Equals(oIntellegence.Human, LanguagePrimitives.GenericEqualityComparer))
                {
                    bonus = 1000000000;
                }
                else
                {
                    bonus = 0;
                }
                points = points + bonus;
            }
            // A side with Bcas or Wcas set gets +12. Otherwise, a moved king costs 25. With an unmoved
            // king, each corner rook that is missing, not an own rook, or already moved costs 11.
            // So an unmoved king with both rooks gone scores -22.
            if ((!pccol && psn.Bcas) || (pccol && psn.Wcas))
            {
                points = points + 12;
            }
            else
            {
                if ((pccol && Funcs2.HasMoved(4, psn)) || (!pccol && Funcs2.HasMoved(20, psn)))
                {
                    points = points - 25;
                }
                else
                {
                    int rookId;
                    if (pccol)
                    {
                        // Squares 7 and 0 are the corner squares checked for the side where prIsWhite is
                        // true, and 63 and 56 for the other side. The occupant is looked up
                        // through Sqs.
                        rookId = psn.Sqs[7];
                    }
                    else
                    {
                        rookId = psn.Sqs[63];
                    }
                    // The -1 check comes first, so an empty corner never indexes Pcs. The
                    // occupant's piece id, not the square, is what is passed to HasMoved.
                    if ((rookId == -1) || (psn.Pcs[rookId].Name != enmName.Rook) || (psn.Pcs[rookId].pcIsWhite != pccol) || Funcs2.HasMoved(rookId, psn))
                    {
                        points = points - 11;
                    }
                    if (pccol)
                    {
                        rookId = psn.Sqs[0];
                    }
                    else
                    {
                        rookId = psn.Sqs[56];
                    }
                    if ((rookId == -1) || (psn.Pcs[rookId].Name != enmName.Rook) || (psn.Pcs[rookId].pcIsWhite != pccol) || Funcs2.HasMoved(rookId, psn))
                    {
                        points = points - 11;
                    }
                }
            }
            return points;
        }

        /// <summary>
        /// Scores the position for pr as own points minus the opponent's points. A cached score (Scr
        /// not -1) is returned at once, so nothing is recomputed; it is stored relative to the side
        /// PlayerToPlay, which is why it is negated when pr is not that side.
        /// </summary>
        public static int Score(Player pr, Posn psn, bool testCM, FSharpList<FSharpList<int>> checks)
        {
            // -1 is the marker for no cached score. A computed score of exactly -1 is stored but
            // still reads as uncached, so it is recomputed on the next call.
            if (psn.Scr != -1)
            {
                if (pr.prIsWhite == psn.PlayerToPlay.prIsWhite)
                {
                    return psn.Scr;
                }
                return -psn.Scr;
            }
            bool mate;
            // With testCM false, mate is never tested and checks is not used. The score then comes
            // only from Points.
            if (testCM)
            {
                mate = Move_gen.in_mate_quick(pr, psn, checks);
            }
            else
            {
                mate = false;
            }
            int score;
            if (mate)
            {
                // Being mated while pr is the side PlayerToPlay scores -999999999 for pr; the opposite case
                // scores +999999999. Both sit just inside the int range, so negating them cannot
                // overflow.
                if (pr.prIsWhite == psn.PlayerToPlay.prIsWhite)
                {
                    score = -999999999;
                }
                else
                {
                    score = 999999999;
                }
            }
            else
            {
                // Both sides are scored by the same Points method, once for pr and once for the
                // player that Attack.OtherPlayer returns.
                score = Eval.Points(pr, psn) - Eval.Points(Attack.OtherPlayer(pr), psn);
            }
            // The cache is written relative to PlayerToPlay, matching the read at the top. Swapping the sign
            // here would make later cached reads return the wrong sign.
            if (pr.prIsWhite == psn.PlayerToPlay.prIsWhite)
            {
                psn.Scr = score;
            }
            else
            {
                psn.Scr = -score;
            }
            return score;
        }

        /// <summary>
        /// Closure that ListModule.Iterate calls once per king-move square in the End-stage king
        /// term. Each Invoke adds 1 to the shared TargetCount when the square is empty or holds a
        /// non-king piece of the other colour. Invoke returns null, which is the Unit value.
        /// </summary>
        [Serializable]
        internal class EnemyTargetCounter : FSharpFunc<int, Unit>
        {
            public Posn Position;
            public bool pccol;
            public FSharpRef<int> TargetCount;

            internal EnemyTargetCounter(Posn psn, bool pccol, FSharpRef<int> ct)
            {
                this.Position = psn;
                this.pccol = pccol;
                this.TargetCount = ct;
            }

            public override Unit Invoke(int ord)
            {
                int pin = Position.Sqs[ord];
                if ((pin == -1) || ((Position.Pcs[pin].pcIsWhite != pccol) && (Position.Pcs[pin].Name != enmName.King)))
                {
                    TargetCount.contents = TargetCount.contents + 1;
                }
                return null;
            }
        }

        /// <summary>
        /// Maps a piece id to its positional points on the stored Position. It returns 0 for a
        /// captured piece, so PositionalPoints is only called with a real square.
        /// </summary>
        [Serializable]
        internal class PositionalPointsMapper : FSharpFunc<int, int>
        {
            public Posn Position;

            internal PositionalPointsMapper(Posn psn)
            {
                this.Position = psn;
            }

            public override int Invoke(int i)
            {
                if (Position.Pcs[i].Sq != -1)
                {
                    return Eval.PositionalPoints(i, Position);
                }
                return 0;
            }
        }

        /// <summary>
        /// Two-argument addition used as the folder in PositionPoints. Deriving from
        /// OptimizedClosures.FSharpFunc lets the fold call Invoke(x, y) with both arguments at
        /// once.
        /// </summary>
        [Serializable]
        internal class IntSumFunction : OptimizedClosures.FSharpFunc<int, int, int>
        {
            internal IntSumFunction()
            {
            }

            public override int Invoke(int x, int y)
            {
                return x + y;
            }
        }
    }
}
