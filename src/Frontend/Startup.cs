/*
 * Starts the Windows Forms chess front end. Main gives the static drag, move-list and colour state
 * its starting values, builds the main and difficulty forms, and then subscribes callbacks from
 * main to control events and to the Funcs events. Each control is stored in a Startup field just
 * before its event is subscribed, so handlers can reach the controls by name through this class.
 * All subscriptions are made before Funcs.CreateBoard and Funcs.GameLoadGame run. The window is
 * then set up and shown, and Application.Run drives the message loop until main.form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FSharpChess;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Core.CompilerServices;
using SharpChess;

namespace Frontend
{

  /// <summary>
  /// Static holder for state and control references shared between the event handlers. Main gives
  /// every field its starting value, and the values last for the whole process.
  /// </summary>
  internal static class Startup
  {
    /// <summary>
    /// The square a piece is picked up from; -1 while no piece is held.
    /// </summary>
    internal static int SquareFrom;

    /// <summary>
    /// Main starts this as an empty list rather than null, so code that reads it before any piece
    /// is picked up can enumerate it without a null check.
    /// </summary>
    internal static List<Move> MovesPossible;

    /// <summary>
    /// True from a mouse-down on a square until its drag ends. A plain static bool with no locking,
    /// so it should only be read and written on the UI thread.
    /// </summary>
    internal static bool InMouseDown;

    /// <summary>
    /// Main leaves this null, so any reader must allow for null until a cursor is assigned.
    /// </summary>
    internal static Cursor PieceCursor;

    /// <summary>
    /// The square a piece was last dropped on; -1 until the first drop, as for SquareFrom.
    /// </summary>
    internal static int SquareTo;

    /// <summary>
    /// Count of entries in the move list view, which Main sets to 0.
    /// </summary>
    internal static int MovesInListView;

    /// <summary>
    /// Assigned only as the last step before Application.Run, after StartPlay, so it is still null
    /// for anything that reads it while StartPlay runs.
    /// </summary>
    internal static frmMain ShownMainWindow;

    /// <summary>
    /// A new frmMain that Main builds before it attaches any handler.
    /// </summary>
    internal static frmMain MainWindow;

    /// <summary>
    /// An F# function from unit to unit, which Main sets once; from C# the unit argument is passed
    /// as null.
    /// </summary>
    internal static FSharpFunc<Unit, Unit> BoardRefreshAction;

    /// <summary>
    /// RGB (229, 197, 105); SelectedSquareColor is these channels each raised by 48.
    /// </summary>
    internal static Color LightSquareColor;

    /// <summary>
    /// RGB (189, 117, 53); HintSquareColor is these channels each raised by 48.
    /// </summary>
    internal static Color DarkSquareColor;

    /// <summary>
    /// Ends as (255, 245, 153), because only the red channel needs clamping.
    /// </summary>
    internal static Color SelectedSquareColor;

    /// <summary>
    /// Ends as (237, 165, 101), and no channel needs clamping.
    /// </summary>
    internal static Color HintSquareColor;

    /// <summary>
    /// Another unit-to-unit F# function that Main sets once.
    /// </summary>
    internal static FSharpFunc<Unit, Unit> MoveListResetAction;

    internal static frmDifficulty DifficultyForm;

    /// <summary>
    /// The same button as main.DifficultyDialog.btnCancel, captured in Main just before its Click
    /// event is subscribed.
    /// </summary>
    internal static Button CancelButton;

    /// <summary>
    /// Its Click event has two subscribers, which run in the order Main attaches them.
    /// </summary>
    internal static Button OkButton;

    internal static TrackBar LevelTrackBar;

    internal static RadioButton LevelRadioButton;

    internal static RadioButton CustomRadioButton;

    /// <summary>
    /// Taken from DifficultyDialog, like the other difficulty controls.
    /// </summary>
    internal static CheckBox RestrictSearchDepthCheckBox;

    /// <summary>
    /// The same NumericUpDown as MovesUpDownForKeys, with subscribers to both its ValueChanged and
    /// KeyUp events.
    /// </summary>
    internal static NumericUpDown MovesUpDown;

    internal static NumericUpDown MinutesUpDown;

    /// <summary>
    /// Main assigns this the same control as MovesUpDown, again before its KeyUp handler is
    /// attached, so both names refer to one NumericUpDown.
    /// </summary>
    internal static NumericUpDown MovesUpDownForKeys;

    /// <summary>
    /// Main assigns this the same control as MinutesUpDown, for the same reason as
    /// MovesUpDownForKeys.
    /// </summary>
    internal static NumericUpDown MinutesUpDownForKeys;

    /// <summary>
    /// This field and the ones after it, down to BookBestButton, are read from
    /// main.MainWindowModule in Main, each just before the event that uses it is subscribed.
    /// </summary>
    internal static MenuItem MoveNowMenuItem;

    internal static MenuItem NewGameMenuItem;

    internal static MenuItem OpenGameMenuItem;

    internal static MenuItem SaveGameMenuItem;

    internal static MenuItem UndoMoveMenuItem;

    internal static MenuItem RedoMoveMenuItem;

    internal static MenuItem UndoAllMovesMenuItem;

    internal static MenuItem RedoAllMovesMenuItem;

    internal static MenuItem ThinkMenuItem;

    internal static MenuItem PausePlayMenuItem;

    internal static MenuItem ResumePlayMenuItem;

    internal static MenuItem FlipBoardMenuItem;

    internal static ToolBar MainToolBar;

    /// <summary>
    /// This is the Windows Forms Timer, so its Tick callback runs on the UI thread that
    /// Application.Run pumps, with no locking needed against the other handlers.
    /// </summary>
    internal static Timer ClockTimer;

    /// <summary>
    /// Each side has its own combo box and its own SelectedIndexChanged subscriber.
    /// </summary>
    internal static ComboBox WhiteIntelligenceComboBox;

    internal static ComboBox BlackIntelligenceComboBox;

    internal static MenuItem DifficultyMenuItem;

    internal static MenuItem ShowThinkingMenuItem;

    internal static MenuItem ShowOpeningsMenuItem;

    internal static MenuItem ExitMenuItem;

    internal static MenuItem CopyFenMenuItem;

    internal static MenuItem PasteFenMenuItem;

    /// <summary>
    /// Main subscribes to the tree's Click event, not to a selection event.
    /// </summary>
    internal static TreeView OpeningsTreeView;

    internal static Button BookAddButton;

    internal static Button BookDeleteButton;

    internal static Button BookSaveButton;

    internal static Button BookBestButton;

    /// <summary>
    /// Main does not set this, so it holds int's default of 0 until something assigns it.
    /// </summary>
    internal static int SearchDepth;

    /// <summary>
    /// The single-threaded apartment is what Windows Forms needs for OLE features such as the
    /// clipboard and drag and drop on the UI thread.
    /// </summary>
    [STAThread]
    public static void Main()
    {
      // No piece held, no square dropped on, no possible moves and no moves in the list view,
      // before any handler is attached, so no event can see uninitialised state.
      Startup.SquareFrom = -1;
      Startup.MovesPossible = new List<Move>();
      Startup.InMouseDown = false;
      Startup.PieceCursor = null;
      Startup.SquareTo = -1;
      Startup.MovesInListView = 0;
      // The one main window: main.form, later passed to Application.Run, is this form, and
      // ShownMainWindow is set to it once it shows.
      Startup.MainWindow = new frmMain();
      Startup.BoardRefreshAction = new main.RefreshAction();
      // Fixed board colours as RGB triples. The selected and hint colours below are built from
      // these same channels brightened.
      Startup.LightSquareColor = Color.FromArgb(229, 197, 105);
      Startup.DarkSquareColor = Color.FromArgb(189, 117, 53);
      // Color.FromArgb throws ArgumentException for a channel above 255, so Math.Min clamps 277
      // (229 + 48) to 255, while 245 (197 + 48) and 153 (105 + 48) pass unchanged.
      Startup.SelectedSquareColor = Color.FromArgb(Math.Min(277, 255), Math.Min(245, 255), Math.Min(153, 255));
      // Each channel here is the dark square's channel plus 48: 189 + 48 = 237, 117 + 48 = 165 and
      // 53 + 48 = 101, all within 255, so Math.Min changes none of them.
      Startup.HintSquareColor = Color.FromArgb(Math.Min(237, 255), Math.Min(165, 255), Math.Min(101, 255));
      Startup.MoveListResetAction = new main.ResetActionHandler();
      // The difficulty dialog must exist before its controls are read from DifficultyDialog in
      // the statements that follow.
      Startup.DifficultyForm = new frmDifficulty();
      Startup.CancelButton = main.DifficultyDialog.btnCancel;
      // CreateEvent builds an F# event from an add-handler function, a remove-handler function and
      // a delegate factory. AddToObservable then attaches the callback and returns no handle, so
      // the subscription stays for the life of the process.
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.CancelClickAdd(), new main.CancelClickRemove(), new main.CancelClickDelegate()), new main.CancelClick());
      Startup.OkButton = main.DifficultyDialog.btnOK;
      // OK has two Click handlers: one applies the difficulty, the next closes the dialog with
      // OK.
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.OkClickApplyAdd(), new main.OkClickApplyRemove(), new main.OkClickApplyDelegate()), new main.OkClickApply());
      // Swapping these two lines would run the close callback before the apply callback on each
      // click, since a multicast event calls its handlers in the order they were added.
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.OkClickCloseAdd(), new main.OkClickCloseRemove(), new main.OkClickCloseDelegate()), new main.OkClickClose());
      Startup.LevelTrackBar = main.DifficultyDialog.trkLevel;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.LevelScrollAdd(), new main.LevelScrollRemove(), new main.LevelScrollDelegate()), new main.LevelScroll());
      Startup.LevelRadioButton = main.DifficultyDialog.radLevel;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.LevelCheckedChangedAdd(), new main.LevelCheckedChangedRemove(), new main.LevelCheckedChangedDelegate()), new main.LevelCheckedChanged());
      Startup.CustomRadioButton = main.DifficultyDialog.radCustom;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.CustomCheckedChangedAdd(), new main.CustomCheckedChangedRemove(), new main.CustomCheckedChangedDelegate()), new main.CustomCheckedChanged());
      Startup.RestrictSearchDepthCheckBox = main.DifficultyDialog.chkRestrictSearchDepth;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.RestrictSearchDepthCheckedChangedAdd(), new main.RestrictSearchDepthCheckedChangedRemove(), new main.RestrictSearchDepthCheckedChangedDelegate()), new main.RestrictSearchDepthCheckedChanged());
      Startup.MovesUpDown = main.DifficultyDialog.numMoves;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.MovesValueChangedAdd(), new main.MovesValueChangedRemove(), new main.MovesValueChangedDelegate()), new main.MovesValueChanged());
      Startup.MinutesUpDown = main.DifficultyDialog.numMinutes;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.MinutesValueChangedAdd(), new main.MinutesValueChangedRemove(), new main.MinutesValueChangedDelegate()), new main.MinutesValueChanged());
      Startup.MovesUpDownForKeys = main.DifficultyDialog.numMoves;
      // KeyUp carries KeyEventArgs, so this event is built with KeyEventHandler instead of
      // EventHandler.
      CommonExtensions.AddToObservable<KeyEventArgs>(RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(new main.MovesKeyUpAdd(), new main.MovesKeyUpRemove(), new main.MovesKeyUpDelegate()), new main.MovesKeyUp());
      Startup.MinutesUpDownForKeys = main.DifficultyDialog.numMinutes;
      CommonExtensions.AddToObservable<KeyEventArgs>(RuntimeHelpers.CreateEvent<KeyEventHandler, KeyEventArgs>(new main.MinutesKeyUpAdd(), new main.MinutesKeyUpRemove(), new main.MinutesKeyUpDelegate()), new main.MinutesKeyUp());
      // Events from Funcs are subscribed through their Publish property. eventMC delivers a string
      // to MessageReceived, while the four after it deliver unit.
      CommonExtensions.AddToObservable<string>(Funcs.eventMC.Publish, new main.MessageReceived());
      // The thinking and board-position handlers are fields of main; the others are made here.
      CommonExtensions.AddToObservable<Unit>(Funcs.eventTh.Publish, main.ThinkingChangedHandler);
      CommonExtensions.AddToObservable<Unit>(Funcs.eventBPC.Publish, main.BoardPositionChangedHandler);
      CommonExtensions.AddToObservable<Unit>(Funcs.eventGP.Publish, new main.GamePaused());
      CommonExtensions.AddToObservable<Unit>(Funcs.eventGR.Publish, new main.GameResumed());
      Startup.MoveNowMenuItem = main.MainWindowModule.mnuMoveNow;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.MoveNowClickAdd(), new main.MoveNowClickRemove(), new main.MoveNowClickDelegate()), new main.MoveNowClick());
      Startup.NewGameMenuItem = main.MainWindowModule.mnuNew;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.NewGameClickAdd(), new main.NewGameClickRemove(), new main.NewGameClickDelegate()), new main.NewGameClick());
      Startup.OpenGameMenuItem = main.MainWindowModule.mnuOpen;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.OpenGameClickAdd(), new main.OpenGameClickRemove(), new main.OpenGameClickDelegate()), new main.OpenGameClick());
      Startup.SaveGameMenuItem = main.MainWindowModule.mnuSave;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.SaveGameClickAdd(), new main.SaveGameClickRemove(), new main.SaveGameClickDelegate()), new main.SaveGameClick());
      Startup.UndoMoveMenuItem = main.MainWindowModule.mnuUndoMove;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.UndoMoveClickAdd(), new main.UndoMoveClickRemove(), new main.UndoMoveClickDelegate()), new main.UndoMoveClick());
      Startup.RedoMoveMenuItem = main.MainWindowModule.mnuRedoMove;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.RedoMoveClickAdd(), new main.RedoMoveClickRemove(), new main.RedoMoveClickDelegate()), new main.RedoMoveClick());
      Startup.UndoAllMovesMenuItem = main.MainWindowModule.mnuUndoAllMoves;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.UndoAllMovesClickAdd(), new main.UndoAllMovesClickRemove(), new main.UndoAllMovesClickDelegate()), new main.UndoAllMovesClick());
      Startup.RedoAllMovesMenuItem = main.MainWindowModule.mnuRedoAllMoves;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.RedoAllMovesClickAdd(), new main.RedoAllMovesClickRemove(), new main.RedoAllMovesClickDelegate()), new main.RedoAllMovesClick());
      Startup.ThinkMenuItem = main.MainWindowModule.mnuThink;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.ThinkClickAdd(), new main.ThinkClickRemove(), new main.ThinkClickDelegate()), new main.ThinkClick());
      Startup.PausePlayMenuItem = main.MainWindowModule.mnuPausePlay;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.PausePlayClickAdd(), new main.PausePlayClickRemove(), new main.PausePlayClickDelegate()), new main.PausePlayClick());
      Startup.ResumePlayMenuItem = main.MainWindowModule.mnuResumePlay;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.ResumePlayClickAdd(), new main.ResumePlayClickRemove(), new main.ResumePlayClickDelegate()), new main.ResumePlayClick());
      Startup.FlipBoardMenuItem = main.MainWindowModule.mnuFlipBoard;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.FlipBoardClickAdd(), new main.FlipBoardClickRemove(), new main.FlipBoardClickDelegate()), new main.FlipBoardClick());
      Startup.MainToolBar = main.MainWindowModule.tbr;
      // A single subscription covers every toolbar button, and the ToolBarButtonClickEventArgs
      // tells the callback which button was clicked.
      CommonExtensions.AddToObservable<ToolBarButtonClickEventArgs>(RuntimeHelpers.CreateEvent<ToolBarButtonClickEventHandler, ToolBarButtonClickEventArgs>(new main.ToolBarButtonClickAdd(), new main.ToolBarButtonClickRemove(), new main.ToolBarButtonClickDelegate()), new main.ToolBarButtonClick());
      Startup.ClockTimer = main.MainWindowModule.timer;
      // Subscribing does not start the timer, because Tick fires only while the timer is enabled.
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.ClockTimerTickAdd(), new main.ClockTimerTickRemove(), new main.ClockTimerTickDelegate()), new main.ClockTimerTick());
      Startup.WhiteIntelligenceComboBox = main.MainWindowModule.cboIntellegenceWhite;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.WhiteIntellegenceSelectedIndexChangedAdd(), new main.WhiteIntellegenceSelectedIndexChangedRemove(), new main.WhiteIntellegenceSelectedIndexChangedDelegate()), new main.WhiteIntellegenceSelectedIndexChanged());
      Startup.BlackIntelligenceComboBox = main.MainWindowModule.cboIntellegenceBlack;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.BlackIntellegenceSelectedIndexChangedAdd(), new main.BlackIntellegenceSelectedIndexChangedRemove(), new main.BlackIntellegenceSelectedIndexChangedDelegate()), new main.BlackIntellegenceSelectedIndexChanged());
      Startup.DifficultyMenuItem = main.MainWindowModule.mnuDifficulty;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.DifficultyClickAdd(), new main.DifficultyClickRemove(), new main.DifficultyClickDelegate()), new main.DifficultyClick());
      Startup.ShowThinkingMenuItem = main.MainWindowModule.mnuShowThinking;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.ShowThinkingClickAdd(), new main.ShowThinkingClickRemove(), new main.ShowThinkingClickDelegate()), new main.ShowThinkingClick());
      Startup.ShowOpeningsMenuItem = main.MainWindowModule.mnuShowOpenings;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.ShowOpeningsClickAdd(), new main.ShowOpeningsClickRemove(), new main.ShowOpeningsClickDelegate()), new main.ShowOpeningsClick());
      Startup.ExitMenuItem = main.MainWindowModule.mnuExit;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.ExitClickAdd(), new main.ExitClickRemove(), new main.ExitClickDelegate()), new main.ExitClick());
      // Closing the window, by Exit or otherwise, stops the thinking and saves the game.
      CommonExtensions.AddToObservable<CancelEventArgs>(RuntimeHelpers.CreateEvent<CancelEventHandler, CancelEventArgs>(new main.MainWindowClosingAdd(), new main.MainWindowClosingRemove(), new main.MainWindowClosingDelegate()), new main.MainWindowClosing());
      Startup.CopyFenMenuItem = main.MainWindowModule.mnuCopyFEN;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.CopyFenClickAdd(), new main.CopyFenClickRemove(), new main.CopyFenClickDelegate()), new main.CopyFenClick());
      Startup.PasteFenMenuItem = main.MainWindowModule.mnuPasteFEN;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.PasteFenClickAdd(), new main.PasteFenClickRemove(), new main.PasteFenClickDelegate()), new main.PasteFenClick());
      Startup.OpeningsTreeView = main.MainWindowModule.opntreeView;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.OpeningsTreeClickAdd(), new main.OpeningsTreeClickRemove(), new main.OpeningsTreeClickDelegate()), new main.OpeningsTreeClick());
      Startup.BookAddButton = main.MainWindowModule.addbutton;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.BookAddClickAdd(), new main.BookAddClickRemove(), new main.BookAddClickDelegate()), new main.BookAddClick());
      Startup.BookDeleteButton = main.MainWindowModule.delbutton;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.BookDeleteClickAdd(), new main.BookDeleteClickRemove(), new main.BookDeleteClickDelegate()), new main.BookDeleteClick());
      Startup.BookSaveButton = main.MainWindowModule.savbutton;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.BookSaveClickAdd(), new main.BookSaveClickRemove(), new main.BookSaveClickDelegate()), new main.BookSaveClick());
      Startup.BookBestButton = main.MainWindowModule.bestbutton;
      CommonExtensions.AddToObservable<EventArgs>(RuntimeHelpers.CreateEvent<EventHandler, EventArgs>(new main.BookBestClickAdd(), new main.BookBestClickRemove(), new main.BookBestClickDelegate()), new main.BookBestClick());
      // These setup calls run only after every subscription above, so any Funcs event raised while
      // the board is created or the game is loaded already reaches its callback.
      Funcs.CreateBoard();
      Funcs.GameLoadGame();
      main.MainWindowModule.LoadCursors();
      // C# passes F# unit as null, here and in the main calls below.
      main.SetUpSquares(null);
      // The title is set before Show.
      main.MainWindowModule.Text = "F#Chess";
      main.ShowIntellegence(null);
      main.StartClocks(null);
      main.LoadOpenings(null);
      // StartPlay and the ShownMainWindow assignment run after the window is visible.
      main.MainWindowModule.Show();
      main.StartPlay(null);
      Startup.ShownMainWindow = main.MainWindowModule;
      // Application.Run makes main.form visible if it is not already, pumps messages on this
      // thread until that form closes, and only then returns, which ends Main.
      Application.Run(main.form);
    }
  }
}
