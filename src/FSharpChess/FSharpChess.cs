using System;
using System.Collections;
using System.Collections.Generic;
using App.Support;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharpChess {
  public static partial class Funcs2 {
    /// <summary>
    /// Reads and writes the shared EngineState field, so every caller sees one process-wide switch.
    /// </summary>
    public static bool IsInAnalyseMode
    {
      get
      {
        return EngineState.AnalyseMode;
      }
      set
      {
        EngineState.AnalyseMode = value;
      }
    }

    public static bool IsPondering
    {
      get
      {
        return EngineState.Pondering;
      }
      set
      {
        EngineState.Pondering = value;
      }
    }

    /// <summary>
    /// Here Pcs is indexed by piece id. A nonzero NoOfMoves marks the piece as moved. A piece whose square
    /// Sq reads -1 also counts as moved.
    /// </summary>
    public static bool HasMoved(int pcid, Posn psn) {
      if (psn.Pcs[pcid].NoOfMoves != 0) {
        return true;
      }

      int fst = psn.Pcs[pcid].Sq;

      return fst == -1;
    }

    /// <summary>
    /// Always the single MoveComparer instance created in the EngineState static constructor.
    /// </summary>
    public static IComparer<Move> CompareMove {
      get {
        return EngineState.MoveOrder;
      }
    }

    /// <summary>
    /// Orders moves by Score, highest first.
    /// </summary>
    internal static int CompareByScore(Move x, Move y) {
      return y.Score.CompareTo(x.Score);
    }

    /// <summary>
    /// End once each side has at most a rook's worth of pieces besides pawns and king; Opening
    /// for the first 20 moves of the game; else Middle.
    /// </summary>
    public static oStage Stage(Posn psn) {
      int white = 0;
      int black = 0;
      foreach (Piece pc in psn.Pcs) {
        if (pc.Sq != -1 && pc.Name != enmName.Pawn && pc.Name != enmName.King) {
          int v = pc.Name == enmName.Queen ? 9 : (pc.Name == enmName.Rook ? 5 : 3);
          if (pc.pcIsWhite)
            white += v;
          else
            black += v;
        }
      }
      if (white <= 5 && black <= 5)
        return oStage.End;
      return psn.Mhst.Count < 20 ? oStage.Opening : oStage.Middle;
    }

    [Serializable]
    internal sealed class MoveComparer : IComparer<Move> {
      int IComparer<Move>.Compare(Move x, Move y) {
        return Funcs2.CompareByScore(x, y);
      }
    }
  }
}

namespace App.Support {
  using System.Collections.Generic;
  using System.Diagnostics;
  using FSharpChess;

  internal static class EngineState {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static bool AnalyseMode;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static bool Pondering;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly static IComparer<Move> MoveOrder;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int InitTrigger;
    /// <summary>
    /// Both switches start off. MoveOrder is readonly and is set only here.
    /// </summary>
    static EngineState() {
      EngineState.AnalyseMode = false;
      EngineState.Pondering = false;
      EngineState.MoveOrder = new Funcs2.MoveComparer();
    }
  }
}

namespace FSharpChess {
  public static partial class Move_check {
    /// <summary>
    /// Squares on Sqs hold -1 when empty. Kingside checks the two squares right of pcsqord;
    /// queenside checks three squares to the left, because the queenside needs one more empty
    /// square.
    /// </summary>
    internal static bool IsCastlePathBlocked(Posn psn, bool ks, int pcsqord, Unit unitVar0) {
      if (ks) {
        if (psn.Sqs[pcsqord + 1] != -1) {
          return true;
        }
        else {
          return psn.Sqs[pcsqord + 2] != -1;
        }
      }
      if (psn.Sqs[pcsqord - 1] != -1 || psn.Sqs[pcsqord - 2] != -1)
        return true;
      return psn.Sqs[pcsqord - 3] != -1;
    }

    /// <summary>
    /// The side is taken from the piece's colour, not from the side to move. Castling is refused if
    /// the castling right is lost, the path is occupied, the opponent attacks a square the king
    /// passes or lands on, or the king is in check now.
    /// </summary>
    public static bool CanCastle(int kingsq, bool ks, Posn psn) {
      Piece pc = psn.Pcs[kingsq];
      bool kisw = pc.pcIsWhite;
      int kingsq2 = pc.Sq;
      Player pl = kisw ? Attack.PlayerWhite : Attack.PlayerBlack;
      Player opl = Attack.OtherPlayer(pl);

      if (IsCastlingRightLost(psn, ks, kisw, null) || IsCastlePathBlocked(psn, ks, kingsq2, null) || IsCastlingPathAttacked(psn, ks, kingsq2, opl, null) || Attack.is_in_check(pl, psn, false))
        return false;
      return true;
    }

    /// <summary>
    /// True when the side can no longer castle that way: it has castled, its king has moved or is
    /// off its home square, or its rook is not unmoved in the corner.
    /// </summary>
    internal static bool IsCastlingRightLost(Posn psn, bool ks, bool kisw, Unit unitVar0) {
      int kingid = kisw ? 4 : 20;
      int home = kisw ? 4 : 60;
      int corner = home + (ks ? 3 : -4);
      if ((kisw ? psn.Wcas : psn.Bcas) || Funcs2.HasMoved(kingid, psn) || psn.Pcs[kingid].Sq != home) {
        return true;
      }
      int rook = psn.Sqs[corner];
      return rook == -1 || psn.Pcs[rook].Name != enmName.Rook || psn.Pcs[rook].pcIsWhite != kisw || Funcs2.HasMoved(rook, psn);
    }

    /// <summary>
    /// True when the opponent attacks a square the king passes or lands on.
    /// </summary>
    internal static bool IsCastlingPathAttacked(Posn psn, bool ks, int kingsq, Player opl, Unit unitVar0) {
      int inc = ks ? 1 : -1;
      return Attack.CanBeMovedToBy(kingsq + inc, opl, psn, true) || Attack.CanBeMovedToBy(kingsq + 2 * inc, opl, psn, true);
    }

    /// <summary>
    /// An empty list returns false. Otherwise it is a linear scan that stops at the first match.
    /// </summary>
    internal static bool ListContainsSquare(int kingsq, FSharpList<int> ml) {
      while (true) {
        if (ml.TailOrNull == null) {
          return false;
        }

        if (ml.Head == kingsq) {
          return true;
        }

        ml = ml.Tail;
      }
    }

    /// <summary>
    /// Each list in rl is one ray. A ray is walked until its first occupied square, which blocks it
    /// and moves on to the next ray. Reaching kingsq first means the line to the king is open.
    /// False once every ray is used up.
    /// </summary>
    internal static bool IsAttackedAlongLines(Posn psn, int kingsq, FSharpList<int> r, FSharpList<FSharpList<int>> rl) {
      while (true) {
        if (r.TailOrNull == null) {

          if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer))
            return false;
          r = rl.Head;
          rl = rl.Tail;
        } else {
          int head = r.Head;
          if (head == kingsq) {
            break;
          }

          if (psn.Sqs[head] == -1) {
            r = r.Tail;
          } else {
            if (rl.Equals(FSharpList<FSharpList<int>>.Empty, LanguagePrimitives.GenericEqualityComparer))
              return false;
            r = rl.Head;
            rl = rl.Tail;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Direct check by a bishop-style slider from the destination: the king shares a diagonal with
    /// it and the squares between are empty.
    /// </summary>
    internal static bool IsAttackedAlongDiagonal(Move mv, Posn psn, int kingsq, Unit unitVar0) {
      int df = Ref.fi[kingsq] - Ref.fi[mv.To];
      int dr = Ref.ri[kingsq] - Ref.ri[mv.To];
      if (df == 0 || (df != dr && df != -dr)) {
        return false;
      }
      int inc = (dr > 0 ? 8 : -8) + (df > 0 ? 1 : -1);
      return Attack.line_is_empty(psn, kingsq, mv.To, -inc);
    }

    /// <summary>
    /// Direct check by a rook-style slider from the destination To. inc is ±1 when on the same rank
    /// and ±8 when on the same file, pointing from the king toward To. Any other placement gives
    /// false.
    /// </summary>
    internal static bool IsAttackedAlongRankOrFile(Move mv, Posn psn, int kingsq, Unit unitVar0) {
      int num = mv.To - kingsq;
      if (Ref.ri[kingsq] == Ref.ri[mv.To]) {
        Posn psn2 = psn;
        int kingsq2 = kingsq;
        int dd = mv.To;
        int inc;
        if (num > 0) {
          inc = 1;
        }
        else {
          inc = -1;
        }
        return Attack.line_is_empty(psn2, kingsq2, dd, inc);
      }

      if (Ref.fi[kingsq] == Ref.fi[mv.To]) {
        Posn psn3 = psn;
        int k = kingsq;
        int dd = mv.To;
        int inc;
        if (num > 0) {
          inc = 8;
        }
        else {
          inc = -8;
        }
        return Attack.line_is_empty(psn3, k, dd, inc);
      }
      return false;
    }

    /// <summary>
    /// Tests whether the moved piece gives check from its destination. A white king is found in the
    /// black pawn attack table of To, and the reverse for black. A king never gives check.
    /// </summary>
    internal static bool IsAttackedByPiece(Move mv, Posn psn, Piece pc, bool kingisW, int kingsq, Unit unitVar0) {
      switch (pc.Name) {
        case enmName.Pawn:
          int kingsq2 = kingsq;
          FSharpList<int> ml;
          if (kingisW) {
            ml = Ref.attsPB[mv.To];
          }
          else {
            ml = Ref.attsPW[mv.To];
          }
          return Move_check.ListContainsSquare(kingsq2, ml);
        case enmName.Bishop:
          return Move_check.IsAttackedAlongDiagonal(mv, psn, kingsq, null);
        case enmName.Knight:
          return Move_check.ListContainsSquare(kingsq, Ref.movsN[mv.To]);
        case enmName.Rook:
          return Move_check.IsAttackedAlongRankOrFile(mv, psn, kingsq, null);
        case enmName.Queen:
          Move mv2 = mv;
          Posn psn2 = psn;
          int num = kingsq;
          if (Move_check.IsAttackedAlongDiagonal(mv2, psn2, num, null))
            return true;
          return Move_check.IsAttackedAlongRankOrFile(mv, psn, kingsq, null);
        case enmName.King:
          return false;
        default:
          throw new InvalidName();
      }
    }

    /// <summary>
    /// Scans onward from sq by inc until an occupied square. Returns false if an empty square on
    /// file 0 or 7 is reached first. A hit counts only for a rook or queen of the other colour than
    /// the king.
    /// </summary>
    internal static bool RookOrQueenAttacksAlongRank(Posn psn, bool kingisW, int inc, int sq) {
      while (psn.Sqs[sq] == -1) {
        if (Ref.fi[sq] == 0 || Ref.fi[sq] == 7) {
          return false;
        }
        sq = sq + inc;
      }

      if (psn.Pcs[psn.Sqs[sq]].pcIsWhite != kingisW && ((psn.Pcs[psn.Sqs[sq]].Name == enmName.Rook) || psn.Pcs[psn.Sqs[sq]].Name == enmName.Queen))
        return true;
      return false;
    }

    /// <summary>
    /// The same as the scan above, but the edge is tested on the rank, so it is used with the ±8
    /// step.
    /// </summary>
    internal static bool RookOrQueenAttacksAlongFile(Posn psn, bool kingisW, int inc, int sq) {
      while (psn.Sqs[sq] == -1) {
        if (Ref.ri[sq] == 0 || Ref.ri[sq] == 7) {
          return false;
        }
        sq = sq + inc;
      }

      if (psn.Pcs[psn.Sqs[sq]].pcIsWhite != kingisW && ((psn.Pcs[psn.Sqs[sq]].Name == enmName.Rook) || psn.Pcs[psn.Sqs[sq]].Name == enmName.Queen))
        return true;
      return false;
    }

    /// <summary>
    /// Scans onward from sq by inc until an occupied square. Returns false if an empty square on the
    /// board's edge is reached first, so the walk does not wrap to the far side.
    /// </summary>
    internal static bool BishopOrQueenAttacksDiagonal(Move mv, Posn psn, bool kingisW, int inc, int sq) {
      while (psn.Sqs[sq] == -1) {
        if (Ref.ri[sq] == 0 || Ref.ri[sq] == 7 || Ref.fi[sq] == 0 || Ref.fi[sq] == 7) {
          return false;
        }
        sq = sq + inc;
      }

      if (psn.Pcs[psn.Sqs[sq]].pcIsWhite != kingisW && ((psn.Pcs[psn.Sqs[sq]].Name == enmName.Bishop) || psn.Pcs[psn.Sqs[sq]].Name == enmName.Queen))
        return true;
      return false;
    }

    internal static bool BishopOrQueenAttacksOtherDiagonal(Move mv, Posn psn, bool kingisW, int inc, int sq) {
      while (psn.Sqs[sq] == -1) {
        if (Ref.ri[sq] == 0 || Ref.ri[sq] == 7 || Ref.fi[sq] == 0 || Ref.fi[sq] == 7) {
          return false;
        }
        sq = sq + inc;
      }

      if (psn.Pcs[psn.Sqs[sq]].pcIsWhite != kingisW && ((psn.Pcs[psn.Sqs[sq]].Name == enmName.Bishop) || psn.Pcs[psn.Sqs[sq]].Name == enmName.Queen))
        return true;
      return false;
    }

    /// <summary>
    /// A difference divisible by 7 picks the ±7 diagonal, and divisible by 9 picks ±9. A
    /// from-square on the board edge cannot have a line piece behind it, so the result is false.
    /// </summary>
    internal static bool IsAttackedOnDiagonal(Move mv, Posn psn, bool kingisW, int kingsq, int diff, Unit unitVar) {
      if ((kingsq - mv.From) % 7 == 0) {
        int inc;
        if (diff > 0) {
          inc = 7;
        }
        else {
          inc = -7;
        }
        int diff2 = inc;
        if (Ref.ri[mv.From] == 0 || Ref.ri[mv.From] == 7 || Ref.fi[mv.From] == 0 || Ref.fi[mv.From] == 7) {
          return false;
        }
        // The squares between the king and the vacated square must be empty before looking past it
        // for a slider.
        if (Attack.line_is_empty(psn, kingsq, mv.From, diff2)) {
          return Move_check.BishopOrQueenAttacksDiagonal(mv, psn, kingisW, diff2, mv.From + diff2);
        }
        return false;
      }
      else {
        if ((kingsq - mv.From) % 9 == 0) {
          int inc2;
          if (diff > 0) {
            inc2 = 9;
          }
          else {
            inc2 = -9;
          }
          int diff4 = inc2;
          if (Ref.ri[mv.From] == 0 || Ref.ri[mv.From] == 7 || Ref.fi[mv.From] == 0 || Ref.fi[mv.From] == 7) {
            return false;
          }
          if (Attack.line_is_empty(psn, kingsq, mv.From, diff4)) {
            return Move_check.BishopOrQueenAttacksOtherDiagonal(mv, psn, kingisW, diff4, mv.From + diff4);
          }
          return false;
        }
        return false;
      }
    }

    /// <summary>
    /// Discovered check. It looks past the vacated square From, away from the king, for a slider of
    /// the moving side. Example: king on 4, From on 6, so inc is +1 and the scan starts at square 7.
    /// </summary>
    internal static bool IsKingAttackedAlongLine(Move mv, Posn psn, bool kingisW, int kingsq, Unit unitVar0) {
      int num = mv.From - kingsq;
      if (Ref.ri[kingsq] == Ref.ri[mv.From]) {
        int inc;
        if (num > 0) {
          inc = 1;
        }
        else {
          inc = -1;
        }
        int inc2 = inc;
        // A from-square on file 0 or 7 leaves nothing beyond it along the rank.
        if (Ref.fi[mv.From] == 0 || Ref.fi[mv.From] == 7) {
          return false;
        }
        if (Attack.line_is_empty(psn, kingsq, mv.From, inc2)) {
          return Move_check.RookOrQueenAttacksAlongRank(psn, kingisW, inc2, mv.From + inc2);
        }
        return false;
      }
      else
      {
        if (Ref.fi[kingsq] == Ref.fi[mv.From])
        {
          int inc4;
          if (num > 0) {
            inc4 = 8;
          }
          else {
            inc4 = -8;
          }
          int inc5 = inc4;
          if (Ref.ri[mv.From] == 0 || Ref.ri[mv.From] == 7) {
            return false;
          }
          if (Attack.line_is_empty(psn, kingsq, mv.From, inc5)) {
            return Move_check.RookOrQueenAttacksAlongFile(psn, kingisW, inc5, mv.From + inc5);
          }
          return false;
        }
        return Move_check.IsAttackedOnDiagonal(mv, psn, kingisW, kingsq, num, null);
      }
    }

    /// <summary>
    /// Moves that are not Standard are played on psn, tested, and undone. Undo must run before
    /// returning or psn stays changed. The DoMoveOK result is overwritten and not used.
    /// </summary>
    public static bool move_is_check(Move mv, Posn psn) {
      oMoveName onMoveName = mv.mvName;
      oMoveName a = oMoveName.Standard;
      if (!onMoveName.Equals(a, LanguagePrimitives.GenericEqualityComparer)) {
        bool inCheck = Move_do.DoMoveOK(mv, psn);
        inCheck = Attack.is_in_check(psn.PlayerToPlay, psn, false);
        Move_do.Undo(mv, psn);
        return inCheck;
      }
      // For a standard move psn is still before the move. The king checked is that of the side not
      // to move, with piece id 4 for white and 20 for black.
      Piece pc = psn.Pcs[mv.mvPiece];
      bool kingisW = !psn.PlayerToPlay.prIsWhite;
      int kid;
      if (kingisW) {
        kid = 4;
      }
      else {
        kid = 20;
      }
      Piece pc2 = psn.Pcs[kid];
      int kingsq = pc2.Sq;
      // Direct check is tried first. The discovered line test runs only when the moved piece
      // itself gives no check.
      if (Move_check.IsAttackedByPiece(mv, psn, pc, kingisW, kingsq, null)) {
        return true;
      }
      return Move_check.IsKingAttackedAlongLine(mv, psn, kingisW, kingsq, null);
    }
  }
}
