using System;
using ChessSupport;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    /// <summary>
    /// The best-move values: the blank entry that fills the transposition table.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Bms
    {
        [CompilationMapping(SourceConstructFlags.Value)]
        public static BestMove BestMove_Blank
        {
            get
            {
                return BestMoveTables.EmptyBestMove;
            }
        }
    }

    /// <summary>
    /// Scores and best moves of searched positions, kept in BestMoveTables' 2^20 slots. A
    /// position's keys are its hash pair mixed with the side's key; the slot is the low 20 bits
    /// of the first key, and a newer entry replaces an older one unless that was searched deeper.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class TranspositionTable
    {
        /// <summary>
        /// Nothing is stored once the search is being stopped: the scores it then returns are
        /// cut short.
        /// </summary>
        public static void RecordHash(int ply, int score, oHashType ht, Move mv, ulong sideKey, Posn psn)
        {
            if (Search.gmanals.getimm())
                return;
            ulong keyA = psn.Hca ^ sideKey;
            ulong keyB = psn.Hcb ^ sideKey;
            int slot = (int) (keyA & 0xFFFFFUL);
            BestMove old = BestMoveTables.BestMoves[slot];
            if (!old.IsBlank && old.HashA == keyA && old.HashB == keyB && old.Depth > ply)
            {
                return;
            }
            BestMoveTables.BestMoves[slot] = BestMove.create(keyA, keyB, ply, score, ht, (mv.From << 6) + mv.To, -1, mv.mvName, false, -1);
        }

        /// <summary>
        /// The stored score when the entry was searched at least ply deep and its bound decides
        /// the window (an exact score, an upper bound at or below alpha, a lower bound at or above
        /// beta), else int.MinValue; with the stored move rebuilt in psn, or the blank move.
        /// </summary>
        public static Tuple<int, Move> ProbeHash<T>(int ply, int alpha, int beta, ulong sideKey, T fiftyMoveDrawBase, Posn psn)
        {
            ulong keyA = psn.Hca ^ sideKey;
            ulong keyB = psn.Hcb ^ sideKey;
            BestMove entry = BestMoveTables.BestMoves[(int) (keyA & 0xFFFFFUL)];
            if (entry.IsBlank || entry.HashA != keyA || entry.HashB != keyB || psn.Sqs[entry.move_number >> 6] == -1)
            {
                return new Tuple<int, Move>(int.MinValue, Search.Move_Blank);
            }
            int from = entry.move_number >> 6;
            int to = entry.move_number & 63;
            int captured = entry.move_name.IsEnPassent ? psn.Sqs[to + (from < to ? -8 : 8)] : psn.Sqs[to];
            Move mv = psn.CreateMove(entry.move_name, psn.Sqs[from], from, to, captured, 0);
            int score = int.MinValue;
            if (entry.Depth >= ply)
            {
                if (entry.HashType.IsExact)
                {
                    score = entry.Score;
                }
                else if (entry.HashType.IsAlpha && entry.Score <= alpha)
                {
                    score = alpha;
                }
                else if (entry.HashType.IsBeta && entry.Score >= beta)
                {
                    score = beta;
                }
            }
            return new Tuple<int, Move>(score, mv);
        }
    }
}
