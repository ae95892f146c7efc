using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using App.Support;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
  /// <summary>
  /// Piece kinds in value order: Pawn 0 ... King 5; Null marks no piece.
  /// </summary>
  public enum enmName
  {
    Pawn = 0,
    Bishop = 1,
    Knight = 2,
    Rook = 3,
    Queen = 4,
    King = 5,
    Null = 6,
  }

  /// <summary>
  /// Piece ids index Posn.Pcs: white 0..15, black 16..31, each the piece's home square for white
  /// and 16 + file for black (kings 4 and 20, queens 3 and 19, pawns 8..15 and 24..31).
  /// </summary>
  public enum enmID
  {
    Null = -1,
    WRookA, WKnightB, WBishopC, WQueen, WKing, WBishopF, WKnightG, WRookH,
    WPawnA, WPawnB, WPawnC, WPawnD, WPawnE, WPawnF, WPawnG, WPawnH,
    BRookA, BKnightB, BBishopC, BQueen, BKing, BBishopF, BKnightG, BRookH,
    BPawnA, BPawnB, BPawnC, BPawnD, BPawnE, BPawnF, BPawnG, BPawnH,
  }

  /// <summary>
  /// A union whose cases carry no fields: each case is a shared instance, and equality, hashing
  /// and ordering look only at the tag (the case's position in the declaration) and the type.
  /// </summary>
  [Serializable]
  public abstract class TagUnion<T> : IEquatable<T>, IStructuralEquatable, IComparable<T>, IComparable, IStructuralComparable
    where T : TagUnion<T>
  {
    internal readonly int _tag;

    internal TagUnion(int _tag) => this._tag = _tag;

    public int Tag => this._tag;
    public int CompareTo(T obj) => obj == null ? 1 : this._tag.CompareTo(obj._tag);
    public int CompareTo(object obj) => this.CompareTo((T) obj);
    public int CompareTo(object obj, IComparer comp) => this.CompareTo((T) obj);
    public int GetHashCode(IEqualityComparer comp) => this._tag;
    public sealed override int GetHashCode() => this._tag;
    public bool Equals(object obj, IEqualityComparer comp) => this.Equals(obj as T);
    public bool Equals(T obj) => obj != null && this._tag == obj._tag;
    public sealed override bool Equals(object obj) => this.Equals(obj as T);
  }

  /// <summary>
  /// The kind of a move.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class oMoveName : TagUnion<oMoveName>
  {
    internal static readonly oMoveName _unique_Standard = new oMoveName(0);
    internal static readonly oMoveName _unique_CastleKingSide = new oMoveName(1);
    internal static readonly oMoveName _unique_CastleQueenSide = new oMoveName(2);
    internal static readonly oMoveName _unique_EnPassent = new oMoveName(3);
    internal static readonly oMoveName _unique_PawnPromotionQueen = new oMoveName(4);
    internal static readonly oMoveName _unique_PawnPromotionRook = new oMoveName(5);
    internal static readonly oMoveName _unique_PawnPromotionBishop = new oMoveName(6);
    internal static readonly oMoveName _unique_PawnPromotionKnight = new oMoveName(7);
    internal static readonly oMoveName _unique_NullMove = new oMoveName(8);

    internal oMoveName(int _tag) : base(_tag) { }

    public static oMoveName Standard { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Standard; }
    public bool IsStandard => this.Tag == 0;
    public static oMoveName CastleKingSide { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_CastleKingSide; }
    public bool IsCastleKingSide => this.Tag == 1;
    public static oMoveName CastleQueenSide { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_CastleQueenSide; }
    public bool IsCastleQueenSide => this.Tag == 2;
    public static oMoveName EnPassent { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_EnPassent; }
    public bool IsEnPassent => this.Tag == 3;
    public static oMoveName PawnPromotionQueen { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get => _unique_PawnPromotionQueen; }
    public bool IsPawnPromotionQueen => this.Tag == 4;
    public static oMoveName PawnPromotionRook { [CompilationMapping(SourceConstructFlags.UnionCase, 5)] get => _unique_PawnPromotionRook; }
    public bool IsPawnPromotionRook => this.Tag == 5;
    public static oMoveName PawnPromotionBishop { [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get => _unique_PawnPromotionBishop; }
    public bool IsPawnPromotionBishop => this.Tag == 6;
    public static oMoveName PawnPromotionKnight { [CompilationMapping(SourceConstructFlags.UnionCase, 7)] get => _unique_PawnPromotionKnight; }
    public bool IsPawnPromotionKnight => this.Tag == 7;
    public static oMoveName NullMove { [CompilationMapping(SourceConstructFlags.UnionCase, 8)] get => _unique_NullMove; }
    public bool IsNullMove => this.Tag == 8;
    public override string ToString() => new[] { "Standard", "CastleKingSide", "CastleQueenSide", "EnPassent", "PawnPromotionQueen", "PawnPromotionRook", "PawnPromotionBishop", "PawnPromotionKnight", "NullMove" }[this._tag];
  }

  /// <summary>
  /// Which moves a move picker generates: all, captures only, or check evasions.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class MpGenType : TagUnion<MpGenType>
  {
    internal static readonly MpGenType _unique_GenAll = new MpGenType(0);
    internal static readonly MpGenType _unique_GenCaptures = new MpGenType(1);
    internal static readonly MpGenType _unique_GenEvasions = new MpGenType(2);

    internal MpGenType(int _tag) : base(_tag) { }

    public static MpGenType GenAll { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_GenAll; }
    public bool IsGenAll => this.Tag == 0;
    public static MpGenType GenCaptures { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_GenCaptures; }
    public bool IsGenCaptures => this.Tag == 1;
    public static MpGenType GenEvasions { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_GenEvasions; }
    public bool IsGenEvasions => this.Tag == 2;
    public override string ToString() => new[] { "GenAll", "GenCaptures", "GenEvasions" }[this._tag];
  }

  /// <summary>
  /// The stage a move picker has finished; Start until the hash move is placed.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class MpState : TagUnion<MpState>
  {
    internal static readonly MpState _unique_Start = new MpState(0);
    internal static readonly MpState _unique_DoneHash = new MpState(1);
    internal static readonly MpState _unique_DoneGoodCaptures = new MpState(2);
    internal static readonly MpState _unique_DoneBadCaptures = new MpState(3);
    internal static readonly MpState _unique_DoneKillA = new MpState(4);
    internal static readonly MpState _unique_DoneKillB = new MpState(5);
    internal static readonly MpState _unique_DoneAll = new MpState(6);

    internal MpState(int _tag) : base(_tag) { }

    public static MpState Start { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Start; }
    public bool IsStart => this.Tag == 0;
    public static MpState DoneHash { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_DoneHash; }
    public bool IsDoneHash => this.Tag == 1;
    public static MpState DoneGoodCaptures { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_DoneGoodCaptures; }
    public bool IsDoneGoodCaptures => this.Tag == 2;
    public static MpState DoneBadCaptures { [CompilationMapping(SourceConstructFlags.UnionCase, 3)] get => _unique_DoneBadCaptures; }
    public bool IsDoneBadCaptures => this.Tag == 3;
    public static MpState DoneKillA { [CompilationMapping(SourceConstructFlags.UnionCase, 4)] get => _unique_DoneKillA; }
    public bool IsDoneKillA => this.Tag == 4;
    public static MpState DoneKillB { [CompilationMapping(SourceConstructFlags.UnionCase, 5)] get => _unique_DoneKillB; }
    public bool IsDoneKillB => this.Tag == 5;
    public static MpState DoneAll { [CompilationMapping(SourceConstructFlags.UnionCase, 6)] get => _unique_DoneAll; }
    public bool IsDoneAll => this.Tag == 6;
    public override string ToString() => new[] { "Start", "DoneHash", "DoneGoodCaptures", "DoneBadCaptures", "DoneKillA", "DoneKillB", "DoneAll" }[this._tag];
  }

  /// <summary>
  /// The stage of the game, as Eval weighs it.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class oStage : TagUnion<oStage>
  {
    internal static readonly oStage _unique_Opening = new oStage(0);
    internal static readonly oStage _unique_Middle = new oStage(1);
    internal static readonly oStage _unique_End = new oStage(2);

    internal oStage(int _tag) : base(_tag) { }

    public static oStage Opening { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Opening; }
    public bool IsOpening => this.Tag == 0;
    public static oStage Middle { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_Middle; }
    public bool IsMiddle => this.Tag == 1;
    public static oStage End { [CompilationMapping(SourceConstructFlags.UnionCase, 2)] get => _unique_End; }
    public bool IsEnd => this.Tag == 2;
    public override string ToString() => new[] { "Opening", "Middle", "End" }[this._tag];
  }

  /// <summary>
  /// Who chooses a player's moves.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class oIntellegence : TagUnion<oIntellegence>
  {
    internal static readonly oIntellegence _unique_Human = new oIntellegence(0);
    internal static readonly oIntellegence _unique_Computer = new oIntellegence(1);

    internal oIntellegence(int _tag) : base(_tag) { }

    public static oIntellegence Human { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_Human; }
    public bool IsHuman => this.Tag == 0;
    public static oIntellegence Computer { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_Computer; }
    public bool IsComputer => this.Tag == 1;
    public override string ToString() => new[] { "Human", "Computer" }[this._tag];
  }

  /// <summary>
  /// Which side is drawn at the bottom of the board.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public sealed class oOrientation : TagUnion<oOrientation>
  {
    internal static readonly oOrientation _unique_OriWhite = new oOrientation(0);
    internal static readonly oOrientation _unique_OriBlack = new oOrientation(1);

    internal oOrientation(int _tag) : base(_tag) { }

    public static oOrientation OriWhite { [CompilationMapping(SourceConstructFlags.UnionCase, 0)] get => _unique_OriWhite; }
    public bool IsOriWhite => this.Tag == 0;
    public static oOrientation OriBlack { [CompilationMapping(SourceConstructFlags.UnionCase, 1)] get => _unique_OriBlack; }
    public bool IsOriBlack => this.Tag == 1;
    public override string ToString() => new[] { "OriWhite", "OriBlack" }[this._tag];
  }
  /// <summary>
  /// A piece: its kind, its square (-1 once captured), colour, the turn of its last move, how many
  /// moves it has made, whether it is a promoted pawn, and its id. Never changed: replaced.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Piece : IStructuralEquatable
  {
    public enmName Name { get; }
    public int Sq { get; }
    public bool pcIsWhite { get; }
    public int LastMoveTurnNo { get; }
    public int NoOfMoves { get; }
    public bool IsPromoted { get; }
    public enmID Id { get; }

    public Piece(enmName name, int sq, bool pcIsWhite, int lastMoveTurnNo, int noOfMoves, bool isPromoted, enmID id)
    {
      this.Name = name;
      this.Sq = sq;
      this.pcIsWhite = pcIsWhite;
      this.LastMoveTurnNo = lastMoveTurnNo;
      this.NoOfMoves = noOfMoves;
      this.IsPromoted = isPromoted;
      this.Id = id;
    }

    public static Piece create(enmName name, int sq, bool pcIsWhite, int lastMoveTurnNo, int noOfMoves, bool isPromoted, enmID id) =>
      new Piece(name, sq, pcIsWhite, lastMoveTurnNo, noOfMoves, isPromoted, id);

    public bool Equals(object obj, IEqualityComparer comp) =>
      obj is Piece p && p.Name == this.Name && p.Sq == this.Sq && p.pcIsWhite == this.pcIsWhite
      && p.LastMoveTurnNo == this.LastMoveTurnNo && p.NoOfMoves == this.NoOfMoves && p.IsPromoted == this.IsPromoted && p.Id == this.Id;

    public int GetHashCode(IEqualityComparer comp) => ((int) this.Id << 6) + this.Sq;
  }

  /// <summary>
  /// A move: piece id, from and to squares, captured piece id (-1 for none), kind, and what Undo
  /// needs to restore (the piece's last move turn, the hash pair and score cache before it). The
  /// hash pair after the move and the repetition mark are filled in when it is played.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Move
  {
    public int mvPiece { get; }
    public int From { get; }
    public int To { get; }
    public int mvCapturedPiece { get; }
    public oMoveName mvName { get; }
    public int pcLastMoveTurnNo { get; set; }
    public int Score { get; }
    public ulong HashCodeA { get; set; }
    public ulong HashCodeB { get; set; }
    public ulong HashCodeC { get; }
    public ulong HashCodeD { get; }
    public TimeSpan MoveTime { get; }
    public bool IsThreeMoveRepetition { get; set; }
    public int MateScore { get; }
    public int OppPly { get; }

    public Move(int mvPiece, int from, int to, int mvCapturedPiece, oMoveName mvName, int pcLastMoveTurnNo, int score,
      ulong hashCodeA, ulong hashCodeB, ulong hashCodeC, ulong hashCodeD, TimeSpan moveTime, bool isThreeMoveRepetition,
      int mateScore, int oppPly)
    {
      this.mvPiece = mvPiece;
      this.From = from;
      this.To = to;
      this.mvCapturedPiece = mvCapturedPiece;
      this.mvName = mvName;
      this.pcLastMoveTurnNo = pcLastMoveTurnNo;
      this.Score = score;
      this.HashCodeA = hashCodeA;
      this.HashCodeB = hashCodeB;
      this.HashCodeC = hashCodeC;
      this.HashCodeD = hashCodeD;
      this.MoveTime = moveTime;
      this.IsThreeMoveRepetition = isThreeMoveRepetition;
      this.MateScore = mateScore;
      this.OppPly = oppPly;
    }

    public static Move create(int mvPiece, int from, int to, int mvCapturedPiece, oMoveName mvName, int pcLastMoveTurnNo,
      int score, ulong hashCodeA, ulong hashCodeB, ulong hashCodeC, ulong hashCodeD, TimeSpan moveTime,
      bool isThreeMoveRepetition, int mateScore, int oppPly) =>
      new Move(mvPiece, from, to, mvCapturedPiece, mvName, pcLastMoveTurnNo, score, hashCodeA, hashCodeB, hashCodeC,
        hashCodeD, moveTime, isThreeMoveRepetition, mateScore, oppPly);

    public static Move copy(Move mv) =>
      new Move(mv.mvPiece, mv.From, mv.To, mv.mvCapturedPiece, mv.mvName, mv.pcLastMoveTurnNo, mv.Score, mv.HashCodeA,
        mv.HashCodeB, mv.HashCodeC, mv.HashCodeD, mv.MoveTime, mv.IsThreeMoveRepetition, mv.MateScore, mv.OppPly);

    /// <summary>
    /// A capture (en passant included) or a promotion.
    /// </summary>
    public bool isTactical() =>
      this.mvCapturedPiece != -1 || this.mvName.IsPawnPromotionQueen || this.mvName.IsPawnPromotionRook
      || this.mvName.IsPawnPromotionBishop || this.mvName.IsPawnPromotionKnight;
  }

  /// <summary>
  /// A player's clock: time used on earlier turns, when the current turn started, and whether it
  /// is running (IsRunning).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class PlayerClock
  {
    public TimeSpan TimeElapsed { get; set; }
    public DateTime StartTime { get; set; }
    public bool IsRunning { get; set; }
    public bool Flag4 { get; set; }

    public PlayerClock(TimeSpan timeElapsed, DateTime startTime, bool isRunning, bool flag4)
    {
      this.TimeElapsed = timeElapsed;
      this.StartTime = startTime;
      this.IsRunning = isRunning;
      this.Flag4 = flag4;
    }

    /// <summary>
    /// The time used so far, the running turn included.
    /// </summary>
    public TimeSpan TimeElapsedDisplay => this.IsRunning ? this.TimeElapsed + (DateTime.Now - this.StartTime) : this.TimeElapsed;
  }

  /// <summary>
  /// One side of the game. There is one instance per colour (Attack.PlayerWhite and PlayerBlack).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Player
  {
    public bool prIsWhite { get; }
    public oIntellegence Intellegence { get; set; }
    public PlayerClock Clock { get; }
    public Thread CurrentThread { get; set; }
    public TimeSpan CurrentMaxSearchTime { get; set; }
    /// <summary>
    /// The side's key, mixed into a position's hash pair by the transposition table so that the
    /// same pieces with the other side to move are another entry.
    /// </summary>
    public ulong CurrentPositionHash { get; }

    public Player(bool prIsWhite, oIntellegence intellegence, PlayerClock clock, Thread currentThread,
      TimeSpan currentMaxSearchTime, ulong currentPositionHash)
    {
      this.prIsWhite = prIsWhite;
      this.Intellegence = intellegence;
      this.Clock = clock;
      this.CurrentThread = currentThread;
      this.CurrentMaxSearchTime = currentMaxSearchTime;
      this.CurrentPositionHash = currentPositionHash;
    }

    public static Player white() => new Player(true, oIntellegence.Human, new PlayerClock(TimeSpan.Zero, DateTime.Now, false, false), null, TimeSpan.FromSeconds(10.0), 0UL);

    public static Player black() => new Player(false, oIntellegence.Human, new PlayerClock(TimeSpan.Zero, DateTime.Now, false, false), null, TimeSpan.FromSeconds(10.0), 0x9E3779B97F4A7C15UL);
  }

  /// <summary>
  /// A position: the piece id on each square (-1 empty), the pieces by id, the hash pair, the
  /// turn, castled flags, piece counts, the moves played and their text, the side to move and
  /// the cached score (-1 for none).
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Posn
  {
    public int[] Sqs { get; }
    public Piece[] Pcs { get; }
    public ulong Hca { get; set; }
    public ulong Hcb { get; set; }
    public int Trn { get; set; }
    public bool Bcas { get; set; }
    public bool Wcas { get; set; }
    public int Bct { get; set; }
    public int Wct { get; set; }
    public List<Move> Mhst { get; }
    public List<string> MhstStr { get; }
    public Player PlayerToPlay { get; set; }
    public int Scr { get; set; }

    public Posn(int[] sqs, Piece[] pcs, ulong hca, ulong hcb, int trn, bool bcas, bool wcas, int bct, int wct,
      List<Move> mhst, List<string> mhstStr, Player playerToPlay, int scr)
    {
      this.Sqs = sqs;
      this.Pcs = pcs;
      this.Hca = hca;
      this.Hcb = hcb;
      this.Trn = trn;
      this.Bcas = bcas;
      this.Wcas = wcas;
      this.Bct = bct;
      this.Wct = wct;
      this.Mhst = mhst;
      this.MhstStr = mhstStr;
      this.PlayerToPlay = playerToPlay;
      this.Scr = scr;
    }

    public static Posn create(int[] sqs, Piece[] pcs, ulong hca, ulong hcb, int trn, bool bcas, bool wcas, int bct,
      int wct, List<Move> mhst, List<string> mhstStr, Player playerToPlay, int scr) =>
      new Posn(sqs, pcs, hca, hcb, trn, bcas, wcas, bct, wct, mhst, mhstStr, playerToPlay, scr);

    /// <summary>
    /// A new initial position, white to move.
    /// </summary>
    public static Posn start
    {
      get
      {
        Posn psn = Posn.create(ArrayModule.Create<int>(64, -1), new Piece[32], 0UL, 0UL, 0, false, false, 16, 16,
          new List<Move>(), new List<string>(), Attack.PlayerWhite, -1);
        var placer = new ComparisonHelpers.PiecePlacer(psn);
        for (int file = 0; file < 8; file++)
        {
          placer.Invoke(Tuple.Create(HomeKind(file), true, file, 0, (enmID) file));
          placer.Invoke(Tuple.Create(enmName.Pawn, true, file, 1, (enmID) (8 + file)));
          placer.Invoke(Tuple.Create(enmName.Pawn, false, file, 6, (enmID) (24 + file)));
          placer.Invoke(Tuple.Create(HomeKind(file), false, file, 7, (enmID) (16 + file)));
        }
        psn.SetHash();
        return psn;
      }
    }

    static readonly enmName[] homeKinds = { enmName.Rook, enmName.Knight, enmName.Bishop, enmName.Queen, enmName.King, enmName.Bishop, enmName.Knight, enmName.Rook, enmName.Pawn };

    /// <summary>
    /// The kind of the piece with this id in the initial position.
    /// </summary>
    internal static enmName HomeKind(int id) => homeKinds[(id & 15) < 8 ? id & 7 : 8];

    /// <summary>
    /// The hash pair of the pieces on the board, as RecordMove keeps it up to date.
    /// </summary>
    public void SetHash()
    {
      this.Hca = 0UL;
      this.Hcb = 0UL;
      foreach (Piece pc in this.Pcs)
      {
        if (pc.Sq != -1)
        {
          this.Hca ^= Move_do.GetHashCodeA((int) pc.Id, pc.Sq, pc);
          this.Hcb ^= Move_do.GetHashCodeB((int) pc.Id, pc.Sq, pc);
        }
      }
    }

    /// <summary>
    /// Counts each side's pieces on the board into Wct and Bct.
    /// </summary>
    public void SetMaterialCount()
    {
      this.Wct = 0;
      this.Bct = 0;
      foreach (Piece pc in this.Pcs)
      {
        if (pc.Sq != -1)
        {
          if (pc.pcIsWhite)
            this.Wct++;
          else
            this.Bct++;
        }
      }
    }

    /// <summary>
    /// A move in this position; it carries what Undo needs: the hash pair and the score cache as
    /// they are now (the piece's last move turn is filled in when the move is made).
    /// </summary>
    public Move CreateMove(oMoveName name, int pieceId, int from, int to, int capturedId, int score) =>
      Move.create(pieceId, from, to, capturedId, name, -1, score, 0UL, 0UL, this.Hca,
        this.Hcb, TimeSpan.Zero, false, 0, this.Scr);
  }

  /// <summary>
  /// The search of one position: the position searched, the depth reached and the nodes visited.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Anal
  {
    public Posn CurrentPosn { get; }
    public int CurrentSearchDepth { get; set; }
    public int PosSearched { get; set; }

    public Anal(Posn currentPosn, int currentSearchDepth, int posSearched)
    {
      this.CurrentPosn = currentPosn;
      this.CurrentSearchDepth = currentSearchDepth;
      this.PosSearched = posSearched;
    }
  }

  /// <summary>
  /// The thinking state: the current search, the best line so far, the depth range (mateFound
  /// drops to the depth of a mate found) and the stop flag.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class Anals
  {
    public Anal CurrentAnal { get; set; }
    public List<Move> BestLine { get; }
    public int MinDepth { get; set; }
    public int mateFound { get; set; }
    public FSharpRef<bool> imm { get; }

    public Anals(Anal currentAnal, List<Move> bestLine, int minDepth, int mateFound, FSharpRef<bool> imm)
    {
      this.CurrentAnal = currentAnal;
      this.BestLine = bestLine;
      this.MinDepth = minDepth;
      this.mateFound = mateFound;
      this.imm = imm;
    }

    /// <summary>
    /// True when the search must stop now.
    /// </summary>
    public bool getimm() => this.imm.contents;

    public void setimm(bool value) => ComparisonHelpers.UpdateAnalsFlag(this, value, null);
  }

  /// <summary>
  /// A move picker: the kind of moves, the stage reached, the moves handed out so far and the
  /// lists waiting for the later stages.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class MvsPoss
  {
    public MpGenType GenTyp { get; }
    public MpState State { get; set; }
    public List<Move> Mvs { get; }
    public List<Move> GoodCaps { get; }
    public List<Move> BadCaps { get; }
    public Move KillA { get; set; }
    public Move KillB { get; set; }
    public List<Move> Quiets { get; }
    public List<Move> Evasions { get; }

    public MvsPoss(MpGenType genTyp, MpState state, List<Move> mvs, List<Move> goodCaps, List<Move> badCaps, Move killA,
      Move killB, List<Move> quiets, List<Move> evasions)
    {
      this.GenTyp = genTyp;
      this.State = state;
      this.Mvs = mvs;
      this.GoodCaps = goodCaps;
      this.BadCaps = badCaps;
      this.KillA = killA;
      this.KillB = killB;
      this.Quiets = quiets;
      this.Evasions = evasions;
    }

    public static MvsPoss newtyp(MpGenType genTyp) =>
      new MvsPoss(genTyp, MpState.Start, new List<Move>(), new List<Move>(), new List<Move>(), Search.Move_Blank,
        Search.Move_Blank, new List<Move>(), new List<Move>());
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class search_current_t
  {
    public Posn CurrentPos { get; }
    public TimeSpan StartTime { get; }
    public int Field3 { get; }
    public ulong Field4 { get; }
    public double Cdepth { get; }
    public double NodesSrch { get; }
    public double BestSc { get; }

    public search_current_t(Posn currentPos, TimeSpan startTime, int field3, ulong field4, double cdepth, double nodesSrch, double bestSc)
    {
      this.CurrentPos = currentPos;
      this.StartTime = startTime;
      this.Field3 = field3;
      this.Field4 = field4;
      this.Cdepth = cdepth;
      this.NodesSrch = nodesSrch;
      this.BestSc = bestSc;
    }
  }

  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class search_info_t
  {
    public bool Field1 { get; }
    public bool Field2 { get; }
    public int SdepthMax { get; }
    public int SdepthCurrent { get; }
    public double TimeBase { get; }

    public search_info_t(bool field1, bool field2, int sdepthMax, int sdepthCurrent, double timeBase)
    {
      this.Field1 = field1;
      this.Field2 = field2;
      this.SdepthMax = sdepthMax;
      this.SdepthCurrent = sdepthCurrent;
      this.TimeBase = timeBase;
    }
  }

  /// <summary>
  /// The window's changeable settings: which side is drawn at the bottom.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class WbMut
  {
    public oOrientation Orientation { get; set; }

    public WbMut(oOrientation orientation) => this.Orientation = orientation;

    public static WbMut def() => new WbMut(oOrientation.OriWhite);
  }

  /// <summary>
  /// A transposition table entry: the position's hash pair, the depth searched, the score and its
  /// bound, the best move (move_number = from * 64 + to, with its kind), and whether the slot is
  /// blank.
  /// </summary>
  [Serializable]
  [CompilationMapping(SourceConstructFlags.RecordType)]
  public sealed class BestMove
  {
    public ulong HashA { get; }
    public ulong HashB { get; }
    public int Depth { get; }
    public int Score { get; }
    public oHashType HashType { get; }
    public int move_number { get; }
    public int own_passed_pawns { get; }
    public oMoveName move_name { get; }
    public bool IsBlank { get; }
    public int rep_count { get; }

    public BestMove(ulong hashA, ulong hashB, int depth, int score, oHashType hashType, int move_number,
      int own_passed_pawns, oMoveName move_name, bool isBlank, int rep_count)
    {
      this.HashA = hashA;
      this.HashB = hashB;
      this.Depth = depth;
      this.Score = score;
      this.HashType = hashType;
      this.move_number = move_number;
      this.own_passed_pawns = own_passed_pawns;
      this.move_name = move_name;
      this.IsBlank = isBlank;
      this.rep_count = rep_count;
    }

    public static BestMove create(ulong hashA, ulong hashB, int depth, int score, oHashType hashType, int move_number,
      int own_passed_pawns, oMoveName move_name, bool isBlank, int rep_count) =>
      new BestMove(hashA, hashB, depth, score, hashType, move_number, own_passed_pawns, move_name, isBlank, rep_count);
  }

  /// <summary>
  /// Module of the tests' imports; it holds nothing.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class Move_applied
  {
  }

  /// <summary>
  /// Module of the tests' imports; it holds nothing.
  /// </summary>
  [CompilationMapping(SourceConstructFlags.Module)]
  public static class GenType
  {
  }
}
