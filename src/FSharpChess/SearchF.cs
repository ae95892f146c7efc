namespace FSharpChess {
    using Microsoft.FSharp.Core;
    
    
    public static class SearchF {

        /// <summary>
        /// Every read forwards to App.Support.SearchGlobals.BlankMove; this getter builds nothing itself.
        /// </summary>
        public static FSharpChess.Move Move_Blank {
            get {
                return App.Support.SearchGlobals.BlankMove;
            }
        }
    }
}
