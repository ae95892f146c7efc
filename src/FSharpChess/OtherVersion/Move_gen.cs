/*
 * Generates chess moves for a Posn. It builds per-piece moves from square-indexed tables in Ref,
 * capture-only lists, lists filtered to legal moves by trial through Move_do, and check detection
 * with evasions. Boards are read through psn.Sqs, which maps a square to a piece id or -1, and
 * psn.Pcs, which maps an id to its Piece; ids 0 to 15 belong to white and 16 to 31 to black, with
 * the kings at 4 and 20. Sliders walk lists of rays and stop at the first occupied square.
 * Closures derived from FSharpFunc carry the piece id, its square and the output list into
 * ListModule.Iterate. do_checks builds the checking lines that the evasion generators read, and
 * after each successful DoMoveOK trial the move is undone with Move_do.Undo before the next trial.
 */
using System;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Collections.Generic;

namespace FSharpChess
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Move_gen
  {
    /// <summary>
    /// Walks rays to find capture-only moves. r is the current ray and rl holds the rays still to
    /// walk. An F# empty list has a null TailOrNull, so that test means the current ray is used up.
    /// Empty squares are passed over with no move, and the first occupied square ends the ray: it
    /// becomes a Standard capture only if it holds an enemy piece other than a king. Example: for
    /// ray [e, f, g] with e empty and an enemy knight on f, one capture on f is added and g is
    /// never read.
    /// </summary>
    internal static void AddRayCaptures(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
    {
      while (true)
      {
        var matchValue = r.TailOrNull;
        if (matchValue == null)
        {
          if (rl.IsEmpty)
            return;

          r = rl.Head;
          rl = rl.Tail;
        }
        else
        {
          var sqord = r.Head;
          if (psn.Sqs[sqord] == -1)
          {
            r = r.Tail;
          }
          else
          {
            if ((psn.Pcs[psn.Sqs[sqord]].pcIsWhite != pccol) && (psn.Pcs[psn.Sqs[sqord]].Name != enmName.King))
            {
              // The captured argument is the piece id read from Sqs, not the square.
              ans.Add(psn.CreateMove(oMoveName.Standard, pcid, (pc).Sq, sqord, psn.Sqs[sqord], 0));
            }

            // Returns once the blocked ray was the last one; otherwise the next ray starts.
            if (rl.IsEmpty)
              return;

            r = rl.Head;
            rl = rl.Tail;
          }

        }

      }
    }

    /// <summary>
    /// Adds a capture of the given move type on ord when that square holds an enemy piece that is
    /// not a king. An empty or friendly square adds nothing. pcsqord is used as the from-square.
    /// </summary>
    internal static void AddEnemyCapture(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, int ord, oMoveName typ)
    {
      var bid = psn.Sqs[ord];
      if ((bid != -1) && (psn.Pcs[bid].pcIsWhite != pccol) && (psn.Pcs[bid].Name != enmName.King))
      {
        ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, bid, 0));
      }

    }

    /// <summary>
    /// Capture-only pawn generator. capOK is applied to each square of the attack list for the
    /// pawn's colour, and then en passant is tried on the left and the right.
    /// </summary>
    internal static void AddPawnCaptures(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, int pcsqord, FSharpFunc<int, Unit> capOK, Unit unitVar)
    {
      var f = capOK;
      // White pawns read attsPW and black pawns read attsPB, both indexed by the pawn's square.
      var s = pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord];
      ListModule.Iterate<int>(f, s);
      // op and op_1 together are true when the left-side table for the pawn's own colour marks
      // this square: epPWl for a white pawn, epPBl for a black one. A true epPWl entry with a
      // black pawn falls through to the epPBl test.
      bool op;
      if (Ref.epPWl[pcsqord])
        op = pccol;
      else
        op = false;

      bool op_1;
      if (op)
      op_1 = true;
      else if (Ref.epPBl[pcsqord])
      op_1 = !(pccol);
      else
      op_1 = false;

      if (op_1)
      {
        // epPlpc gives the square beside the pawn, and Sqs turns it into a piece id, so sqord
        // holds a piece id or -1 rather than a square.
        var sqord = psn.Sqs[Ref.epPlpc[pcsqord]];
        // The neighbouring piece must be an enemy pawn whose NoOfMoves is 1 and whose
        // LastMoveTurnNo matches the position's Trn. All of these must hold before the en passant
        // move is listed. The captured piece id, not the landing square, is passed as the captured
        // id.
        if (((sqord != -1) && (psn.Pcs[sqord].NoOfMoves == 1)) && ((psn.Pcs[sqord].LastMoveTurnNo == psn.Trn) && (psn.Pcs[sqord].Name == enmName.Pawn)) && (psn.Pcs[sqord].pcIsWhite != (pc).pcIsWhite))
        {
          // The landing square comes from the side's own table, epPWlto or epPBlto, and is not the
          // square of the captured pawn.
          int ord = 0;
          if (pccol)
            ord = Ref.epPWlto[pcsqord];
          else
            ord = Ref.epPBlto[pcsqord];

          ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pcsqord, ord, sqord, 0));
        }

      }

      // Mirrors the left-side logic for the right side, using epPWr/epPBr, epPrpc and
      // epPWrto/epPBrto.
      bool op_2;
      if (Ref.epPWr[pcsqord])
        op_2 = pccol;
      else
        op_2 = false;

      bool op_3;
      if (op_2)
      op_3 = true;
      else if (Ref.epPBr[pcsqord])
      op_3 = !(pccol);
      else
      op_3 = false;

      if (op_3)
      {
        var sqord = psn.Sqs[Ref.epPrpc[pcsqord]];
        if (((sqord != -1) && (psn.Pcs[sqord].NoOfMoves == 1)) && ((psn.Pcs[sqord].LastMoveTurnNo == psn.Trn) && (psn.Pcs[sqord].Name == enmName.Pawn)) && (psn.Pcs[sqord].pcIsWhite != (pc).pcIsWhite))
        {
          int ord_1 = 0;
          if (pccol)
            ord_1 = Ref.epPWrto[pcsqord];
          else
            ord_1 = Ref.epPBrto[pcsqord];

          ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, (pc).Sq, ord_1, sqord, 0));
        }

      }

    }

    /// <summary>
    /// Collects capture-only moves for every live piece of one side. Ids 0 to 15 are scanned when
    /// prIsWhite is true and 16 to 31 otherwise. A piece with Sq of -1 is skipped. Capacity 80 only
    /// presizes the list.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1 })]
    public static List<Move> gen_captures_pr(Player pr, Posn psn)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 80;
      if (pr.prIsWhite)
      {
        for(int i = 0; i < 16; i++)
        {
          var q = psn.Pcs[i].Sq;
          // Results are appended in piece-id order, so the combined list stays grouped by piece.
          if (q != -1)
            _ans.AddRange(gen_captures(i, psn));

        }
      }
      else
      {
        for(int i = 16; i < 32; i++)
        {
          var q = psn.Pcs[i].Sq;
          if (q != -1)
            _ans.AddRange(gen_captures(i, psn));

        }
      }

      return _ans;
    }

    /// <summary>
    /// Works like AddRayCaptures, but each empty square also yields a quiet Standard move with
    /// captured id -1, and the ray continues past it. The first occupied square still ends the ray
    /// and gives a capture only for an enemy non-king. Example: for ray [a, b, c] with a empty and
    /// a friendly piece on b, one move to a is added.
    /// </summary>
    internal static void AddRayMoves(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, FSharpList<int> r, FSharpList<FSharpList<int>> rl)
    {
      while (true)
      {
        var matchValue = r.TailOrNull;
        if (matchValue == null)
        {
          if (rl.IsEmpty)
            return;

          r = rl.Head;
          rl = rl.Tail;
        }
        else
        {
          var ord = r.Head;
          if (psn.Sqs[ord] == -1)
          {
            ans.Add(psn.CreateMove(oMoveName.Standard, pcid, (pc).Sq, ord, -1, 0));
            r = r.Tail;
          }
          else
          {
            if ((psn.Pcs[psn.Sqs[ord]].pcIsWhite != pccol) && (psn.Pcs[psn.Sqs[ord]].Name != enmName.King))
            {
              ans.Add(psn.CreateMove(oMoveName.Standard, pcid, (pc).Sq, ord, psn.Sqs[ord], 0));
            }

            if (rl.IsEmpty)
              return;

            r = rl.Head;
            rl = rl.Tail;
          }

        }

      }
    }

    /// <summary>
    /// Uses the same test as AddEnemyCapture. TypedCaptureClosure and CaptureClosure both call this
    /// method.
    /// </summary>
    internal static void AddEnemyCaptureOfKind(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, int ord, oMoveName typ)
    {
      var bid = psn.Sqs[ord];
      if ((bid != -1) && (psn.Pcs[bid].pcIsWhite != pccol) && (psn.Pcs[bid].Name != enmName.King))
      {
        ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, bid, 0));
      }

    }

    /// <summary>
    /// Adds a non-capturing move of the given type only when ord is empty. The -1 read from Sqs is
    /// passed on as the captured id.
    /// </summary>
    internal static void AddIfEmpty(int pcid, Posn psn, List<Move> ans, int pcsqord, int ord, oMoveName typ)
    {
      var bid = psn.Sqs[ord];
      if (bid == -1)
      {
        ans.Add(psn.CreateMove(typ, pcid, pcsqord, ord, bid, 0));
      }

    }

    /// <summary>
    /// Full pawn generator: attack squares through capOK, then the single and double pushes, then
    /// en passant on both sides with the same tests as AddPawnCaptures.
    /// </summary>
    internal static void AddPawnMoves(int pcid, Posn psn, List<Move> ans, Piece pc, bool pccol, int pcsqord, FSharpFunc<int, Unit> capOK, Unit unitVar)
    {
      var f = capOK;
      var atts = pccol ? Ref.attsPW[pcsqord] : Ref.attsPB[pcsqord];
      ListModule.Iterate<int>(f, atts);
      // movPW/movPB give the one-step push square for the pawn's colour.
      var sqord = pccol ? Ref.movPW[pcsqord] : Ref.movPB[pcsqord];
      AddIfEmpty(pcid, psn, ans, pcsqord, sqord, oMoveName.Standard);
      // movPW2/movPB2 hold -1 where no two-step push exists from this square.
      var sqord_1 = pccol ? Ref.movPW2[pcsqord] : Ref.movPB2[pcsqord];
      if (sqord_1 != -1)
      {
        // A double push also needs the single-push square to be empty, which is tested here;
        // AddIfEmpty then tests the landing square. Example: a pawn with any piece directly ahead
        // gets neither push.
        var bid = psn.Sqs[sqord];
        if (bid == -1)
          AddIfEmpty(pcid, psn, ans, pcsqord, sqord_1, oMoveName.Standard);

      }

      // En passant to the left is tried only when the table for the pawn's own colour marks this
      // square.
      bool op;
      if (Ref.epPWl[pcsqord])
        op = pccol;
      else
        op = false;

      bool op_1;
      if (op)
      op_1 = true;
      else if (Ref.epPBl[pcsqord])
      op_1 = !(pccol);
      else
      op_1 = false;

      if (op_1)
      {
        // sqord_2 is the piece id found on the adjacent square, or -1.
        var sqord_2 = psn.Sqs[Ref.epPlpc[pcsqord]];
        // The target must be an enemy pawn that has moved exactly once, with its last move made on
        // turn psn.Trn.
        if (((sqord_2 != -1) && (psn.Pcs[sqord_2].NoOfMoves == 1)) && ((psn.Pcs[sqord_2].LastMoveTurnNo == psn.Trn) && (psn.Pcs[sqord_2].Name == enmName.Pawn)) && (psn.Pcs[sqord_2].pcIsWhite != (pc).pcIsWhite))
        {
          int ord = 0;
          if (pccol)
            ord = Ref.epPWlto[pcsqord];
          else
            ord = Ref.epPBlto[pcsqord];

          ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, pcsqord, ord, sqord_2, 0));
        }

      }

      // The right side mirrors the left, using the r tables.
      bool op_2;
      if (Ref.epPWr[pcsqord])
        op_2 = pccol;
      else
        op_2 = false;

      bool op_3;
      if (op_2)
      op_3 = true;
      else if (Ref.epPBr[pcsqord])
      op_3 = !(pccol);
      else
      op_3 = false;

      if (op_3)
      {
        var sqord_2 = psn.Sqs[Ref.epPrpc[pcsqord]];
        if (((sqord_2 != -1) && (psn.Pcs[sqord_2].NoOfMoves == 1)) && ((psn.Pcs[sqord_2].LastMoveTurnNo == psn.Trn) && (psn.Pcs[sqord_2].Name == enmName.Pawn)) && (psn.Pcs[sqord_2].pcIsWhite != (pc).pcIsWhite))
        {
          int ord = 0;
          if (pccol)
            ord = Ref.epPWrto[pcsqord];
          else
            ord = Ref.epPBrto[pcsqord];

          ans.Add(psn.CreateMove(oMoveName.EnPassent, pcid, (pc).Sq, ord, sqord_2, 0));
        }

      }

    }

    /// <summary>
    /// King generator. moveOK is applied to each king step in movsK, and then four castling cases
    /// are tried with king ids 4 and 20. A true second argument to CanCastle is paired with a
    /// kingside move landing at pcsqord + 2, and false with a queenside move landing at pcsqord -
    /// 2; both use captured id -1. The same list ans is returned.
    /// </summary>
    internal static List<Move> AddCastlingMoves(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord, FSharpFunc<int, Unit> moveOK, Unit unitVar)
    {
      var ml = Ref.movsK[pcsqord];
      ListModule.Iterate<int>(moveOK, ml);
      // Each case is gated by pccol, so only the mover's own king id reaches CanCastle.
      if (pccol && Move_check.CanCastle(4, true, psn))
        ans.Add(psn.CreateMove(oMoveName.CastleKingSide, pcid, pcsqord, pcsqord + 2, -1, 0));

      if (!pccol && Move_check.CanCastle(20, true, psn))
        ans.Add(psn.CreateMove(oMoveName.CastleKingSide, pcid, pcsqord, pcsqord + 2, -1, 0));

      if (pccol && Move_check.CanCastle(4, false, psn))
        ans.Add(psn.CreateMove(oMoveName.CastleQueenSide, pcid, pcsqord, pcsqord - 2, -1, 0));

      if (!pccol && Move_check.CanCastle(20, false, psn))
        ans.Add(psn.CreateMove(oMoveName.CastleQueenSide, pcid, pcsqord, pcsqord - 2, -1, 0));

      return ans;
    }

    /// <summary>
    /// Builds one piece's moves by dispatching on its Name. Bishops, rooks and queens walk their
    /// ray tables with AddRayMoves, knights run StandardTargetFilter over movsN, kings go through
    /// AddCastlingMoves and pawns through AddPawnOrPromotionMoves. Moves are not tried on the board
    /// here; GenerateLegalMoves does that trial. Any other Name throws InvalidName.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1 })]
    public static List<Move> gen_lazy_moves(int pcid, Posn psn)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 30;
      Piece pc = psn.Pcs[pcid];
      bool pccol = (pc).pcIsWhite;
      int pcsqord = (pc).Sq;
      switch (pc.Name)
      {
        case enmName.Pawn:
          // The pawn path hands its closures to AddPawnOrPromotionMoves and returns what it returns.
          return AddPawnOrPromotionMoves(pcid, psn, _ans, pc, pccol, pcsqord, new Move_gen.TypedCaptureClosure(pcid, psn, _ans, pccol, pcsqord), new Move_gen.CaptureClosure(pcid, psn, _ans, pccol, pcsqord), new Move_gen.TypedEmptyClosure(pcid, psn, _ans, pcsqord), null);
        case enmName.Bishop:
          // Head is the first ray and Tail the remaining rays, which match the r and rl parameters
          // of AddRayMoves.
          AddRayMoves(pcid, psn, _ans, pc, pccol, Ref.raysB[pcsqord].Head, Ref.raysB[pcsqord].Tail);
          return _ans;
        case enmName.Knight:
          var ml = Ref.movsN[pcsqord];
          // Knight targets need no ray walk: each square is taken if it is empty or holds an enemy
          // non-king.
          ListModule.Iterate<int>(new Move_gen.StandardTargetFilter(pcid, psn, _ans, pccol, pcsqord), ml);
          return _ans;
        case enmName.Rook:
          AddRayMoves(pcid, psn, _ans, pc, pccol, Ref.raysR[pcsqord].Head, Ref.raysR[pcsqord].Tail);
          return _ans;
        case enmName.Queen:
          AddRayMoves(pcid, psn, _ans, pc, pccol, Ref.raysQ[pcsqord].Head, Ref.raysQ[pcsqord].Tail);
          return _ans;
        case enmName.King:
          // StandardTargetFilter serves as moveOK, so ordinary king steps follow the same rule as
          // knight moves.
          return AddCastlingMoves(pcid, psn, _ans, pccol, pcsqord, new Move_gen.StandardTargetFilter(pcid, psn, _ans, pccol, pcsqord), null);
        default:
          throw new InvalidName();
      }
    }

    /// <summary>
    /// Concatenates gen_lazy_moves for every live piece of the player's side, white ids 0 to 15 or
    /// black ids 16 to 31, skipping any id whose Sq is -1.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1 })]
    public static List<Move> gen_lazy_moves_pr(Player pr, Posn psn)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 80;
      if (pr.prIsWhite)
      {
        for(int i = 0; i < 16; i++)
        {
          var q = psn.Pcs[i].Sq;
          if (q != -1)
            _ans.AddRange(gen_lazy_moves(i, psn));

        }
      }
      else
      {
        for(int i = 16; i < 32; i++)
        {
          var q = psn.Pcs[i].Sq;
          if (q != -1)
            _ans.AddRange(gen_lazy_moves(i, psn));

        }
      }

      return _ans;
    }

    /// <summary>
    /// Filters one piece's moves by trial. Each move is played with Move_do.DoMoveOK; it is kept
    /// and undone when that returns true, and removed otherwise. The list returned is the same list
    /// that gen_lazy_moves built, mutated in place.
    /// </summary>
    public static List<Move> GenerateLegalMoves(int pc, Posn psn)
    {
      var mvl = gen_lazy_moves(pc, psn);
      var lowerBound = 0;
      var upperBound = (mvl.Count - 1);
      // Scans from the last index down, so RemoveAt never shifts an index not yet visited.
      // Example: with 3 moves, removing index 2 leaves indexes 0 and 1 in place. An empty list
      // gives upperBound -1 and no iterations.
      for (int i = upperBound; i >= lowerBound; i += -1)
      {
        var mv = mvl[i];
        if (Move_do.DoMoveOK(mv, psn))
          Move_do.Undo(mv, psn);
        else
          mvl.RemoveAt(i);

      }

      return mvl;
    }

    /// <summary>
    /// The side comes from psn.PlayerToPlay.prIsWhite rather than from a Player argument.
    /// </summary>
    public static List<Move> GenerateLegalMovesPr(Posn psn)
    {
      // Unlike gen_lazy_moves_pr, no capacity is preset.
      var mvl = new List<Move>();
      if (psn.PlayerToPlay.prIsWhite)
      {
        for(int i = 0; i < 16; i++)
        {
          var q = psn.Pcs[i].Sq;
          if (q != -1)
            mvl.AddRange(GenerateLegalMoves(i, psn));

        }
      }
      else
      {
        for(int i = 16; i < 32; i++)
        {
          var q = psn.Pcs[i].Sq;
          if (q != -1)
            mvl.AddRange(GenerateLegalMoves(i, psn));

        }
      }

      return mvl;
    }

    /// <summary>
    /// Returns true at the first move from index i onward that DoMoveOK accepts, undoing that move
    /// before returning. Returns false when i reaches Count; starting at Count, for example i = 0
    /// on an empty list, gives false at once.
    /// </summary>
    internal static bool HasLegalMoveFrom(Posn psn, List<Move> mvl, int i)
    {
      while (true)
      {
        if (i != mvl.Count)
        {
          var mv = mvl[i];
          if (Move_do.DoMoveOK(mv, psn))
          {
            Move_do.Undo(mv, psn);
            return true;
          }
          else
          {
            i = i + 1;
          }

        }
        else
        {
          return false;
        }

      }
    }

    /// <summary>
    /// Checks ids from i up to top inclusive and skips ids whose Sq is -1. It stops with false at
    /// the first id for which HasLegalMove returns true. If i is greater than top it returns true
    /// straight away.
    /// </summary>
    internal static bool NoPieceCanMove(Posn psn, int top, int i)
    {
      while (true)
      {
        if (i > top)
          return true;
        else if (psn.Pcs[i].Sq != -1)
        {
          if (HasLegalMove(psn, i))
          {
            return false;
          }
          else
          {
            i = i + 1;
          }

        }
        else
        {
          i = i + 1;
        }

      }
    }

    /// <summary>
    /// Each matching attacker becomes a one-element list holding its square. Slider entries are
    /// longer, and NoCheckLineStartsAt relies on that difference. New entries are consed on the
    /// front, so they come out in reverse scan order.
    /// </summary>
    internal static FSharpList<FSharpList<int>> CollectLeaperAttackers(Posn psn, bool kingisW, enmName nm, FSharpList<int> ml, FSharpList<FSharpList<int>> attl)
    {
      // The F# empty list has a null TailOrNull, so this is the end-of-list test. Only squares
      // holding an enemy piece named nm are collected. Friendly pieces and other kinds are
      // skipped, and the scan continues in every case, since a leaper's squares do not block one
      // another.
      while (true)
      {
        var matchValue = ml.TailOrNull;
        if (matchValue == null)
          return attl;
        else
        {
          var sqord = ml.Head;
          if (psn.Sqs[sqord] == -1)
          {
            ml = ml.Tail;
          }
          else if ((psn.Pcs[psn.Sqs[sqord]].pcIsWhite != kingisW) && (psn.Pcs[psn.Sqs[sqord]].Name == nm))
          {
            ml = ml.Tail;
            attl = FSharpList<FSharpList<int>>.Cons(FSharpList<int>.Cons(sqord, FSharpList<int>.Empty), attl);
          }
          else
          {
            ml = ml.Tail;
          }

        }

      }
    }

    /// <summary>
    /// Walks each ray outward from the king, keeping in r2 the empty squares passed. The first
    /// occupied square ends the ray. If that square holds an enemy piece named nm or a queen, the
    /// entry added is that square consed onto r2 and then reversed. Example: for ray [a, b, c] with
    /// a and b empty and an enemy rook on c, r2 becomes [b, a], the cons gives [c, b, a], and the
    /// entry is [a, b, c]. Any other piece blocks the ray and adds nothing.
    /// </summary>
    internal static FSharpList<FSharpList<int>> CollectSliderAttackers(Posn psn, bool kingisW, enmName nm, FSharpList<int> r, FSharpList<FSharpList<int>> rl, FSharpList<int> r2, FSharpList<FSharpList<int>> attl)
    {
      while (true)
      {
        var matchValue = r.TailOrNull;
        if (matchValue == null)
        {
          if (rl.IsEmpty)
            return attl;

          r = rl.Head;
          rl = rl.Tail;
          // r2 is reset so that squares from one ray never carry into the next.
          r2 = FSharpList<int>.Empty;
        }
        else
        {
          var sqord = r.Head;
          if (psn.Sqs[sqord] == -1)
          {
            r = r.Tail;
            r2 = FSharpList<int>.Cons(sqord, r2);
          }
          else
          {
            if ((psn.Pcs[psn.Sqs[sqord]].pcIsWhite != kingisW) && ((psn.Pcs[psn.Sqs[sqord]].Name == nm) || (psn.Pcs[psn.Sqs[sqord]].Name == enmName.Queen)))
            {
              attl = FSharpList<FSharpList<int>>.Cons(ListModule.Reverse<int>(FSharpList<int>.Cons(sqord, r2)), attl);
            }

            if (rl.IsEmpty)
              return attl;

            r = rl.Head;
            rl = rl.Tail;
            r2 = FSharpList<int>.Empty;
          }

        }

      }
    }

    /// <summary>
    /// Lists the lines along which the king of the side to move is attacked, one entry per
    /// attacker; an empty result means no check. Pawn and knight entries hold only the attacker's
    /// square. Slider entries run from the square next to the king out to the attacker. A white
    /// king reads the black-pawn table attsPBto, and a black king reads attsPWto. The order is
    /// pawns, knights, diagonal lines (bishop or queen), then straight lines (rook or queen).
    /// </summary>
    public static FSharpList<FSharpList<int>> do_checks(Posn psn)
    {
      var psncol = psn.PlayerToPlay.prIsWhite;
      var kingid = psncol ? 4 : 20;
      Piece kingpc = psn.Pcs[kingid];
      var kingsq = kingpc.Sq;
      var check0 = CollectLeaperAttackers(psn, psncol, enmName.Pawn, psncol ? Ref.attsPBto[kingsq] : Ref.attsPWto[kingsq], FSharpList<FSharpList<int>>.Empty);
      var check1 = CollectLeaperAttackers(psn, psncol, enmName.Knight, Ref.movsN[kingsq], FSharpList<FSharpList<int>>.Empty);
      var check2 = CollectSliderAttackers(psn, psncol, enmName.Bishop, Ref.raysB[kingsq].Head, Ref.raysB[kingsq].Tail, FSharpList<int>.Empty, FSharpList<FSharpList<int>>.Empty);
      var check3 = CollectSliderAttackers(psn, psncol, enmName.Rook, Ref.raysR[kingsq].Head, Ref.raysR[kingsq].Tail, FSharpList<int>.Empty, FSharpList<FSharpList<int>>.Empty);
      return ListModule.Append(check0, ListModule.Append(check1, ListModule.Append(check2, check3)));
    }

    /// <summary>
    /// Returns false when any entry whose length is not 1 begins with ord, and true otherwise,
    /// including for an empty list. For a slider entry [a, b, c], ord = a gives false while ord = b
    /// gives true; single-square entries never match.
    /// </summary>
    internal static bool NoCheckLineStartsAt<T>(T ord, FSharpList<FSharpList<T>> il)
    {
      while (true)
      {
        if (il.IsEmpty)
          return true;

        if ((il.Head.Length != 1) && LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(il.Head.Head, ord))
          return false;

        il = il.Tail;
      }
    }

    /// <summary>
    /// King steps are first filtered by the checks list through KingMayEvadeTo. The square must
    /// then be empty or hold an enemy non-king.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    public static List<Move> gen_evasions_K(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 8;
      var psncol = pr.prIsWhite;
      var kingid = psncol ? 4 : 20;
      var kingord = psn.Pcs[kingid].Sq;
      // The closure captures checks and _ans, and Iterate passes each king step in movsK to its
      // Invoke.
      var capOK = new Move_gen.EvasionKingClosure(psn, checks, _ans, psncol, kingid, kingord);
      var ml = Ref.movsK[kingord];
      ListModule.Iterate<int>(capOK, ml);
      return _ans;
    }

    /// <summary>
    /// Only checks.Head, the first checking entry, goes to AddPawnEvasions, so checks must be
    /// non-empty; FSharpList.Head throws on an empty list. gen_evasions_pr calls this only when
    /// checks has fewer than two entries.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    public static List<Move> gen_evasions_P(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 8;
      var psncol = pr.prIsWhite;
      var kingid = psncol ? 4 : 20;
      var kingord = psn.Pcs[kingid].Sq;
      AddPawnEvasions(psn, _ans, psncol, checks.Head);
      return _ans;
    }

    /// <summary>
    /// Works as gen_evasions_P does, but AddKnightEvasions handles the first checking entry.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    public static List<Move> gen_evasions_N(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 8;
      var psncol = pr.prIsWhite;
      var kingid = psncol ? 4 : 20;
      var kingord = psn.Pcs[kingid].Sq;
      AddKnightEvasions(psn, _ans, psncol, checks.Head);
      return _ans;
    }

    /// <summary>
    /// Walks il, a list of squares, to its first occupied square and stops there. If that square
    /// holds a bishop or queen of the king's colour, that piece gets a Standard move to ordl.Head,
    /// capturing whatever Sqs holds there, or -1 when that square is empty. Any other piece, or
    /// reaching the end of il, adds nothing. il must be non-empty, because its Head is read first.
    /// </summary>
    internal static void AddBishopEvasionBlocks(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> ordl, FSharpList<int> il)
    {
      while (true)
      {
        int bid = psn.Sqs[il.Head];
        if (bid != -1)
        {
          if ((psn.Pcs[bid].pcIsWhite == kingcol) && ((psn.Pcs[bid].Name == enmName.Bishop) || (psn.Pcs[bid].Name == enmName.Queen)))
          {
            ans.Add(psn.CreateMove(oMoveName.Standard, bid, il.Head, ordl.Head, psn.Sqs[ordl.Head], 0));
          }

          return;
        }

        if (il.Tail.IsEmpty)
          return;

        il = il.Tail;
      }
    }

    /// <summary>
    /// Works as gen_evasions_P does, with AddBishopEvasions handling the first checking entry.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    public static List<Move> gen_evasions_B(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 8;
      var psncol = pr.prIsWhite;
      var kingid = psncol ? 4 : 20;
      var kingord = psn.Pcs[kingid].Sq;
      AddBishopEvasions(psn, _ans, psncol, checks.Head);
      return _ans;
    }

    /// <summary>
    /// Uses the same walk as AddBishopEvasionBlocks, but the piece found must be a rook or queen of
    /// the king's colour.
    /// </summary>
    internal static void AddRookEvasionBlocks(Posn psn, List<Move> ans, bool kingcol, FSharpList<int> ordl, FSharpList<int> il)
    {
      while (true)
      {
        int bid = psn.Sqs[il.Head];
        if (bid != -1)
        {
          if ((psn.Pcs[bid].pcIsWhite == kingcol) && ((psn.Pcs[bid].Name == enmName.Rook) || (psn.Pcs[bid].Name == enmName.Queen)))
          {
            ans.Add(psn.CreateMove(oMoveName.Standard, bid, il.Head, ordl.Head, psn.Sqs[ordl.Head], 0));
          }

          return;
        }

        if (il.Tail.IsEmpty)
          return;

        il = il.Tail;
      }
    }

    /// <summary>
    /// Works as gen_evasions_P does, with AddRookEvasions handling the first checking entry.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    public static List<Move> gen_evasions_R(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 8;
      var psncol = pr.prIsWhite;
      var kingid = psncol ? 4 : 20;
      var kingord = psn.Pcs[kingid].Sq;
      AddRookEvasions(psn, _ans, psncol, checks.Head);
      return _ans;
    }

    /// <summary>
    /// Combines evasions. King steps are always included; moves by other pieces are added only when
    /// there is a single checking entry, because against two checkers only a king move can help.
    /// checks is expected to be non-empty, since the piece generators read its Head.
    /// </summary>
    [CompilationArgumentCounts(new int[]{ 1, 1, 1 })]
    public static List<Move> gen_evasions_pr(Player pr, Posn psn, FSharpList<FSharpList<int>> checks)
    {
      List<Move> _ans = new List<Move>();
      _ans.Capacity = 40;
      var psncol = pr.prIsWhite;
      var kingid = psncol ? 4 : 20;
      var kingord = psn.Pcs[kingid].Sq;
      _ans.AddRange(gen_evasions_K(pr, psn, checks));
      if (checks.Length < 2)
      {
        _ans.AddRange(gen_evasions_P(pr, psn, checks));
        _ans.AddRange(gen_evasions_N(pr, psn, checks));
        _ans.AddRange(gen_evasions_B(pr, psn, checks));
        _ans.AddRange(gen_evasions_R(pr, psn, checks));
      }

      return _ans;
    }

    /// <summary>
    /// Mirrors HasLegalMoveFrom with the results swapped: it returns false at the first accepted
    /// move (after Undo) and true when no move from i onward is accepted.
    /// </summary>
    internal static bool HasNoLegalMoveFrom(Posn psn, List<Move> mvl, int i)
    {
      while (true)
      {
        if (i != mvl.Count)
        {
          var mv = mvl[i];
          if (Move_do.DoMoveOK(mv, psn))
          {
            Move_do.Undo(mv, psn);
            return false;
          }
          else
          {
            i = i + 1;
          }

        }
        else
        {
          return true;
        }

      }
    }

    /// <summary>
    /// Closure for ListModule.Iterate. Each square passed to Invoke becomes a Standard capture from
    /// pcsqord through AddEnemyCapture when it holds an enemy non-king. ans is the caller's own
    /// list, so moves land in the list the caller returns. Invoke returns null, which is the F#
    /// unit value.
    /// </summary>
    [System.Serializable]internal class StandardAppender : FSharpFunc<int, Unit>
    {
      public int pcid;
      public Posn psn;
      public List<Move> ans;
      public bool pccol;
      public int pcsqord;
      internal StandardAppender(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
      {
        this.pcid = pcid;
        this.psn = psn;
        this.ans = ans;
        this.pccol = pccol;
        this.pcsqord = pcsqord;
      }

      public override Unit Invoke(int ord)
      {
        Move_gen.AddEnemyCapture(pcid, psn, ans, pccol, pcsqord, ord, oMoveName.Standard);
        return null;
      }

    }

    /// <summary>
    /// Closure used for knight and king steps. It adds a Standard move when the square is empty
    /// (captured id -1) or holds an enemy non-king; friendly pieces and kings add nothing.
    /// </summary>
    [System.Serializable]internal class StandardTargetFilter : FSharpFunc<int, Unit>
    {
      public int pcid;
      public Posn psn;
      public List<Move> ans;
      public bool pccol;
      public int pcsqord;
      internal StandardTargetFilter(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
      {
        this.pcid = pcid;
        this.psn = psn;
        this.ans = ans;
        this.pccol = pccol;
        this.pcsqord = pcsqord;
      }

      public override Unit Invoke(int ord)
      {
        var bid = psn.Sqs[ord];
        if ((bid == -1) || ((psn.Pcs[bid].pcIsWhite != pccol) && (psn.Pcs[bid].Name != enmName.King)))
        {
          ans.Add(psn.CreateMove(oMoveName.Standard, pcid, pcsqord, ord, bid, 0));
          return null;
        }
        else
        {
          return null;
        }

      }

    }

    /// <summary>
    /// Two-argument closure that passes both the square and the move type to AddEnemyCaptureOfKind,
    /// so the caller chooses the move kind for each capture.
    /// </summary>
    [System.Serializable]internal class TypedCaptureClosure : OptimizedClosures.FSharpFunc<int, oMoveName, Unit>
    {
      public int pcid;
      public Posn psn;
      public List<Move> ans;
      public bool pccol;
      public int pcsqord;
      internal TypedCaptureClosure(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
      {
        this.pcid = pcid;
        this.psn = psn;
        this.ans = ans;
        this.pccol = pccol;
        this.pcsqord = pcsqord;
      }

      public override Unit Invoke(int ord, oMoveName typ)
      {
        Move_gen.AddEnemyCaptureOfKind(pcid, psn, ans, pccol, pcsqord, ord, typ);
        return null;
      }

    }

    /// <summary>
    /// One-argument form of TypedCaptureClosure, with the move type fixed at Standard.
    /// </summary>
    [System.Serializable]internal class CaptureClosure : FSharpFunc<int, Unit>
    {
      public int pcid;
      public Posn psn;
      public List<Move> ans;
      public bool pccol;
      public int pcsqord;
      internal CaptureClosure(int pcid, Posn psn, List<Move> ans, bool pccol, int pcsqord)
      {
        this.pcid = pcid;
        this.psn = psn;
        this.ans = ans;
        this.pccol = pccol;
        this.pcsqord = pcsqord;
      }

      public override Unit Invoke(int ord)
      {
        Move_gen.AddEnemyCaptureOfKind(pcid, psn, ans, pccol, pcsqord, ord, oMoveName.Standard);
        return null;
      }

    }

    /// <summary>
    /// Two-argument closure for non-captures. AddIfEmpty adds a move of the caller's type only when
    /// the square is empty, so no colour field is needed.
    /// </summary>
    [System.Serializable]internal class TypedEmptyClosure : OptimizedClosures.FSharpFunc<int, oMoveName, Unit>
    {
      public int pcid;
      public Posn psn;
      public List<Move> ans;
      public int pcsqord;
      internal TypedEmptyClosure(int pcid, Posn psn, List<Move> ans, int pcsqord)
      {
        this.pcid = pcid;
        this.psn = psn;
        this.ans = ans;
        this.pcsqord = pcsqord;
      }

      public override Unit Invoke(int ord, oMoveName typ)
      {
        Move_gen.AddIfEmpty(pcid, psn, ans, pcsqord, ord, typ);
        return null;
      }

    }

    /// <summary>
    /// Closure over the king: kingid and kingord give the moving piece and its from-square, and
    /// checks is the list passed to gen_evasions_K.
    /// </summary>
    [System.Serializable]internal class EvasionKingClosure : FSharpFunc<int, Unit>
    {
      public Posn psn;
      public FSharpList<FSharpList<int>> checks;
      public List<Move> ans;
      public bool kingcol;
      public int kingid;
      public int kingord;
      internal EvasionKingClosure(Posn psn, FSharpList<FSharpList<int>> checks, List<Move> ans, bool kingcol, int kingid, int kingord)
      {
        this.psn = psn;
        this.checks = checks;
        this.ans = ans;
        this.kingcol = kingcol;
        this.kingid = kingid;
        this.kingord = kingord;
      }

      /// <summary>
      /// The KingMayEvadeTo test over checks runs before any occupancy test, so a square rejected
      /// there is never considered.
      /// </summary>
      public override Unit Invoke(int ord)
      {
        if (Move_gen.KingMayEvadeTo(checks, ord))
        {
          var bid = psn.Sqs[ord];
          if ((bid == -1) || ((psn.Pcs[bid].pcIsWhite != kingcol) && (psn.Pcs[bid].Name != enmName.King)))
          {
            ans.Add(psn.CreateMove(oMoveName.Standard, kingid, kingord, ord, bid, 0));
            return null;
          }
          else
          {
            return null;
          }

        }
        else
        {
          return null;
        }

      }

    }

  }

}
