/*
 * Makes and takes back moves on a Posn, keeping the square array Sqs and the piece array Pcs in
 * step and updating a pair of 64-bit hashes, Hca and Hcb, by XOR. DoMoveOK changes the board and
 * rolls it back with false if the mover's own king is left attacked; otherwise it passes to
 * RecordMove. RecordMove updates the hashes, turn and side to move, marks threefold repetition and
 * appends the move to Mhst. Undo puts these back and removes the last Mhst entry, so moves must be
 * undone in reverse order. CheckCon cross-checks Sqs against Pcs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Move_do
    {
        /// <summary>
        /// Thrown by CheckCon. Equality and hashing depend only on the Data0 text, so two instances
        /// with the same detail compare equal.
        /// </summary>
        [Serializable, CompilationMapping(SourceConstructFlags.Exception)]
        public class InconException : Exception, IStructuralEquatable
        {
            internal readonly string detail;
            
            public InconException(string data0)
            {
                this.detail = data0;
            }
            
            public InconException()
            {
            }
            
            protected InconException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
            }
            
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Data0
            {
                get
                {
                    return this.detail;
                }
            }
            
            public int GetHashCode(IEqualityComparer comp)
            {
                if (this != null)
                {
                    int num = 0;
                    // With num fixed at 0 the shift terms vanish, so the hash is -1640531527 plus
                    // the hash of Data0, or exactly -1640531527 when Data0 is null.
                    return (-1640531527 + (((this.Data0 == null) ? 0 : this.Data0.GetHashCode()) + ((num << 6) + (num >> 2))));
                }
                return 0;
            }
            
            public override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if (this != null)
                {
                    Exception exception = obj as Exception;
                    // True only for another InconException whose Data0 is ordinally equal; any
                    // other exception type, or a non-exception object, gives false.
                    return ((exception == null) ? false : (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<InconException>(exception) && string.Equals(this.Data0, ((InconException) exception).Data0)));
                }
                return !(obj != null);
            }
            
            public bool Equals(Exception obj)
            {
                if (this != null)
                {
                    return ((obj != null) && (LanguagePrimitives.IntrinsicFunctions.TypeTestGeneric<InconException>(obj) && string.Equals(this.Data0, ((InconException) obj).Data0)));
                }
                return !(obj != null);
            }
            
            public override bool Equals(object obj)
            {
                Exception exception2 = obj as Exception;
                return ((exception2 != null) && this.Equals(exception2));
            }
        }
        
        /// <summary>
        /// Walks Mhst backwards from index i in steps of 2, so each entry visited has the same side
        /// to move as psn. A pawn move or a capture ends the search with false, because no earlier
        /// position can recur past it. A match needs both stored hashes to equal psn's pair. rc
        /// starts at 0, and the result is true on the match that finds rc already at nm, which is
        /// the (nm + 1)-th match.
        /// </summary>
        internal static bool ScanMoveChain(Posn psn, int nm, int i, int rc)
        {
            while (i >= 0)
            {
                Move move = psn.Mhst[i];
                if ((psn.Pcs[move.mvPiece].Name == enmName.Pawn) || (move.mvCapturedPiece != -1))
                {
                    return false;
                }
                if ((move.HashCodeA == psn.Hca) && (move.HashCodeB == psn.Hcb))
                {
                    if (rc >= nm)
                    {
                        return true;
                    }
                    rc++;
                }
                i -= 2;
            }
            return false;
        }
        
        /// <summary>
        /// True when the position just reached, hash pair already in psn and the move not yet in
        /// Mhst, stands for the n-th time: earlier positions with the same side to move are the
        /// hashes stored with every second move back from Mhst.Count - 2.
        /// </summary>
        public static bool CanClaimMoveRepetitionDraw(int n, Posn psn)
        {
            // Example: n = 3 gives nm = 1, so two earlier matches are needed, and with the current
            // position that makes three occurrences. With fewer than two moves recorded, the start
            // index is negative and the answer is false.
            return ScanMoveChain(psn, n - 2, psn.Mhst.Count - 2, 0);
        }

        public static ulong GetHashCodeA(int pieceid, int ordinal, Piece pc)
        {
            // Keys are laid out 64 per piece id, so piece 4 on square 6 uses index 4 * 64 + 6 =
            // 262.
            int num = (pieceid << 6) + ordinal;
            // A piece whose IsPromoted flag is set gets a fixed offset by its current kind, so a promoted
            // piece on a square hashes differently from the piece that started with that id.
            if (pc.IsPromoted)
            {
                enmName kind = pc.Name;
                return (Ref.HashCodesA[num] + ((kind == enmName.Queen) ? 830859827498573475UL : ((kind == enmName.Rook) ? 37500384876452947UL : ((kind == enmName.Bishop) ? 448573857309865743UL : ((kind == enmName.Knight) ? 294375032850265937UL : 0UL)))));
            }
            return Ref.HashCodesA[num];
        }
        
        public static ulong GetHashCodeB(int pieceid, int ordinal, Piece pc)
        {
            // Uses the same index layout over a second table with its own promotion offsets, and
            // ScanMoveChain compares the two values as a pair.
            int num = (pieceid << 6) + ordinal;
            if (pc.IsPromoted)
            {
                enmName kind = pc.Name;
                return (Ref.HashCodesB[num] + ((kind == enmName.Queen) ? 790423450762398573UL : ((kind == enmName.Rook) ? 394756026094872034UL : ((kind == enmName.Bishop) ? 629385632983478593UL : ((kind == enmName.Knight) ? 283469276067858673UL : 0UL)))));
            }
            return Ref.HashCodesB[num];
        }
        
        public static void Capture(int pcid, Posn psn)
        {
            // Keeps the piece record in Pcs with Sq set to -1 and all other fields unchanged, so
            // Uncapture can put it back. The side's count, Wct or Bct, drops by one, and the
            // square is cleared only if the piece was on the board.
            Piece piece = psn.Pcs[pcid];
            if (piece.pcIsWhite)
            {
                psn.Wct = psn.Wct - 1;
            }
            else
            {
                psn.Bct = psn.Bct - 1;
            }
            if (piece.Sq != -1)
            {
                psn.Sqs[piece.Sq] = -1;
            }
            psn.Pcs[pcid] = new Piece(piece.Name, -1, piece.pcIsWhite, piece.LastMoveTurnNo, piece.NoOfMoves, piece.IsPromoted, piece.Id);
        }
        
        public static void Uncapture(int pcid, int sqid, Posn psn)
        {
            // Reverses Capture: it raises the side's count and places the piece on sqid in both
            // Pcs and Sqs, overwriting whatever id Sqs held there.
            Piece piece = psn.Pcs[pcid];
            if (piece.pcIsWhite)
            {
                psn.Wct = psn.Wct + 1;
            }
            else
            {
                psn.Bct = psn.Bct + 1;
            }
            psn.Pcs[pcid] = new Piece(piece.Name, sqid, piece.pcIsWhite, piece.LastMoveTurnNo, piece.NoOfMoves, piece.IsPromoted, piece.Id);
            psn.Sqs[sqid] = pcid;
        }
        
        public static void CheckCon(Posn psn)
        {
            // Checks both directions: each on-board piece among the 32 Pcs entries must be listed
            // on its square, and each occupied square among the 64 must name a piece whose Sq
            // points back. The first mismatch throws with its index.
            for (int i = 0; i < 32; i++)
            {
                int num2 = psn.Pcs[i].Sq;
                if ((num2 != -1) && (psn.Sqs[num2] != i))
                {
                    throw new InconException("Piece not on square " + i.ToString());
                }
            }
            for (int j = 0; j < 64; j++)
            {
                int num4 = psn.Sqs[j];
                if ((num4 != -1) && (psn.Pcs[num4].Sq != j))
                {
                    throw new InconException("Square does not have right piece " + j.ToString());
                }
            }
        }
        
        internal static bool RecordMove(Posn psn, Move mv, Piece pc, Piece pccap, int pieceRookidOrd, int pieceRookid, int newpieceRookidOrd, Piece pieceRook, Piece newpieceRook, Piece newpc, Unit unitVar)
        {
            // XOR is its own inverse, so each key is added or removed the same way. The mover's
            // key for From goes out, and a captured piece's key goes out for its pre-capture
            // square pccap.Sq, which for en passant is not mv.To. Later the mover's key for mv.To,
            // taken from newpc so that promotion counts, goes in. The method returns true in every
            // case.
            psn.Hca = psn.Hca ^ GetHashCodeA(mv.mvPiece, mv.From, pc);
            psn.Hcb = psn.Hcb ^ GetHashCodeB(mv.mvPiece, mv.From, pc);
            if (mv.mvCapturedPiece != -1)
            {
                psn.Hca = psn.Hca ^ GetHashCodeA(mv.mvCapturedPiece, pccap.Sq, pccap);
                psn.Hcb = psn.Hcb ^ GetHashCodeB(mv.mvCapturedPiece, pccap.Sq, pccap);
            }
            psn.Trn = psn.Trn + 1;
            psn.PlayerToPlay = Attack.OtherPlayer(psn.PlayerToPlay);
            psn.Scr = -1;
            // For castling, the rook's key is moved from its start square to its new square and
            // the side's castled flag is set.
            if (mv.mvName.Equals(oMoveName.CastleKingSide) || mv.mvName.Equals(oMoveName.CastleQueenSide))
            {
                psn.Hca = psn.Hca ^ GetHashCodeA(pieceRookid, pieceRookidOrd, pieceRook);
                psn.Hcb = psn.Hcb ^ GetHashCodeB(pieceRookid, pieceRookidOrd, pieceRook);
                psn.Hca = psn.Hca ^ GetHashCodeA(pieceRookid, newpieceRookidOrd, newpieceRook);
                psn.Hcb = psn.Hcb ^ GetHashCodeB(pieceRookid, newpieceRookidOrd, newpieceRook);
                if (pc.pcIsWhite)
                {
                    psn.Wcas = true;
                }
                else
                {
                    psn.Bcas = true;
                }
            }
            psn.Hca = psn.Hca ^ GetHashCodeA(mv.mvPiece, mv.To, newpc);
            psn.Hcb = psn.Hcb ^ GetHashCodeB(mv.mvPiece, mv.To, newpc);
            // Saved here so that Undo can restore the piece's previous last-move turn.
            mv.pcLastMoveTurnNo = pc.LastMoveTurnNo;
            // The check runs before mv is added to Mhst, as CanClaimMoveRepetitionDraw expects. On
            // a third occurrence the pair is XORed with fixed masks and the move is flagged; psn
            // keeps the altered pair, so later incremental hashes build on it.
            if (CanClaimMoveRepetitionDraw(3, psn))
            {
                psn.Hca = psn.Hca ^ 31UL;
                psn.Hcb = psn.Hcb ^ 29UL;
                mv.IsThreeMoveRepetition = true;
            }
            mv.HashCodeA = psn.Hca;
            mv.HashCodeB = psn.Hcb;
            psn.Mhst.Add(mv);
            return true;
        }
        
        public static bool DoMoveOK(Move mv, Posn psn)
        {
            // Every new record is built from the current state before the board is touched, so the
            // old records stay available for rollback. piece2 is either the captured piece or a
            // Null placeholder off the board.
            Piece piece = psn.Pcs[mv.mvPiece];
            int rookFrom;
            Piece piece2 = (mv.mvCapturedPiece == -1) ? Piece.create(enmName.Null, -1, false, -1, -1, false, enmID.Null) : psn.Pcs[mv.mvCapturedPiece];
            // Castling picks the rook's start square: 7 or 0 for white king side or queen side, 63
            // or 56 for black. Any other move gives -1, which skips all rook handling.
            if (mv.mvName.Equals(oMoveName.CastleKingSide) && piece.pcIsWhite)
            {
                rookFrom = 7;
            }
            else if (mv.mvName.Equals(oMoveName.CastleKingSide))
            {
                rookFrom = 63;
            }
            else if (mv.mvName.Equals(oMoveName.CastleQueenSide) && piece.pcIsWhite)
            {
                rookFrom = 0;
            }
            else if (mv.mvName.Equals(oMoveName.CastleQueenSide))
            {
                rookFrom = 56;
            }
            else
            {
                rookFrom = -1;
            }
            int rph = (rookFrom != -1) ? psn.Sqs[rookFrom] : -1;
            int rphnew;
            // The rook's target is Ref.ri[mv.To] shifted left by 3, with 5 or 3 in the low bits.
            // With Ref.ri[mv.To] equal to 7, the king-side rook lands on 61, the square where Undo
            // looks for the black rook.
            if (mv.mvName.Equals(oMoveName.CastleKingSide))
            {
                rphnew = (Ref.ri[mv.To] << 3) | 5;
            }
            else if (mv.mvName.Equals(oMoveName.CastleQueenSide))
            {
                rphnew = (Ref.ri[mv.To] << 3) | 3;
            }
            else
            {
                rphnew = -1;
            }
            Piece piece3 = (rph != -1) ? psn.Pcs[rph] : Piece.create(enmName.Null, -1, false, -1, -1, false, enmID.Null);
            Piece newrphc = (rph != -1) ? new Piece(piece3.Name, rphnew, piece3.pcIsWhite, piece3.LastMoveTurnNo, piece3.NoOfMoves, piece3.IsPromoted, piece3.Id) : Piece.create(enmName.Null, -1, false, -1, -1, false, enmID.Null);
            // The moved piece gets one more move count and the current turn as its last-move turn.
            // Promotion swaps in the chosen kind and sets IsPromoted, so the hash functions give it the
            // promoted offset.
            Piece newpc = (mv.mvName.Equals(oMoveName.PawnPromotionQueen) ? new Piece(enmName.Queen, mv.To, piece.pcIsWhite, psn.Trn, piece.NoOfMoves + 1, true, piece.Id) : (mv.mvName.Equals(oMoveName.PawnPromotionRook) ? new Piece(enmName.Rook, mv.To, piece.pcIsWhite, psn.Trn, piece.NoOfMoves + 1, true, piece.Id) : (mv.mvName.Equals(oMoveName.PawnPromotionKnight) ? new Piece(enmName.Knight, mv.To, piece.pcIsWhite, psn.Trn, piece.NoOfMoves + 1, true, piece.Id) : (mv.mvName.Equals(oMoveName.PawnPromotionBishop) ? new Piece(enmName.Bishop, mv.To, piece.pcIsWhite, psn.Trn, piece.NoOfMoves + 1, true, piece.Id) : new Piece(piece.Name, mv.To, piece.pcIsWhite, psn.Trn, piece.NoOfMoves + 1, piece.IsPromoted, piece.Id)))));
            // Capture must run before the mover is placed. It clears the captured piece's square,
            // which for an ordinary capture is mv.To, so running it afterwards would wipe the
            // mover from Sqs.
            if (mv.mvCapturedPiece != -1)
            {
                Capture(mv.mvCapturedPiece, psn);
            }
            psn.Sqs[mv.From] = -1;
            psn.Sqs[mv.To] = mv.mvPiece;
            psn.Pcs[mv.mvPiece] = newpc;
            if (rookFrom != -1)
            {
                psn.Sqs[rookFrom] = -1;
                psn.Sqs[rphnew] = rph;
                psn.Pcs[rph] = newrphc;
            }
            // testK is true, so the enemy king's reach counts as well. On failure, Sqs[mv.To] is
            // cleared before Uncapture so that an ordinary capture refills it, and Uncapture uses
            // piece2.Sq so that an en passant pawn returns to its own square. Hashes, turn and
            // history are untouched because RecordMove has not run.
            if (Attack.is_in_check(piece.pcIsWhite ? Attack.PlayerWhite : Attack.PlayerBlack, psn, true))
            {
                psn.Sqs[mv.From] = mv.mvPiece;
                psn.Sqs[mv.To] = -1;
                if (mv.mvCapturedPiece != -1)
                {
                    Uncapture(mv.mvCapturedPiece, piece2.Sq, psn);
                }
                psn.Pcs[mv.mvPiece] = piece;
                if (rookFrom != -1)
                {
                    psn.Sqs[rookFrom] = rph;
                    psn.Sqs[rphnew] = -1;
                    psn.Pcs[rph] = piece3;
                }
                return false;
            }
            return RecordMove(psn, mv, piece, piece2, rookFrom, rph, rphnew, piece3, newrphc, newpc, null);
        }
        
        public static void Undo(Move move, Posn psn)
        {
            // The hash pair comes from the values saved in move rather than from reversing
            // RecordMove's XORs.
            psn.Hca = move.HashCodeC;
            psn.Hcb = move.HashCodeD;
            // This is the piece record as it stood after the move, so piece.Sq is the destination
            // square used below to find the castling rank.
            Piece piece = psn.Pcs[move.mvPiece];
            psn.Sqs[move.From] = move.mvPiece;
            // The move count goes down by one, and the last-move turn comes from the value
            // RecordMove saved in move.
            psn.Pcs[move.mvPiece] = new Piece(piece.Name, move.From, piece.pcIsWhite, move.pcLastMoveTurnNo, piece.NoOfMoves - 1, piece.IsPromoted, piece.Id);
            psn.Sqs[move.To] = -1;
            if (move.mvCapturedPiece != -1)
            {
                // An ordinary captured piece returns to move.To. For en passant it returns 8
                // squares behind: To - 8 for a white mover and To + 8 for a black one, so a white
                // pawn that took onto 43 brings the black pawn back to 35.
                if (!move.mvName.Equals(oMoveName.EnPassent))
                {
                    Uncapture(move.mvCapturedPiece, move.To, psn);
                }
                else
                {
                    int pcid = move.mvCapturedPiece;
                    int sqid = move.To;
                    int num2;
                    if (psn.Pcs[move.mvPiece].pcIsWhite)
                    {
                        num2 = 8;
                    }
                    else
                    {
                        num2 = -8;
                    }
                    Uncapture(pcid, sqid - num2, psn);
                }
            }
            // The king-side rook is found on the fixed square 5 or 61 and moved back to
            // (Ref.ri[piece.Sq] << 3) | 7; its move count is untouched, matching DoMoveOK, and the
            // castled flag is cleared.
            if (move.mvName.Equals(oMoveName.CastleKingSide))
            {
                int rookId;
                if (psn.Pcs[move.mvPiece].pcIsWhite)
                {
                    rookId = psn.Sqs[5];
                }
                else
                {
                    rookId = psn.Sqs[61];
                }
                Piece piece2 = psn.Pcs[rookId];
                psn.Pcs[rookId] = new Piece(piece2.Name, (Ref.ri[piece.Sq] << 3) | 7, piece2.pcIsWhite, piece2.LastMoveTurnNo, piece2.NoOfMoves, piece2.IsPromoted, piece2.Id);
                psn.Sqs[(Ref.ri[piece.Sq] << 3) | 7] = rookId;
                psn.Sqs[(Ref.ri[piece.Sq] << 3) | 5] = -1;
                if (piece.pcIsWhite)
                {
                    psn.Wcas = false;
                }
                else
                {
                    psn.Bcas = false;
                }
            }
            // The queen side mirrors this: the rook on 3 or 59 goes back to Ref.ri[piece.Sq] << 3,
            // with 0 in the low bits.
            if (move.mvName.Equals(oMoveName.CastleQueenSide))
            {
                int rookId;
                if (psn.Pcs[move.mvPiece].pcIsWhite)
                {
                    rookId = psn.Sqs[3];
                }
                else
                {
                    rookId = psn.Sqs[59];
                }
                Piece piece3 = psn.Pcs[rookId];
                psn.Pcs[rookId] = new Piece(piece3.Name, Ref.ri[piece.Sq] << 3, piece3.pcIsWhite, piece3.LastMoveTurnNo, piece3.NoOfMoves, piece3.IsPromoted, piece3.Id);
                psn.Sqs[Ref.ri[piece.Sq] << 3] = rookId;
                psn.Sqs[(Ref.ri[piece.Sq] << 3) | 3] = -1;
                if (piece.pcIsWhite)
                {
                    psn.Wcas = false;
                }
                else
                {
                    psn.Bcas = false;
                }
            }
            if(move.mvName.Equals(oMoveName.PawnPromotionQueen) || move.mvName.Equals(oMoveName.PawnPromotionRook) || move.mvName.Equals(oMoveName.PawnPromotionBishop) || move.mvName.Equals(oMoveName.PawnPromotionKnight))
            {
                // Promotion is undone after the general restore, turning the piece back into a
                // pawn with IsPromoted cleared so its hash matches the pre-move form.
                psn.Pcs[move.mvPiece] = new Piece(enmName.Pawn, move.From, piece.pcIsWhite, move.pcLastMoveTurnNo, piece.NoOfMoves - 1, false, piece.Id);
            }
            // Scr comes back from move.OppPly. RemoveAt drops the last Mhst entry whatever move is
            // passed, so move must be that entry; with an empty history, RemoveAt(-1) throws
            // ArgumentOutOfRangeException.
            psn.Trn = psn.Trn - 1;
            psn.PlayerToPlay = Attack.OtherPlayer(psn.PlayerToPlay);
            psn.Scr = move.OppPly;
            psn.Mhst.RemoveAt(psn.Mhst.Count - 1);
        }
    }
}
