/*
 * Holds the storage behind MoveTable: one blank move and two 64-slot move arrays filled with it,
 * all built once by the static constructor.
 */
#pragma warning disable 1591

namespace App.Support
{
    using System;
    using System.Diagnostics;
    using Microsoft.FSharp.Collections;
    using FSharpChess;

    internal static class MoveCache
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Move BlankMove;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Move[] MovesA;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly Move[] MovesB;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitTrigger;

        static MoveCache()
        {
            // BlankMove must be assigned first, because the next two lines read it back through
            // MoveTable.Move_Blank to fill both arrays.
            BlankMove = Move.create(-1, -1, -1, -1, oMoveName.CastleKingSide, -1, -1, 0ul, 0ul, 0ul, 0ul, new TimeSpan(0L), false, -1, -1);
            MovesA = ArrayModule.Create(64, MoveTable.Move_Blank);
            MovesB = ArrayModule.Create(64, MoveTable.Move_Blank);
        }
    }
}
