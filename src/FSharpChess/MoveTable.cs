/*
 * Exposes two fixed 64-slot move tables, A and B, kept in MoveCache, each slot addressed by a
 * depth offset by 32. assign and retrieve write or read one slot. reset puts the blank move back
 * in every slot of both tables without replacing the arrays.
 */
#pragma warning disable 1591

namespace FSharpChess
{
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;
    using App.Support;

    [CompilationMapping(SourceConstructFlags.Module)]
    public static class MoveTable
    {
        [CompilationMapping(SourceConstructFlags.Value)]
        public static Move Move_Blank
        {
            get
            {
                return MoveCache.BlankMove;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static Move[] arrA
        {
            get
            {
                return MoveCache.MovesA;
            }
        }

        [CompilationMapping(SourceConstructFlags.Value)]
        public static Move[] arrB
        {
            get
            {
                return MoveCache.MovesB;
            }
        }

        public static void reset()
        {
            // The arrays are refilled slot by slot rather than swapped out, so every holder of
            // arrA or arrB sees the cleared slots.
            Move[] arr = ArrayModule.Create(64, MoveTable.Move_Blank);
            Move[] arrs = arrA;
            for (int i = 0; i < arrs.Length; i++)
            {
                arrs[i] = arr[i];
            }
            arr = ArrayModule.Create(64, MoveTable.Move_Blank);
            Move[] arrs1 = arrB;
            for (int i = 0; i < arrs1.Length; i++)
            {
                arrs1[i] = arr[i];
            }
        }

        public static void assignA(int depth, Move move)
        {
            // The offset makes the valid depths -32 to 31: depth 0 maps to slot 32, -32 to slot 0
            // and 31 to slot 63, and any other depth throws an index exception.
            arrA[depth + 32] = move;
        }

        public static void assignB(int depth, Move move)
        {
            arrB[depth + 32] = move;
        }

        public static Move retrieveA(int depth)
        {
            return arrA[depth + 32];
        }

        public static Move retrieveB(int depth)
        {
            return arrB[depth + 32];
        }
    }
}
