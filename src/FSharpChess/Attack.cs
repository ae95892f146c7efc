/*
 * Decides whether one side attacks a square, using per-square tables from Ref. For pawns, knights
 * and kings these tables are lists of squares; for bishops and rooks they are lists of rays.
 * Squares 0 to 63 index psn.Sqs, which holds a piece id or -1 for empty, and piece ids index
 * psn.Pcs. CanBeMovedToBy tries each piece kind in turn and stops at the first hit. is_in_check
 * runs it on a king's square with the opponent as attacker, and line_is_empty separately tests the
 * squares between two squares.
 */
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using App.Support;

namespace FSharpChess
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Attack
    {
        [CompilationMapping(SourceConstructFlags.Value)]
        public static Player PlayerBlack
        {
            get
            {
                return PlayerRegistry.BlackPlayer;
            }
        }
        
        [CompilationMapping(SourceConstructFlags.Value)]
        public static Player PlayerWhite
        {
            get
            {
                return PlayerRegistry.WhitePlayer;
            }
        }

        /// <summary>
        /// The opponent of pr: one of the two shared players.
        /// </summary>
        public static Player OtherPlayer(Player pr)
        {
            return pr.prIsWhite ? PlayerBlack : PlayerWhite;
        }
        
        /// <summary>
        /// Returns true at the first occupied square in ml that holds a piece of pr's colour named
        /// nm. Empty squares are skipped, and an empty list or no match gives false.
        /// </summary>
        internal static bool IsAttackedFromSquares(Posn psn, Player pr, enmName nm, FSharpList<int> ml)
        {
            while (ml.TailOrNull != null)
            {
                int num = ml.Head;
                if (psn.Sqs[num] != -1)
                {
                    if ((psn.Pcs[psn.Sqs[num]].pcIsWhite == pr.prIsWhite) && (psn.Pcs[psn.Sqs[num]].Name == nm))
                    {
                        return true;
                    }
                }
                ml = ml.Tail;
            }
            return false;
        }
        
        internal static bool IsAttackedByPawn(Posn psn, Player pr, int ord, Unit unitVar0)
        {
            // The table is chosen by pr's colour because pawn attacks differ between the two
            // sides.
            return IsAttackedFromSquares(psn, pr, enmName.Pawn, pr.prIsWhite ? Ref.attsPWto[ord] : Ref.attsPBto[ord]);
        }
        
        /// <summary>
        /// r is the ray being walked and rl holds the rays still to walk. The first occupied square
        /// ends a ray: it gives true if it holds pr's nm or a queen, and otherwise the walk moves
        /// to the next ray, so a piece behind a blocker is never seen. When rl runs out, the result
        /// is false.
        /// </summary>
        internal static bool IsAttackedAlongRays(Posn psn, Player pr, enmName nm, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
        {
            while (true)
            {
                if (r.TailOrNull != null)
                {
                    int num = r.Head;
                    if (psn.Sqs[num] == -1)
                    {
                        r = r.Tail;
                    }
                    else
                    {
                        Piece piece = psn.Pcs[psn.Sqs[num]];
                        if ((piece.pcIsWhite == pr.prIsWhite) && ((piece.Name == nm) || (piece.Name == enmName.Queen)))
                        {
                            return true;
                        }
                        if (rl.IsEmpty)
                        {
                            return false;
                        }
                        r = rl.Head;
                        rl = rl.Tail;
                    }
                }
                else
                {
                    if (rl.IsEmpty)
                    {
                        return false;
                    }
                    r = rl.Head;
                    rl = rl.Tail;
                }
            }
        }
        
        internal static bool IsAttackedByBishop(Posn psn, Player pr, int ord, Unit unitVar0)
        {
            return IsAttackedAlongRays(psn, pr, enmName.Bishop, Ref.raysB[ord].Head, Ref.raysB[ord].Tail);
        }
        
        internal static bool IsAttackedByRook(Posn psn, Player pr, int ord, Unit unitVar0)
        {
            return IsAttackedAlongRays(psn, pr, enmName.Rook, Ref.raysR[ord].Head, Ref.raysR[ord].Tail);
        }
        
        public static bool CanBeMovedToBy(int ord, Player pr, Posn psn, bool testK)
        {
            // The tests short-circuit, so the first attacking kind found ends the search; the
            // bishop and rook tests also catch queens.
            if (((IsAttackedByPawn(psn, pr, ord, null) || IsAttackedFromSquares(psn, pr, enmName.Knight, Ref.movsN[ord])) || IsAttackedByBishop(psn, pr, ord, null)) || IsAttackedByRook(psn, pr, ord, null))
            {
                return true;
            }
            // pr's king counts as an attacker only when testK is set.
            return testK ? IsAttackedFromSquares(psn, pr, enmName.King, Ref.movsK[ord]) : false;
        }
        
        public static bool is_in_check(Player pr, Posn psn, bool testK)
        {
            // Pcs entries 4 and 20 are taken as the white and black kings, and the current square
            // of the chosen king is tested against the opponent.
            int ordK;
            if (pr.prIsWhite)
            {
                ordK = 4;
            }
            else
            {
                ordK = 20;
            }
            return CanBeMovedToBy(psn.Pcs[ordK].Sq, OtherPlayer(pr), psn, testK);
        }
        
        [CompilationArgumentCounts(new int[] { 1, 1, 1, 1 })]
        public static bool line_is_empty(Posn psn, int sqfrom, int sqto, int inc)
        {
            while (sqfrom + inc != sqto)
            {
                if (psn.Sqs[sqfrom + inc] != -1)
                {
                    return false;
                }
                sqfrom += inc;
            }
            return true;
        }
    }
}
