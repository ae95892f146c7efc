#pragma warning disable 1591

namespace FSharpChess
{
    using System;
    using System.Collections.Generic;
    using Microsoft.FSharp.Core;
    using Microsoft.FSharp.Collections;

    /// <summary>
    /// Precomputed board tables, indexed by square (sq = 8 * rank + file, a1 = 0, h8 = 63).
    /// Lists of squares are ordered nearest first.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Ref
    {
        /// <summary>Square names, "a1" to "h8".</summary>
        public static readonly string[] f = new string[64];

        /// <summary>File of each square, 0 = a.</summary>
        public static readonly int[] fi = new int[64];

        /// <summary>Rank of each square, 0 = White's first rank.</summary>
        public static readonly int[] ri = new int[64];

        /// <summary>Rank of each square (same contents as ri).</summary>
        public static readonly int[] Rank = new int[64];

        /// <summary>King neighbour squares.</summary>
        public static readonly FSharpList<int>[] movsK = new FSharpList<int>[64];

        /// <summary>Knight target squares.</summary>
        public static readonly FSharpList<int>[] movsN = new FSharpList<int>[64];

        /// <summary>Diagonal rays leaving the square, each ray nearest square first.</summary>
        public static readonly FSharpList<FSharpList<int>>[] raysB = new FSharpList<FSharpList<int>>[64];

        /// <summary>Orthogonal rays leaving the square, each ray nearest square first.</summary>
        public static readonly FSharpList<FSharpList<int>>[] raysR = new FSharpList<FSharpList<int>>[64];

        /// <summary>The rays of raysR followed by those of raysB.</summary>
        public static readonly FSharpList<FSharpList<int>>[] raysQ = new FSharpList<FSharpList<int>>[64];

        /// <summary>Squares a white pawn on the square attacks.</summary>
        public static readonly FSharpList<int>[] attsPW = new FSharpList<int>[64];

        /// <summary>Squares a black pawn on the square attacks.</summary>
        public static readonly FSharpList<int>[] attsPB = new FSharpList<int>[64];

        /// <summary>Squares a white pawn must stand on to attack the square.</summary>
        public static readonly FSharpList<int>[] attsPWto = new FSharpList<int>[64];

        /// <summary>Squares a black pawn must stand on to attack the square.</summary>
        public static readonly FSharpList<int>[] attsPBto = new FSharpList<int>[64];

        /// <summary>Squares from which a black pawn attacks a white piece on the square.</summary>
        public static readonly FSharpList<int>[] canattPWto = new FSharpList<int>[64];

        /// <summary>Squares from which a white pawn attacks a black piece on the square.</summary>
        public static readonly FSharpList<int>[] canattPBto = new FSharpList<int>[64];

        /// <summary>White pawn single step, or -1.</summary>
        public static readonly int[] movPW = new int[64];

        /// <summary>Black pawn single step, or -1.</summary>
        public static readonly int[] movPB = new int[64];

        /// <summary>White pawn double step from rank 1, or -1.</summary>
        public static readonly int[] movPW2 = new int[64];

        /// <summary>Black pawn double step from rank 6, or -1.</summary>
        public static readonly int[] movPB2 = new int[64];

        /// <summary>White pawn on rank 4 that may capture en passant to the left.</summary>
        public static readonly bool[] epPWl = new bool[64];

        /// <summary>White pawn on rank 4 that may capture en passant to the right.</summary>
        public static readonly bool[] epPWr = new bool[64];

        /// <summary>Black pawn on rank 3 that may capture en passant to the left.</summary>
        public static readonly bool[] epPBl = new bool[64];

        /// <summary>Black pawn on rank 3 that may capture en passant to the right.</summary>
        public static readonly bool[] epPBr = new bool[64];

        /// <summary>Square to the left (victim of a left en passant capture), or -1.</summary>
        public static readonly int[] epPlpc = new int[64];

        /// <summary>Square to the right (victim of a right en passant capture), or -1.</summary>
        public static readonly int[] epPrpc = new int[64];

        /// <summary>Landing square of a white left en passant capture, or -1.</summary>
        public static readonly int[] epPWlto = new int[64];

        /// <summary>Landing square of a white right en passant capture, or -1.</summary>
        public static readonly int[] epPWrto = new int[64];

        /// <summary>Landing square of a black left en passant capture, or -1.</summary>
        public static readonly int[] epPBlto = new int[64];

        /// <summary>Landing square of a black right en passant capture, or -1.</summary>
        public static readonly int[] epPBrto = new int[64];

        /// <summary>Square in front of a white king, or -1.</summary>
        public static readonly int[] pawnOneWK = new int[64];

        /// <summary>Square in front of a black king, or -1.</summary>
        public static readonly int[] pawnOneBK = new int[64];

        /// <summary>Squares ahead (upward) on the king's own file.</summary>
        public static readonly FSharpList<int>[] frRaysWP = new FSharpList<int>[64];

        /// <summary>Squares ahead (upward) on the file to the left.</summary>
        public static readonly FSharpList<int>[] frRaysWPl = new FSharpList<int>[64];

        /// <summary>Squares ahead (upward) on the file to the right.</summary>
        public static readonly FSharpList<int>[] frRaysWPr = new FSharpList<int>[64];

        /// <summary>Squares ahead (downward) on the king's own file.</summary>
        public static readonly FSharpList<int>[] frRaysBP = new FSharpList<int>[64];

        /// <summary>Squares ahead (downward) on the file to the left.</summary>
        public static readonly FSharpList<int>[] frRaysBPl = new FSharpList<int>[64];

        /// <summary>Squares ahead (downward) on the file to the right.</summary>
        public static readonly FSharpList<int>[] frRaysBPr = new FSharpList<int>[64];

        /// <summary>Upward rays on files f-1, f, f+1 (those on the board) for a white king.</summary>
        public static readonly FSharpList<FSharpList<int>>[] OpenWK = new FSharpList<FSharpList<int>>[64];

        /// <summary>Downward rays on files f-1, f, f+1 (those on the board) for a black king.</summary>
        public static readonly FSharpList<FSharpList<int>>[] OpenBK = new FSharpList<FSharpList<int>>[64];

        /// <summary>The other squares of the file: upward nearest first, then downward.</summary>
        public static readonly FSharpList<int>[] fileRaysR = new FSharpList<int>[64];

        /// <summary>Hash keys indexed by (pieceId &lt;&lt; 6) + square.</summary>
        public static readonly ulong[] HashCodesA = MakeKeys(20011);

        /// <summary>Second, independent set of hash keys.</summary>
        public static readonly ulong[] HashCodesB = MakeKeys(40037);

        /// <summary>Base value for the fifty move draw count.</summary>
        public static readonly int FiftyMoveDrawBase = 0;

        static Ref()
        {
            // Direction pairs are { file step, rank step }; king and knight steps run in ascending square order.
            int[,] kd = { { -1, -1 }, { 0, -1 }, { 1, -1 }, { -1, 0 }, { 1, 0 }, { -1, 1 }, { 0, 1 }, { 1, 1 } };
            int[,] nd = { { -1, -2 }, { 1, -2 }, { -2, -1 }, { 2, -1 }, { -2, 1 }, { 2, 1 }, { -1, 2 }, { 1, 2 } };
            int[,] bd = { { 1, 1 }, { 1, -1 }, { -1, 1 }, { -1, -1 } };
            int[,] rd = { { 1, 0 }, { 0, 1 }, { -1, 0 }, { 0, -1 } };
            for (int sq = 0; sq < 64; sq++)
            {
                int fl = sq & 7, rk = sq >> 3;
                f[sq] = ((char)('a' + fl)).ToString() + (rk + 1).ToString();
                fi[sq] = fl;
                ri[sq] = rk;
                Rank[sq] = rk;
                movsK[sq] = Steps(fl, rk, kd);
                movsN[sq] = Steps(fl, rk, nd);
                raysB[sq] = Rays(fl, rk, bd);
                raysR[sq] = Rays(fl, rk, rd);
                raysQ[sq] = ListModule.Append(raysR[sq], raysB[sq]);

                attsPW[sq] = Pair(rk < 7 && fl > 0, sq + 7, rk < 7 && fl < 7, sq + 9);
                attsPB[sq] = Pair(rk > 0 && fl > 0, sq - 9, rk > 0 && fl < 7, sq - 7);
                attsPWto[sq] = Pair(rk > 0 && fl > 0, sq - 9, rk > 0 && fl < 7, sq - 7);
                attsPBto[sq] = Pair(rk < 7 && fl > 0, sq + 7, rk < 7 && fl < 7, sq + 9);
                canattPWto[sq] = attsPBto[sq];
                canattPBto[sq] = attsPWto[sq];

                movPW[sq] = rk < 7 ? sq + 8 : -1;
                movPB[sq] = rk > 0 ? sq - 8 : -1;
                movPW2[sq] = rk == 1 ? sq + 16 : -1;
                movPB2[sq] = rk == 6 ? sq - 16 : -1;
                pawnOneWK[sq] = movPW[sq];
                pawnOneBK[sq] = movPB[sq];

                epPWl[sq] = rk == 4 && fl > 0;
                epPWr[sq] = rk == 4 && fl < 7;
                epPBl[sq] = rk == 3 && fl > 0;
                epPBr[sq] = rk == 3 && fl < 7;
                epPlpc[sq] = fl > 0 ? sq - 1 : -1;
                epPrpc[sq] = fl < 7 ? sq + 1 : -1;
                epPWlto[sq] = rk < 7 && fl > 0 ? sq + 7 : -1;
                epPWrto[sq] = rk < 7 && fl < 7 ? sq + 9 : -1;
                epPBlto[sq] = rk > 0 && fl > 0 ? sq - 9 : -1;
                epPBrto[sq] = rk > 0 && fl < 7 ? sq - 7 : -1;

                frRaysWP[sq] = Ray(fl, rk, 0, 1);
                frRaysWPl[sq] = fl > 0 ? Ray(fl - 1, rk, 0, 1) : FSharpList<int>.Empty;
                frRaysWPr[sq] = fl < 7 ? Ray(fl + 1, rk, 0, 1) : FSharpList<int>.Empty;
                frRaysBP[sq] = Ray(fl, rk, 0, -1);
                frRaysBPl[sq] = fl > 0 ? Ray(fl - 1, rk, 0, -1) : FSharpList<int>.Empty;
                frRaysBPr[sq] = fl < 7 ? Ray(fl + 1, rk, 0, -1) : FSharpList<int>.Empty;

                List<FSharpList<int>> ow = new List<FSharpList<int>>(), ob = new List<FSharpList<int>>();
                for (int g = Math.Max(fl - 1, 0); g <= Math.Min(fl + 1, 7); g++)
                {
                    ow.Add(Ray(g, rk, 0, 1));
                    ob.Add(Ray(g, rk, 0, -1));
                }
                OpenWK[sq] = ListModule.OfSeq(ow);
                OpenBK[sq] = ListModule.OfSeq(ob);
                fileRaysR[sq] = ListModule.Append(frRaysWP[sq], frRaysBP[sq]);
            }
        }

        /// <summary>Squares reached by single steps (df, dr) that stay on the board.</summary>
        private static FSharpList<int> Steps(int fl, int rk, int[,] d)
        {
            List<int> l = new List<int>();
            for (int i = 0; i < d.GetLength(0); i++)
            {
                int g = fl + d[i, 0], r = rk + d[i, 1];
                if (g >= 0 && g < 8 && r >= 0 && r < 8)
                {
                    l.Add(8 * r + g);
                }
            }
            return ListModule.OfSeq(l);
        }

        /// <summary>Squares from (fl, rk) outward in direction (df, dr), excluding the start.</summary>
        private static FSharpList<int> Ray(int fl, int rk, int df, int dr)
        {
            List<int> l = new List<int>();
            for (int g = fl + df, r = rk + dr; g >= 0 && g < 8 && r >= 0 && r < 8; g += df, r += dr)
            {
                l.Add(8 * r + g);
            }
            return ListModule.OfSeq(l);
        }

        /// <summary>The non-empty rays in the given directions.</summary>
        private static FSharpList<FSharpList<int>> Rays(int fl, int rk, int[,] d)
        {
            List<FSharpList<int>> l = new List<FSharpList<int>>();
            for (int i = 0; i < d.GetLength(0); i++)
            {
                FSharpList<int> ray = Ray(fl, rk, d[i, 0], d[i, 1]);
                if (!ray.IsEmpty)
                {
                    l.Add(ray);
                }
            }
            return ListModule.OfSeq(l);
        }

        /// <summary>A list of up to two squares, each kept when its condition holds.</summary>
        private static FSharpList<int> Pair(bool c1, int s1, bool c2, int s2)
        {
            FSharpList<int> l = c2 ? FSharpList<int>.Cons(s2, FSharpList<int>.Empty) : FSharpList<int>.Empty;
            return c1 ? FSharpList<int>.Cons(s1, l) : l;
        }

        /// <summary>2048 reproducible random 64-bit keys from a fixed seed.</summary>
        private static ulong[] MakeKeys(int seed)
        {
            Random rnd = new Random(seed);
            byte[] b = new byte[8];
            ulong[] keys = new ulong[2048];
            for (int i = 0; i < keys.Length; i++)
            {
                rnd.NextBytes(b);
                keys[i] = BitConverter.ToUInt64(b, 0);
            }
            return keys;
        }
    }
}
