/*
 * Holds the application's shared game state and builds the WinBoard message log window, then
 * supplies search helpers. These helpers spot a cornered bare king whose listed squares are all
 * attacked, flag pawn moves and captures worth searching, and choose the depth for a child search.
 * The WinBoardLog static constructor sets the readonly fields that have no initializer. It
 * configures a details-view list with Dir and Message columns and a minimized sizable form, and it
 * creates six events. In Search_full, simple_stalemate chains bare-king, corner and attack tests,
 * capture_is_dangerous ORs three tests, and full_new_depth gives back one ply for forced, tactical
 * or checking moves.
 */
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Collections;
using System;
using System.Diagnostics;
using System.Windows.Forms;
using FSharpChess;

namespace App.Support
{
  internal static class WinBoardLog
  {
    /// <summary>
    /// Created by WbMut.def() in the static constructor; being readonly, the reference itself can
    /// never be replaced afterwards.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly WbMut WbState;

    /// <summary>
    /// Starts at Posn.start; unlike most fields here it is not readonly, so other code can replace
    /// the whole position.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static Posn GamePosition;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ListView LogListView;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ListView WinBoardListView;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ColumnHeader DirColumnHeader;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly ColumnHeader MessageColumnHeader;

    /// <summary>
    /// DirColumnIndex and MessageColumnIndex keep the positions Columns.Add returned for the Dir
    /// and Message headers, so rows can address those columns by index.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly int DirColumnIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly int MessageColumnIndex;

    /// <summary>
    /// Refers to Funcs.frmWinBoard after it is configured, not to the new Form stored in
    /// WinBoardForm.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Form LogForm;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly Form WinBoardForm;

    /// <summary>
    /// Each event here is created in the static constructor; subscribers attach through its Publish
    /// side and Trigger raises it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpEvent<Unit> BoardPositionChanged;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpEvent<string> MessageReceived;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpEvent<Move> MoveMade;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpEvent<Unit> ThinkingChanged;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpEvent<Unit> PlayPaused;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly FSharpEvent<Unit> PlayResumed;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static int InitTrigger;

    /// <summary>
    /// The game's other values: the FEN it started from, the moves undone (the last undone at the
    /// end), the file the game is saved to at exit, the thinking thread and its token (a search
    /// whose token is no longer current plays nothing), whether play is paused, and the lock
    /// held while the game's position changes.
    /// </summary>
    internal static string GameStartFEN = "";

    /// <summary>
    /// The reference is readonly, so the list can be cleared or appended to but never swapped for
    /// another list.
    /// </summary>
    internal static readonly System.Collections.Generic.List<string> RedoList = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Resolves to a LastGame.txt file in an FSharpChess folder under the user's application data
    /// folder, computed once when the type is first initialized.
    /// </summary>
    internal static string SavedGameFile = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "FSharpChess", "LastGame.txt");

    internal static System.Threading.Thread ThinkingThread;

    /// <summary>
    /// Starts at 0 because it has no initializer.
    /// </summary>
    internal static int ThinkToken;

    internal static bool Paused;

    /// <summary>
    /// Readonly, so every lock taken on it uses the same object for the life of the program.
    /// </summary>
    internal static readonly object GameLock = new object();
    /// <summary>
    /// Runs once before the first use of WinBoardLog, after the field initializers above; it is the
    /// only place the readonly fields without initializers can be assigned.
    /// </summary>
    static WinBoardLog()
    {
      WinBoardLog.WbState = WbMut.def();
      WinBoardLog.GamePosition = Posn.start;
      WinBoardLog.WinBoardListView = new ListView();
      // The list settings go to Funcs.lvwWinBoard, and that list, not the ListView just created,
      // is the one later stored in LogListView.
      Funcs.lvwWinBoard.Dock = DockStyle.Fill;
      Funcs.lvwWinBoard.FullRowSelect = true;
      Funcs.lvwWinBoard.HeaderStyle = ColumnHeaderStyle.Nonclickable;
      Funcs.lvwWinBoard.Location = new System.Drawing.Point(0, 0);
      Funcs.lvwWinBoard.Name = "lvwWinBoard";
      Funcs.lvwWinBoard.Size = new System.Drawing.Size(500, 250);
      Funcs.lvwWinBoard.TabIndex = 143;
      Funcs.lvwWinBoard.View = View.Details;
      WinBoardLog.DirColumnHeader = new ColumnHeader();
      WinBoardLog.MessageColumnHeader = new ColumnHeader();
      // The headers are added before their Text and Width are set; the same ColumnHeader objects
      // stay in the list, so the later settings still appear.
      WinBoardLog.DirColumnIndex = Funcs.lvwWinBoard.Columns.Add(Funcs.colDir);
      WinBoardLog.MessageColumnIndex = Funcs.lvwWinBoard.Columns.Add(Funcs.colMessage);
      Funcs.colDir.Text = "Dir";
      Funcs.colDir.Width = 29;
      Funcs.colMessage.Text = "Message";
      Funcs.colMessage.Width = 400;
      WinBoardLog.LogListView = Funcs.lvwWinBoard;
      WinBoardLog.WinBoardForm = new Form();
      // The form settings go to Funcs.frmWinBoard, which is the form later stored in LogForm.
      Funcs.frmWinBoard.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      Funcs.frmWinBoard.ClientSize = new System.Drawing.Size(500, 250);
      Funcs.frmWinBoard.Controls.Add(Funcs.lvwWinBoard1);
      Funcs.frmWinBoard.FormBorderStyle = FormBorderStyle.Sizable;
      Funcs.frmWinBoard.Name = "frmWinBoard";
      Funcs.frmWinBoard.Text = "WinBoard Message Log";
      // The log window starts minimized when it is shown.
      Funcs.frmWinBoard.WindowState = FormWindowState.Minimized;
      WinBoardLog.LogForm = Funcs.frmWinBoard;
      WinBoardLog.BoardPositionChanged = new FSharpEvent<Unit>();
      WinBoardLog.MessageReceived = new FSharpEvent<string>();
      WinBoardLog.MoveMade = new FSharpEvent<Move>();
      WinBoardLog.ThinkingChanged = new FSharpEvent<Unit>();
      WinBoardLog.PlayPaused = new FSharpEvent<Unit>();
      WinBoardLog.PlayResumed = new FSharpEvent<Unit>();
    }
  }
}

namespace FSharpChess
{
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Search_full
  {
    /// <summary>
    /// Walks ordl from its head and returns false at the first square the opponent of pr cannot
    /// move to. It returns true once the list is used up, so an empty list gives true. Example: for
    /// [a; b], a is tested first, and if b then fails, the result is false.
    /// </summary>
    internal static bool AllSquaresAttacked(Posn psn, Player pr, FSharpList<int> ordl)
    {
      while (true)
      {
        FSharpList<int> @object = FSharpList<int>.Empty;
        if (ordl.Equals(@object, LanguagePrimitives.GenericEqualityComparer))
          return true;
        int head = ordl.Head;
        if (!Attack.CanBeMovedToBy(head, Attack.OtherPlayer(pr), psn, true))
          return false;
        ordl = ordl.Tail;
      }
    }

    internal static bool AllKingSquaresAttacked(Posn psn, Player pr, int kingsq, Unit unitVar0)
    {
      // Ref.movsK, indexed by kingsq, supplies the squares to test, and every one of them must be
      // reachable by the other side.
      FSharpList<int> kingMoves = Ref.movsK[kingsq];
      return AllSquaresAttacked(psn, pr, kingMoves);
    }

    /// <summary>
    /// True when the side has nothing left but its king.
    /// </summary>
    internal static bool IsBareKing(Posn psn, bool isWhite, Unit unitVar0)
    {
      return (isWhite ? psn.Wct : psn.Bct) == 1;
    }

    /// <summary>
    /// True for a corner square, where a bare king has the fewest squares to go to.
    /// </summary>
    internal static bool IsCornerSquare(int kingsq, Unit unitVar0)
    {
      return kingsq == 0 || kingsq == 7 || kingsq == 56 || kingsq == 63;
    }

    /// <summary>
    /// True only when IsBareKing and IsCornerSquare both hold and the opponent reaches every square
    /// listed for the square read below. Each test runs only if the ones before it passed.
    /// </summary>
    public static bool simple_stalemate(Posn psn)
    {
      Player player = psn.PlayerToPlay;
      bool isWhite = player.prIsWhite;
      int index;
      // Which entry is read depends on the side to move: 4 when prIsWhite is set, 20 otherwise.
      if (isWhite)
        index = 4;
      else
        index = 20;
      int index2 = index;
      int num = psn.Pcs[index2].Sq;
      bool flag;
      // IsCornerSquare runs only for a bare king, and the attack scan in AllKingSquaresAttacked
      // runs only for a cornered one, so the costliest test comes last.
      if (IsBareKing(psn, isWhite, null))
        flag = IsCornerSquare(num, null);
      else
        flag = false;
      bool result;
      if (flag)
        result = AllKingSquaresAttacked(psn, player, num, null);
      else
        result = false;
      return result;
    }

    /// <summary>
    /// A pawn move counts when col is set and the destination's Ref.ri value is above 5, or col is
    /// clear and it is below 2; any other piece gives false. Example: col set and Ref.ri[mv.To] = 6
    /// gives true, while 5 gives false.
    /// </summary>
    internal static bool IsPawnAdvanceDangerous(Move mv, Piece pc, bool col, Unit unitVar0)
    {
      bool result;
      if (pc.Name == enmName.Pawn)
      {
        bool flag;
        if (col)
          flag = Ref.ri[mv.To] > 5;
        else
          flag = false;
        bool flag2;
        if (flag)
          result = true;
        else
        {
          if (!col)
            flag2 = Ref.ri[mv.To] < 2;
          else
            flag2 = false;
          result = flag2;
        }
      }
      else
        result = false;
      return result;
    }

    internal static bool CapturesQueen(Move mv, Posn psn, Unit unitVar0)
    {
      bool takesQueen;
      // A mvCapturedPiece of -1 is never used as an index into psn.Pcs, and such moves count as not taking a
      // queen.
      if (mv.mvCapturedPiece != -1)
        takesQueen = psn.Pcs[mv.mvCapturedPiece].Name == enmName.Queen;
      else
        takesQueen = false;
      return takesQueen;
    }

    /// <summary>
    /// The rank test is the mirror of IsPawnAdvanceDangerous. With col set, Ref.ri values 0 or 1
    /// count. Without it, 6 or 7 count. col is the moving piece's pcIsWhite, not the captured pawn's.
    /// </summary>
    internal static bool IsPawnCaptureDangerous(Move mv, Posn psn, bool col, Unit unitVar0)
    {
      bool capturesPawn;
      if (mv.mvCapturedPiece != -1)
        capturesPawn = psn.Pcs[mv.mvCapturedPiece].Name == enmName.Pawn;
      else
        capturesPawn = false;
      bool result;
      if (capturesPawn)
      {
        bool flag;
        if (col)
          flag = Ref.ri[mv.To] < 2;
        else
          flag = false;
        bool flag2;
        if (flag)
          result = true;
        else
        {
          if (!col)
            flag2 = Ref.ri[mv.To] > 5;
          else
            flag2 = false;
          result = flag2;
        }
      }
      else
        result = false;
      return result;
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static bool capture_is_dangerous(Move mv, Posn psn)
    {
      // The colour passed on is the moving piece's pcIsWhite. The three tests run in order and
      // stop at the first true, so CapturesQueen and IsPawnCaptureDangerous only look at the
      // captured piece when the earlier tests failed.
      int pcId = mv.mvPiece;
      Piece piece = psn.Pcs[pcId];
      bool isWhite = piece.pcIsWhite;
      bool flag;
      if (IsPawnAdvanceDangerous(mv, piece, isWhite, null))
        flag = true;
      else
        flag = CapturesQueen(mv, psn, null);
      bool result;
      if (flag)
        result = true;
      else
        result = IsPawnCaptureDangerous(mv, psn, isWhite, null);
      return result;
    }

    [CompilationArgumentCounts(new int[] { 1, 1 })]
    public static bool move_is_dangerous(Move mv, Posn psn)
    {
      // Applies the same rank test as IsPawnAdvanceDangerous inline and ignores captures, so a
      // non-pawn move is never counted here.
      int pcId = mv.mvPiece;
      Piece piece = psn.Pcs[pcId];
      bool isWhite = piece.pcIsWhite;
      bool result;
      if (piece.Name == enmName.Pawn)
      {
        bool flag;
        if (isWhite)
          flag = Ref.ri[mv.To] > 5;
        else
          flag = false;
        bool flag2;
        if (flag)
          result = true;
        else
        {
          if (!isWhite)
            flag2 = Ref.ri[mv.To] < 2;
          else
            flag2 = false;
          result = flag2;
        }
      }
      else
        result = false;
      return result;
    }

    [CompilationArgumentCounts(new int[] { 1, 1, 1, 1, 1 })]
    public static int full_new_depth(int depth, Move mv, Posn psn, bool single_reply, bool in_pv)
    {
      // Starts one ply below depth and adds that ply back when an extension reason holds, so the
      // result is always depth or depth - 1. Example: depth 6 gives 5 for a quiet non-checking
      // move and 6 for a checking one.
      int num = depth - 1;
      bool flag;
      // single_reply alone extends. Otherwise a capture in the PV extends only when SEE.see_move
      // scores it above 0, and see_move is not called outside the PV or for non-captures.
      if (single_reply)
        flag = true;
      else
      {
        bool flag2;
        if (in_pv)
          flag2 = mv.mvCapturedPiece != -1;
        else
          flag2 = false;
        if (flag2)
          flag = SEE.see_move(mv, psn) > 0;
        else
          flag = false;
      }
      bool flag3;
      if (flag)
        flag3 = true;
      else
      {
        bool flag2;
        if (in_pv)
          flag2 = psn.Pcs[mv.mvPiece].Name == enmName.Pawn;
        else
          flag2 = false;
        bool flag4;
        if (flag2)
        {
          bool flag5;
          // The pawn's destination must have a Ref.ri value of 7 when prIsWhite is set, or 2 otherwise.
          // The side comes from psn.PlayerToPlay rather than from the piece's pcIsWhite.
          if (psn.PlayerToPlay.prIsWhite)
            flag5 = Ref.ri[mv.To] == 7;
          else
            flag5 = false;
          if (flag5)
            flag4 = true;
          else
          {
            if (!psn.PlayerToPlay.prIsWhite)
              flag4 = Ref.ri[mv.To] == 2;
            else
              flag4 = false;
          }
        }
        else
          flag4 = false;
        // A qualifying pawn move needs a see_move score of at least 0, so an even exchange still
        // extends while a losing one does not.
        if (flag4)
          flag3 = SEE.see_move(mv, psn) >= 0;
        else
          flag3 = false;
      }
      bool extend;
      if (flag3)
        extend = true;
      else
        extend = Move_check.move_is_check(mv, psn);
      int result;
      if (extend)
        result = num + 1;
      else
        result = num;
      return result;
    }
  }
}
