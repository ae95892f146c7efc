using System.Windows.Forms;
using App.Support;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    /// <summary>
    /// The game: its position and the window objects of the message log. The values live in
    /// App.Support.WinBoardLog.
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
                return WinBoardLog.StartPosition;
            }
            set
            {
                WinBoardLog.StartPosition = value;
            }
        }

        public static WbMut wbmuts
        {
            get
            {
                return WinBoardLog.WbState;
            }
        }

        public static ListView zo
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

        public static ColumnHeader zp
        {
            get
            {
                return WinBoardLog.DirColumnHeader;
            }
        }

        public static ColumnHeader zq
        {
            get
            {
                return WinBoardLog.MessageColumnHeader;
            }
        }

        public static Form zt
        {
            get
            {
                return WinBoardLog.WinBoardForm;
            }
        }
    }
}
