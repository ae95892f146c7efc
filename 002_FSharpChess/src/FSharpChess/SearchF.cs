namespace FSharpChess {
    using Microsoft.FSharp.Core;
    
    
    public static class SearchF {

        /// <summary>
        /// Every read forwards to SearchStartup.BlankMove; this getter builds nothing itself.
        /// </summary>
        public static FSharpChess.Move Move_Blank {
            get {
                return SearchStartup.BlankMove;
            }
        }
    }
}
