using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using App.Support;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    /// <summary>
    /// The game: its position, moves played, undone and redone, FEN in and out, saved games, the
    /// computer's thinking, the clocks and pause, and the events the window listens to. The values
    /// live in App.Support.WinBoardLog.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static partial class Funcs
    {
        /// <summary>
        /// The position of the game being played.
        /// </summary>
        public static Posn gm
        {
            get
            {
                return WinBoardLog.GamePosition;
            }
            set
            {
                WinBoardLog.GamePosition = value;
            }
        }

        public static WbMut wbmuts
        {
            get
            {
                return WinBoardLog.WbState;
            }
        }

        public static ListView lvwWinBoard
        {
            get
            {
                return WinBoardLog.WinBoardListView;
            }
        }

        public static ListView lvwWinBoard1
        {
            get
            {
                return WinBoardLog.LogListView;
            }
        }

        public static ColumnHeader colDir
        {
            get
            {
                return WinBoardLog.DirColumnHeader;
            }
        }

        public static ColumnHeader colMessage
        {
            get
            {
                return WinBoardLog.MessageColumnHeader;
            }
        }

        public static Form frmWinBoard
        {
            get
            {
                return WinBoardLog.WinBoardForm;
            }
        }

        /// <summary>
        /// The board position changed.
        /// </summary>
        public static FSharpEvent<Unit> eventBPC
        {
            get
            {
                return WinBoardLog.BoardPositionChanged;
            }
        }

        /// <summary>
        /// A message from the engine: what it is thinking, or that the game is over.
        /// </summary>
        public static FSharpEvent<string> eventMC
        {
            get
            {
                return WinBoardLog.MessageReceived;
            }
        }

        /// <summary>
        /// Thinking started or ended.
        /// </summary>
        public static FSharpEvent<Unit> eventTh
        {
            get
            {
                return WinBoardLog.ThinkingChanged;
            }
        }

        /// <summary>
        /// Play was paused.
        /// </summary>
        public static FSharpEvent<Unit> eventGP
        {
            get
            {
                return WinBoardLog.PlayPaused;
            }
        }

        /// <summary>
        /// Play was resumed.
        /// </summary>
        public static FSharpEvent<Unit> eventGR
        {
            get
            {
                return WinBoardLog.PlayResumed;
            }
        }

        public static FSharpFunc<Unit, Unit> triggerBoardPositionChanged
        {
            get
            {
                return new BoardPositionChangedTrigger();
            }
        }

        public static string SavedGameFile
        {
            get
            {
                return WinBoardLog.SavedGameFile;
            }
            set
            {
                WinBoardLog.SavedGameFile = value;
            }
        }

        public static bool IsPaused
        {
            get
            {
                return WinBoardLog.Paused;
            }
        }

        /// <summary>
        /// A search thread other than the caller's is running.
        /// </summary>
        public static bool IsThinking
        {
            get
            {
                Thread thread = WinBoardLog.ThinkingThread;
                return thread != null && thread != Thread.CurrentThread && thread.IsAlive;
            }
        }

        /// <summary>
        /// Held while the game's position changes or is drawn.
        /// </summary>
        public static object GameLock
        {
            get
            {
                return WinBoardLog.GameLock;
            }
        }

        /// <summary>
        /// The game started from the initial position, so the opening book applies to it.
        /// </summary>
        public static bool StartedFromInitialPosition
        {
            get
            {
                return WinBoardLog.GameStartFEN == "";
            }
        }

        public static bool CanRedo
        {
            get
            {
                return WinBoardLog.RedoList.Count > 0;
            }
        }

        /// <summary>
        /// A FEN that cannot be read; data0 says why.
        /// </summary>
        [Serializable]
        [CompilationMapping(SourceConstructFlags.Exception)]
        public class FENValidationException : Exception
        {
            public readonly string data0;

            public FENValidationException(string data0) : base(data0)
            {
                this.data0 = data0;
            }
        }

        [Serializable]
        internal class BoardPositionChangedTrigger : FSharpFunc<Unit, Unit>
        {
            public override Unit Invoke(Unit unitVar0)
            {
                Funcs.eventBPC.Trigger(null);
                return null;
            }
        }

        /// <summary>
        /// Sets up the initial position.
        /// </summary>
        public static void CreateBoard()
        {
            New_Internal("");
        }

        /// <summary>
        /// Starts a game from the initial position ("") or from a FEN, with the clocks at zero and
        /// nothing to redo.
        /// </summary>
        public static void New_Internal(string fen)
        {
            Posn psn = fen == "" ? Posn.start : ReadFEN(fen);
            lock (WinBoardLog.GameLock)
            {
                gm = psn;
                WinBoardLog.GameStartFEN = fen;
                WinBoardLog.RedoList.Clear();
                foreach (Player player in new[] { Attack.PlayerWhite, Attack.PlayerBlack })
                {
                    player.Clock.TimeElapsed = TimeSpan.Zero;
                    player.Clock.IsRunning = false;
                }
                StartClock();
            }
        }

        static readonly string PieceLetters = "PBNRQK";

        /// <summary>
        /// Reads a FEN: placement, side to move, castling rights, en passant square, and the move
        /// counters. Pieces get the ids the engine expects: kings 4 and 20, queens 3 and 19, a rook,
        /// knight or bishop the id of the home piece it can stand for (rooks by corner, bishops by
        /// square colour), pawns 8 + file (24 + file); extra pieces take a free pawn id, promoted.
        /// </summary>
        public static Posn ReadFEN(string fen)
        {
            string[] fields = fen.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string[] ranks = fields.Length > 0 ? fields[0].Split('/') : new string[0];
            if (ranks.Length != 8)
                throw new FENValidationException("The board must have 8 ranks separated by '/'");
            Posn psn = Posn.create(ArrayModule.Create<int>(64, -1), new Piece[32], 0UL, 0UL, 0, false, false, 16, 16,
                new List<Move>(), new List<string>(), Attack.PlayerWhite, -1);
            var placed = new List<Tuple<enmName, bool, int>>();
            for (int r = 0; r < 8; r++)
            {
                int file = 0;
                foreach (char c in ranks[r])
                {
                    if (c >= '1' && c <= '8')
                    {
                        file += c - '0';
                        continue;
                    }
                    int kind = PieceLetters.IndexOf(char.ToUpper(c));
                    if (kind < 0)
                        throw new FENValidationException("Unknown piece '" + c + "'");
                    if (file > 7)
                        throw new FENValidationException("Rank " + (8 - r) + " has more than 8 squares");
                    if (kind == 0 && (r == 0 || r == 7))
                        throw new FENValidationException("A pawn cannot stand on rank " + (8 - r));
                    placed.Add(Tuple.Create((enmName) kind, char.IsUpper(c), ((7 - r) << 3) | file));
                    file++;
                }
                if (file != 8)
                    throw new FENValidationException("Rank " + (8 - r) + " does not have 8 squares");
            }
            // Kings, queens, rooks, bishops and knights first, so they take their home ids before
            // extra pieces take pawn ids; pawns last.
            foreach (var pc in System.Linq.Enumerable.OrderBy(placed, p => p.Item1 == enmName.Pawn))
            {
                int id = FreeId(psn, pc.Item1, pc.Item2, pc.Item3);
                if (id == -1)
                    throw new FENValidationException("Too many " + (pc.Item2 ? "white" : "black") + " pieces");
                bool promoted = (id & 15) >= 8 && pc.Item1 != enmName.Pawn;
                psn.Pcs[id] = Piece.create(pc.Item1, pc.Item3, pc.Item2, -1, 0, promoted, (enmID) id);
                psn.Sqs[pc.Item3] = id;
            }
            for (int id = 0; id < 32; id++)
            {
                if (psn.Pcs[id] == null)
                    psn.Pcs[id] = Piece.create(Posn.HomeKind(id), -1, id < 16, -1, 0, false, (enmID) id);
            }
            if (psn.Pcs[4].Sq == -1 || psn.Pcs[20].Sq == -1 || psn.Pcs[4].Name != enmName.King || psn.Pcs[20].Name != enmName.King)
                throw new FENValidationException("Each side must have one king");
            string side = fields.Length > 1 ? fields[1] : "w";
            if (side != "w" && side != "b")
                throw new FENValidationException("The side to move must be 'w' or 'b'");
            psn.PlayerToPlay = side == "w" ? Attack.PlayerWhite : Attack.PlayerBlack;
            int fullMove = 1;
            if (fields.Length > 5 && (!int.TryParse(fields[5], out fullMove) || fullMove < 1))
                throw new FENValidationException("The move number must be a number from 1");
            psn.Trn = (fullMove - 1) * 2 + (side == "w" ? 0 : 1);
            // Castling rights that are gone: the rook, or with both gone the king, counts as moved.
            string castling = fields.Length > 2 ? fields[2] : "-";
            foreach (char c in castling)
            {
                if ("KQkq-".IndexOf(c) < 0)
                    throw new FENValidationException("Castling rights must be made of K, Q, k, q or -");
            }
            MarkMovedUnless(psn, castling.Contains("K"), castling.Contains("Q"), 7, 0, 4);
            MarkMovedUnless(psn, castling.Contains("k"), castling.Contains("q"), 63, 56, 20);
            string ep = fields.Length > 3 ? fields[3] : "-";
            if (ep != "-")
            {
                int epsq = Array.IndexOf(Ref.f, ep);
                int victimSq = epsq + (side == "w" ? -8 : 8);
                if (epsq == -1 || Ref.ri[epsq] != (side == "w" ? 5 : 2) || psn.Sqs[victimSq] == -1)
                    throw new FENValidationException("Bad en passant square '" + ep + "'");
                // The pawn that just moved two squares: moved once, on the turn before this one.
                Piece victim = psn.Pcs[psn.Sqs[victimSq]];
                psn.Pcs[(int) victim.Id] = new Piece(victim.Name, victim.Sq, victim.pcIsWhite, psn.Trn - 1, 1, victim.IsPromoted, victim.Id);
            }
            psn.SetHash();
            psn.SetMaterialCount();
            return psn;
        }

        /// <summary>
        /// The id a piece read from a FEN takes, or -1 when none is free.
        /// </summary>
        static int FreeId(Posn psn, enmName kind, bool isWhite, int sq)
        {
            int baseId = isWhite ? 0 : 16;
            var candidates = new List<int>();
            switch (kind)
            {
                case enmName.King:
                    candidates.Add(4);
                    break;
                case enmName.Queen:
                    candidates.Add(3);
                    break;
                case enmName.Rook:
                    candidates.AddRange(Ref.fi[sq] < 4 ? new[] { 0, 7 } : new[] { 7, 0 });
                    break;
                case enmName.Knight:
                    candidates.AddRange(new[] { 1, 6 });
                    break;
                case enmName.Bishop:
                    // The c1 bishop (id 2) and the f8 bishop (id 21) go on dark squares.
                    bool dark = ((Ref.fi[sq] + Ref.ri[sq]) & 1) == 0;
                    candidates.Add(dark == isWhite ? 2 : 5);
                    break;
                case enmName.Pawn:
                    candidates.Add(8 + Ref.fi[sq]);
                    break;
            }
            if (kind != enmName.King)
            {
                for (int i = 8; i < 16; i++)
                    candidates.Add(i);
            }
            foreach (int c in candidates)
            {
                if (psn.Pcs[baseId + c] == null)
                    return baseId + c;
            }
            return -1;
        }

        static void MarkMovedUnless(Posn psn, bool kingSide, bool queenSide, int kingCorner, int queenCorner, int kingId)
        {
            foreach (Tuple<bool, int> right in new[] { Tuple.Create(kingSide, kingCorner), Tuple.Create(queenSide, queenCorner) })
            {
                int id = psn.Sqs[right.Item2];
                if (!right.Item1 && id != -1)
                {
                    Piece pc = psn.Pcs[id];
                    psn.Pcs[id] = new Piece(pc.Name, pc.Sq, pc.pcIsWhite, pc.LastMoveTurnNo, 1, pc.IsPromoted, pc.Id);
                }
            }
            if (!kingSide && !queenSide)
            {
                Piece king = psn.Pcs[kingId];
                psn.Pcs[kingId] = new Piece(king.Name, king.Sq, king.pcIsWhite, king.LastMoveTurnNo, Math.Max(1, king.NoOfMoves), king.IsPromoted, king.Id);
            }
        }

        /// <summary>
        /// The FEN of a position: what ReadFEN reads back as the same position.
        /// </summary>
        public static string GetFEN(Posn psn)
        {
            var sb = new StringBuilder();
            for (int rank = 7; rank >= 0; rank--)
            {
                int empty = 0;
                for (int file = 0; file < 8; file++)
                {
                    int id = psn.Sqs[(rank << 3) | file];
                    if (id == -1)
                    {
                        empty++;
                        continue;
                    }
                    if (empty > 0)
                        sb.Append(empty);
                    empty = 0;
                    char letter = PieceLetters[(int) psn.Pcs[id].Name];
                    sb.Append(psn.Pcs[id].pcIsWhite ? letter : char.ToLower(letter));
                }
                if (empty > 0)
                    sb.Append(empty);
                if (rank > 0)
                    sb.Append('/');
            }
            sb.Append(psn.PlayerToPlay.prIsWhite ? " w " : " b ");
            string castling = (Move_check.IsCastlingRightLost(psn, true, true, null) ? "" : "K")
                + (Move_check.IsCastlingRightLost(psn, false, true, null) ? "" : "Q")
                + (Move_check.IsCastlingRightLost(psn, true, false, null) ? "" : "k")
                + (Move_check.IsCastlingRightLost(psn, false, false, null) ? "" : "q");
            sb.Append(castling == "" ? "-" : castling);
            string ep = "-";
            foreach (Piece pc in psn.Pcs)
            {
                if (pc.Sq != -1 && pc.Name == enmName.Pawn && pc.NoOfMoves == 1 && pc.LastMoveTurnNo == psn.Trn - 1
                    && Ref.ri[pc.Sq] == (pc.pcIsWhite ? 3 : 4))
                    ep = Ref.f[pc.Sq + (pc.pcIsWhite ? -8 : 8)];
            }
            sb.Append(" " + ep + " " + HalfMoveClock(psn) + " " + (psn.Trn / 2 + 1));
            return sb.ToString();
        }

        /// <summary>
        /// Plies played since the last capture or pawn move.
        /// </summary>
        static int HalfMoveClock(Posn psn)
        {
            int n = 0;
            for (int i = psn.Mhst.Count - 1; i >= 0; i--)
            {
                Move mv = psn.Mhst[i];
                if (mv.isTactical() || psn.Pcs[mv.mvPiece].Name == enmName.Pawn)
                    break;
                n++;
            }
            return n;
        }

        /// <summary>
        /// A move's text in the move list, worked out before it is made: "e4", "Nf3", "exd5",
        /// "Nbd2", "R1e2", "O-O", "O-O-O", "e8=Q".
        /// </summary>
        public static string MoveText(Move mv, Posn psn)
        {
            if (mv.mvName.IsCastleKingSide)
                return "O-O";
            if (mv.mvName.IsCastleQueenSide)
                return "O-O-O";
            Piece pc = psn.Pcs[mv.mvPiece];
            string to = Ref.f[mv.To];
            string capture = mv.mvCapturedPiece != -1 ? "x" : "";
            if (pc.Name == enmName.Pawn)
            {
                string promotion = mv.mvName.IsPawnPromotionQueen ? "=Q" : mv.mvName.IsPawnPromotionRook ? "=R"
                    : mv.mvName.IsPawnPromotionBishop ? "=B" : mv.mvName.IsPawnPromotionKnight ? "=N" : "";
                return (capture == "" ? "" : Ref.f[mv.From].Substring(0, 1) + capture) + to + promotion;
            }
            bool sameFile = false, sameRank = false, other = false;
            for (int id = pc.pcIsWhite ? 0 : 16, last = id + 15; id <= last; id++)
            {
                Piece p = psn.Pcs[id];
                if (id == mv.mvPiece || p.Sq == -1 || p.Name != pc.Name)
                    continue;
                foreach (Move m in Move_gen.GenerateLegalMoves(id, psn))
                {
                    if (m.To == mv.To)
                    {
                        other = true;
                        sameFile |= Ref.fi[p.Sq] == Ref.fi[mv.From];
                        sameRank |= Ref.ri[p.Sq] == Ref.ri[mv.From];
                    }
                }
            }
            string from = !other ? "" : !sameFile ? Ref.f[mv.From].Substring(0, 1) : !sameRank ? Ref.f[mv.From].Substring(1) : Ref.f[mv.From];
            return PieceLetters[(int) pc.Name] + from + capture + to;
        }

        /// <summary>
        /// The legal move of the side to move that has this text, or null.
        /// </summary>
        public static Move FindMove(string text, Posn psn)
        {
            foreach (Move mv in Move_gen.GenerateLegalMovesPr(psn))
            {
                if (MoveText(mv, psn) == text)
                    return mv;
            }
            return null;
        }

        /// <summary>
        /// Plays a legal move on gm: its text goes to MhstStr, nothing is left to redo, the clocks
        /// change over; then the board is redrawn and, if the computer is to move, it thinks.
        /// </summary>
        public static void MakeAMove(Move move)
        {
            lock (WinBoardLog.GameLock)
            {
                string text = MoveText(move, gm);
                if (!Move_do.DoMoveOK(move, gm))
                    return;
                gm.MhstStr.Add(text);
                WinBoardLog.RedoList.Clear();
                StartClock();
            }
            eventBPC.Trigger(null);
            string over = GameOver();
            if (over != null)
                eventMC.Trigger(over);
            ResumePondering();
        }

        /// <summary>
        /// Why the game is over (mate, stalemate, repetition, fifty moves), or null.
        /// </summary>
        public static string GameOver()
        {
            lock (WinBoardLog.GameLock)
            {
                if (Move_gen.GenerateLegalMovesPr(gm).Count == 0)
                    return Move_gen.do_checks(gm).IsEmpty ? "Stalemate" : "Checkmate";
                if (gm.Mhst.Count > 0 && gm.Mhst[gm.Mhst.Count - 1].IsThreeMoveRepetition)
                    return "Draw by repetition";
                if (HalfMoveClock(gm) >= 100)
                    return "Draw by the fifty-move rule";
                return null;
            }
        }

        /// <summary>
        /// Takes back the last move; it can be redone.
        /// </summary>
        public static void UndoMove()
        {
            lock (WinBoardLog.GameLock)
            {
                if (gm.Mhst.Count == 0)
                    return;
                Move_do.Undo(gm.Mhst[gm.Mhst.Count - 1], gm);
                WinBoardLog.RedoList.Add(gm.MhstStr[gm.MhstStr.Count - 1]);
                gm.MhstStr.RemoveAt(gm.MhstStr.Count - 1);
                StartClock();
            }
        }

        /// <summary>
        /// Plays again the last move taken back.
        /// </summary>
        public static void RedoMove()
        {
            lock (WinBoardLog.GameLock)
            {
                List<string> redo = WinBoardLog.RedoList;
                if (redo.Count == 0)
                    return;
                string text = redo[redo.Count - 1];
                redo.RemoveAt(redo.Count - 1);
                PlayText(text);
                StartClock();
            }
        }

        /// <summary>
        /// Plays on gm the legal move with this text, with the text in MhstStr; false when there
        /// is none.
        /// </summary>
        static bool PlayText(string text)
        {
            Move mv = FindMove(text, gm);
            if (mv == null || !Move_do.DoMoveOK(mv, gm))
                return false;
            gm.MhstStr.Add(text);
            return true;
        }

        public static void UndoAllMoves()
        {
            while (gm.Mhst.Count > 0)
                UndoMove();
        }

        public static void RedoAllMoves()
        {
            while (CanRedo)
                RedoMove();
        }

        /// <summary>
        /// Saves the game: the FEN it started from on the first line, its moves on the second.
        /// </summary>
        public static void SaveGame(string fileName)
        {
            string start = WinBoardLog.GameStartFEN == "" ? GetFEN(Posn.start) : WinBoardLog.GameStartFEN;
            File.WriteAllLines(fileName, new[] { start, string.Join(" ", gm.MhstStr) });
        }

        /// <summary>
        /// Opens a game saved by SaveGame.
        /// </summary>
        public static void LoadGame(string fileName)
        {
            string[] lines = File.ReadAllLines(fileName);
            // A game saved from the initial position starts from it again, with the opening book.
            string start = lines.Length > 0 ? lines[0] : "";
            New_Internal(start == GetFEN(Posn.start) ? "" : start);
            string moves = lines.Length > 1 ? lines[1] : "";
            lock (WinBoardLog.GameLock)
            {
                foreach (string text in moves.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!PlayText(text))
                        throw new FENValidationException("Illegal move '" + text + "' in " + fileName);
                }
                StartClock();
            }
        }

        /// <summary>
        /// Saves the game to the file GameLoadGame reads at the next start.
        /// </summary>
        public static void GameSaveGame()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(WinBoardLog.SavedGameFile));
            SaveGame(WinBoardLog.SavedGameFile);
        }

        /// <summary>
        /// Loads the game saved at the last exit, or the initial position when there is none.
        /// </summary>
        public static void GameLoadGame()
        {
            if (File.Exists(WinBoardLog.SavedGameFile))
                LoadGame(WinBoardLog.SavedGameFile);
            else
                New_Internal("");
            eventBPC.Trigger(null);
        }

        /// <summary>
        /// Stops both clocks, then starts the side to move's unless play is paused.
        /// </summary>
        static void StartClock()
        {
            foreach (Player player in new[] { Attack.PlayerWhite, Attack.PlayerBlack })
            {
                PlayerClock clock = player.Clock;
                if (clock.IsRunning)
                {
                    clock.TimeElapsed += DateTime.Now - clock.StartTime;
                    clock.IsRunning = false;
                }
            }
            if (!WinBoardLog.Paused)
            {
                gm.PlayerToPlay.Clock.StartTime = DateTime.Now;
                gm.PlayerToPlay.Clock.IsRunning = true;
            }
        }

        /// <summary>
        /// Stops any thinking before the game is changed; the stopped search plays nothing.
        /// </summary>
        public static void SuspendPondering()
        {
            while (true)
            {
                Thread thread = WinBoardLog.ThinkingThread;
                if (!IsThinking)
                    return;
                lock (WinBoardLog.GameLock)
                {
                    WinBoardLog.ThinkToken++;
                }
                Search.gmanals.imm.contents = true;
                thread.Join();
            }
        }

        /// <summary>
        /// After the game changed: the computer thinks if it is to move, play is not paused and the
        /// game is not over.
        /// </summary>
        public static void ResumePondering()
        {
            if (!WinBoardLog.Paused && !IsThinking && gm.PlayerToPlay.Intellegence.IsComputer && GameOver() == null)
                Think();
        }

        /// <summary>
        /// The side to move thinks on a copy of the game, on a thread of its own, then plays its
        /// best move.
        /// </summary>
        public static void Think()
        {
            SuspendPondering();
            Player player = gm.PlayerToPlay;
            Posn copy;
            int token;
            lock (WinBoardLog.GameLock)
            {
                copy = CopyPosn(gm);
                token = ++WinBoardLog.ThinkToken;
            }
            Search.gmanals.imm.contents = false;
            Search.gmanals.BestLine.Clear();
            MoveTable.reset();
            if (!player.Clock.IsRunning)
                player.Clock.StartTime = DateTime.Now;
            Thread thread = new Thread(() => ThinkAndMove(player, copy, token));
            thread.IsBackground = true;
            player.CurrentThread = thread;
            WinBoardLog.ThinkingThread = thread;
            thread.Start();
        }

        /// <summary>
        /// The game's position, with copies of its moves and their texts, for a search to work on.
        /// </summary>
        static Posn CopyPosn(Posn psn)
        {
            return Posn.create((int[]) psn.Sqs.Clone(), (Piece[]) psn.Pcs.Clone(), psn.Hca, psn.Hcb, psn.Trn, psn.Bcas,
                psn.Wcas, psn.Bct, psn.Wct,
                new List<Move>(ListModule.Map(new ComparisonHelpers.MoveCopier(), ListModule.OfSeq(psn.Mhst))),
                new List<string>(ListModule.Map(new ComparisonHelpers.StringCopier(), ListModule.OfSeq(psn.MhstStr))),
                psn.PlayerToPlay, psn.Scr);
        }

        /// <summary>
        /// Iterative deepening from MinimumSearchDepth to MaximumSearchDepth, until the stop flag
        /// (time, or Move now), a mate or the last depth; each depth is reported by eventMC. A
        /// search cut short keeps the best move of the last depth it finished.
        /// </summary>
        static void ThinkAndMove(Player player, Posn psn, int token)
        {
            eventTh.Trigger(null);
            Move best = null;
            int score = 0;
            // While the game is in the book, its preferred reply is played without a search.
            string bookMove = StartedFromInitialPosition ? Opn.BookMove(psn.MhstStr) : null;
            if (bookMove != null)
                best = FindMove(bookMove, psn);
            for (int depth = best != null ? int.MaxValue : Search.MinimumSearchDepth; depth <= Search.MaximumSearchDepth; depth++)
            {
                Search.gmanals.CurrentAnal = new Anal(psn, depth, 0);
                Tuple<List<Move>, int> result = Search.Aspirate<int, int>(player, depth, score);
                bool stopped = Search.gmanals.getimm();
                if (result.Item1.Count > 0 && (!stopped || best == null))
                {
                    best = result.Item1[0];
                    score = result.Item2;
                    Search.gmanals.BestLine.Clear();
                    Search.gmanals.BestLine.AddRange(result.Item1);
                }
                if (stopped)
                    break;
                var line = new StringBuilder();
                foreach (Move mv in result.Item1)
                    line.Append(" " + Ref.f[mv.From] + Ref.f[mv.To]);
                eventMC.Trigger("Depth " + depth + ", score " + score + ":" + line);
                if (score > 1000000 || score < -1000000)
                    break;
            }
            Move move = null;
            lock (WinBoardLog.GameLock)
            {
                player.CurrentThread = null;
                if (token != WinBoardLog.ThinkToken || best == null)
                {
                    eventTh.Trigger(null);
                    return;
                }
                foreach (Move mv in Move_gen.GenerateLegalMovesPr(gm))
                {
                    if (mv.From == best.From && mv.To == best.To && mv.mvName.Equals(best.mvName))
                        move = mv;
                }
            }
            eventTh.Trigger(null);
            if (move != null)
                MakeAMove(move);
        }

        /// <summary>
        /// The thinking side stops and plays its best move so far.
        /// </summary>
        public static void MoveNow()
        {
            Search.gmanals.setimm(true);
        }

        /// <summary>
        /// Stops the clocks and any thinking.
        /// </summary>
        public static void PausePlay()
        {
            SuspendPondering();
            lock (WinBoardLog.GameLock)
            {
                WinBoardLog.Paused = true;
                StartClock();
            }
            eventGP.Trigger(null);
        }

        /// <summary>
        /// Restarts the side to move's clock, and the computer if it is to move.
        /// </summary>
        public static void ResumePlay()
        {
            lock (WinBoardLog.GameLock)
            {
                WinBoardLog.Paused = false;
                StartClock();
            }
            eventGR.Trigger(null);
            ResumePondering();
        }

        /// <summary>
        /// The difficulty: each side may think minutes / moves per move; maxDepth limits the
        /// search depth.
        /// </summary>
        public static void SetDifficulty(int moves, int minutes, int maxDepth)
        {
            TimeSpan perMove = TimeSpan.FromSeconds(minutes * 60.0 / moves);
            Attack.PlayerWhite.CurrentMaxSearchTime = perMove;
            Attack.PlayerBlack.CurrentMaxSearchTime = perMove;
            Search.MaximumSearchDepth = maxDepth;
        }
    }
}
