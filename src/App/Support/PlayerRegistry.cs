/*
 * Creates one black and one white Player in the static constructor and keeps them in static
 * fields, so callers that go through Attack's PlayerBlack and PlayerWhite share the same two
 * instances.
 */
using System.Diagnostics;
using Microsoft.FSharp.Core;

namespace App.Support
{
    internal static class PlayerRegistry
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpChess.Player BlackPlayer;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static readonly FSharpChess.Player WhitePlayer;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal static int InitTrigger;
        
        /// <summary>
        /// Runs before either field is first read, so both players exist before Attack returns
        /// them.
        /// </summary>
        static PlayerRegistry()
        {
            BlackPlayer = FSharpChess.Player.black();
            WhitePlayer = FSharpChess.Player.white();
        }
    }
}
