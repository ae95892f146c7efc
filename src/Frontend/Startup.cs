using Microsoft.FSharp.Core;
namespace Frontend
{

  /// <summary>
  /// Entry point and shared state for the chess front end. Every field is static and filled in by
  /// Main before the message loop starts, so handlers that read these fields must not run before
  /// Main has assigned them.
  /// </summary>
  internal static class Startup
  {
    /// <summary>
    /// The square a piece is picked up from; -1 while no piece is held.
    /// </summary>
    internal static int SquareFrom;

    internal static global::System.Collections.Generic.List<global::FSharpChess.Move> MovesPossible;

    /// <summary>
    /// True from a mouse-down on a square until its drag ends. A plain static bool with no locking,
    /// so it should only be read and written on the UI thread.
    /// </summary>
    internal static bool InMouseDown;

    internal static global::System.Windows.Forms.Cursor PieceCursor;

    /// <summary>
    /// The square a piece was last dropped on; -1 until the first drop, as for SquareFrom.
    /// </summary>
    internal static int SquareTo;

    internal static int MovesInListView;

    internal static global::SharpChess.frmMain ShownMainWindow;

    internal static global::SharpChess.frmMain MainWindow;

    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit /* unit */, global::Microsoft.FSharp.Core.Unit /* unit */> BoardRefreshAction;

    internal static global::System.Drawing.Color LightSquareColor;

    internal static global::System.Drawing.Color DarkSquareColor;

    internal static global::System.Drawing.Color SelectedSquareColor;

    internal static global::System.Drawing.Color HintSquareColor;

    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit /* unit */, global::Microsoft.FSharp.Core.Unit /* unit */> MoveListResetAction;

    internal static global::SharpChess.frmDifficulty DifficultyForm;

    internal static global::System.Windows.Forms.Button CancelButton;

    internal static global::System.Windows.Forms.Button OkButton;

    internal static global::System.Windows.Forms.TrackBar LevelTrackBar;

    internal static global::System.Windows.Forms.RadioButton LevelRadioButton;

    internal static global::System.Windows.Forms.RadioButton CustomRadioButton;

    /// <summary>
    /// Taken from DifficultyControls, like the other difficulty controls.
    /// </summary>
    internal static global::System.Windows.Forms.CheckBox RestrictSearchDepthCheckBox;

    internal static global::System.Windows.Forms.NumericUpDown MovesUpDown;

    internal static global::System.Windows.Forms.NumericUpDown MinutesUpDown;

    /// <summary>
    /// Main assigns this the same control as MovesUpDown, again before its KeyUp handler is
    /// attached, so both names refer to one NumericUpDown.
    /// </summary>
    internal static global::System.Windows.Forms.NumericUpDown MovesUpDownForKeys;

    /// <summary>
    /// Main assigns this the same control as MinutesUpDown, for the same reason as
    /// MovesUpDownForKeys.
    /// </summary>
    internal static global::System.Windows.Forms.NumericUpDown MinutesUpDownForKeys;

    internal static global::System.Windows.Forms.MenuItem MoveNowMenuItem;

    internal static global::System.Windows.Forms.MenuItem NewGameMenuItem;

    internal static global::System.Windows.Forms.MenuItem OpenGameMenuItem;

    internal static global::System.Windows.Forms.MenuItem SaveGameMenuItem;

    internal static global::System.Windows.Forms.MenuItem UndoMoveMenuItem;

    internal static global::System.Windows.Forms.MenuItem RedoMoveMenuItem;

    internal static global::System.Windows.Forms.MenuItem UndoAllMovesMenuItem;

    internal static global::System.Windows.Forms.MenuItem RedoAllMovesMenuItem;

    internal static global::System.Windows.Forms.MenuItem ThinkMenuItem;

    internal static global::System.Windows.Forms.MenuItem PausePlayMenuItem;

    internal static global::System.Windows.Forms.MenuItem ResumePlayMenuItem;

    internal static global::System.Windows.Forms.MenuItem FlipBoardMenuItem;

    internal static global::System.Windows.Forms.ToolBar MainToolBar;

    internal static global::System.Windows.Forms.Timer ClockTimer;

    internal static global::System.Windows.Forms.ComboBox WhiteIntelligenceComboBox;

    internal static global::System.Windows.Forms.ComboBox BlackIntelligenceComboBox;

    internal static global::System.Windows.Forms.MenuItem DifficultyMenuItem;

    internal static global::System.Windows.Forms.MenuItem ShowThinkingMenuItem;

    internal static global::System.Windows.Forms.MenuItem ShowOpeningsMenuItem;

    internal static global::System.Windows.Forms.MenuItem ExitMenuItem;

    internal static global::System.Windows.Forms.MenuItem CopyFenMenuItem;

    internal static global::System.Windows.Forms.MenuItem PasteFenMenuItem;

    internal static global::System.Windows.Forms.TreeView OpeningsTreeView;

    internal static global::System.Windows.Forms.Button BookAddButton;

    internal static global::System.Windows.Forms.Button BookDeleteButton;

    internal static global::System.Windows.Forms.Button BookSaveButton;

    internal static global::System.Windows.Forms.Button BookBestButton;

    internal static int SearchDepth;

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread for the clipboard, which
    /// the FEN copy and paste menu items depend on, and for common dialogs such as open and save.
    /// Removing this attribute breaks those features at run time.
    /// </summary>
    [global::System.STAThread()]
    public static void Main()
    {
      // No piece held, no square dropped on, no possible moves and no moves in the list view,
      // before any handler is attached, so no event can see uninitialised state.
      Startup.SquareFrom = -1;
      Startup.MovesPossible = new global::System.Collections.Generic.List<global::FSharpChess.Move>();
      Startup.InMouseDown = false;
      Startup.PieceCursor = null;
      Startup.SquareTo = -1;
      Startup.MovesInListView = 0;
      // The one main window: main.form, later passed to Application.Run, is this form, and
      // ShownMainWindow is set to it once it shows.
      Startup.MainWindow = new global::SharpChess.frmMain();
      Startup.BoardRefreshAction = new global::FSharpChess.main.RefreshAction();
      // Fixed board colours as RGB triples. The selected and hint colours below are built from
      // these same channels brightened.
      Startup.LightSquareColor = global::System.Drawing.Color.FromArgb(229, 197, 105);
      Startup.DarkSquareColor = global::System.Drawing.Color.FromArgb(189, 117, 53);
      // Math.Min clamps each channel to 255 because Color.FromArgb throws ArgumentException for
      // any component outside 0 to 255. Here the red channel 277 is clamped, giving FromArgb(255,
      // 245, 153). Keep the clamp if the brightening offset is changed.
      Startup.SelectedSquareColor = global::System.Drawing.Color.FromArgb(global::System.Math.Min(277, 255), global::System.Math.Min(245, 255), global::System.Math.Min(153, 255));
      // None of these values exceed 255, so the result is FromArgb(237, 165, 101). The clamp only
      // guards against a future change to the offsets.
      Startup.HintSquareColor = global::System.Drawing.Color.FromArgb(global::System.Math.Min(237, 255), global::System.Math.Min(165, 255), global::System.Math.Min(101, 255));
      Startup.MoveListResetAction = new global::FSharpChess.main.ResetActionHandler();
      // The difficulty dialog must exist before its controls are read from DifficultyControls in
      // the statements that follow.
      Startup.DifficultyForm = new global::SharpChess.frmDifficulty();
      Startup.CancelButton = global::FSharpChess.main.DifficultyControls.btnCancel;
      // Each pattern of CreateEvent plus AddToObservable builds an F# event from add and remove
      // handler delegates and subscribes the final object as the observer. The control field
      // assigned just before each one names the control whose event is wired; here that is the
      // dialog's cancel button.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.CancelClickAdd(), new global::FSharpChess.main.CancelClickRemove(), new global::FSharpChess.main.CancelClickDelegate()), new global::FSharpChess.main.CancelClick());
      Startup.OkButton = global::FSharpChess.main.DifficultyControls.btnOK;
      // OK has two Click handlers: one applies the difficulty, the next closes the dialog with
      // OK.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.OkClickApplyAdd(), new global::FSharpChess.main.OkClickApplyRemove(), new global::FSharpChess.main.OkClickApplyDelegate()), new global::FSharpChess.main.OkClickApply());
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.OkClickCloseAdd(), new global::FSharpChess.main.OkClickCloseRemove(), new global::FSharpChess.main.OkClickCloseDelegate()), new global::FSharpChess.main.OkClickClose());
      Startup.LevelTrackBar = global::FSharpChess.main.DifficultyControls.trkLevel;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.LevelScrollAdd(), new global::FSharpChess.main.LevelScrollRemove(), new global::FSharpChess.main.LevelScrollDelegate()), new global::FSharpChess.main.LevelScroll());
      Startup.LevelRadioButton = global::FSharpChess.main.DifficultyControls.radLevel;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.LevelCheckedChangedAdd(), new global::FSharpChess.main.LevelCheckedChangedRemove(), new global::FSharpChess.main.LevelCheckedChangedDelegate()), new global::FSharpChess.main.LevelCheckedChanged());
      Startup.CustomRadioButton = global::FSharpChess.main.DifficultyControls.radCustom;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.CustomCheckedChangedAdd(), new global::FSharpChess.main.CustomCheckedChangedRemove(), new global::FSharpChess.main.CustomCheckedChangedDelegate()), new global::FSharpChess.main.CustomCheckedChanged());
      Startup.RestrictSearchDepthCheckBox = global::FSharpChess.main.DifficultyControls.chkRestrictSearchDepth;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.RestrictSearchDepthCheckedChangedAdd(), new global::FSharpChess.main.RestrictSearchDepthCheckedChangedRemove(), new global::FSharpChess.main.RestrictSearchDepthCheckedChangedDelegate()), new global::FSharpChess.main.RestrictSearchDepthCheckedChanged());
      Startup.MovesUpDown = global::FSharpChess.main.DifficultyControls.numMoves;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.MovesValueChangedAdd(), new global::FSharpChess.main.MovesValueChangedRemove(), new global::FSharpChess.main.MovesValueChangedDelegate()), new global::FSharpChess.main.MovesValueChanged());
      Startup.MinutesUpDown = global::FSharpChess.main.DifficultyControls.numMinutes;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.MinutesValueChangedAdd(), new global::FSharpChess.main.MinutesValueChangedRemove(), new global::FSharpChess.main.MinutesValueChangedDelegate()), new global::FSharpChess.main.MinutesValueChanged());
      Startup.MovesUpDownForKeys = global::FSharpChess.main.DifficultyControls.numMoves;
      // These subscribe to key events rather than EventArgs, separately from the value-changed
      // subscriptions made on the same controls just above.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.Windows.Forms.KeyEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.Forms.KeyEventHandler, global::System.Windows.Forms.KeyEventArgs>(new global::FSharpChess.main.MovesKeyUpAdd(), new global::FSharpChess.main.MovesKeyUpRemove(), new global::FSharpChess.main.MovesKeyUpDelegate()), new global::FSharpChess.main.MovesKeyUp());
      Startup.MinutesUpDownForKeys = global::FSharpChess.main.DifficultyControls.numMinutes;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.Windows.Forms.KeyEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.Forms.KeyEventHandler, global::System.Windows.Forms.KeyEventArgs>(new global::FSharpChess.main.MinutesKeyUpAdd(), new global::FSharpChess.main.MinutesKeyUpRemove(), new global::FSharpChess.main.MinutesKeyUpDelegate()), new global::FSharpChess.main.MinutesKeyUp());
      // The Funcs events below are engine-side notifications, published as observables, that the
      // UI reacts to. They are attached before CreateBoard and GameLoadGame so that nothing raised
      // during loading is missed.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<string>((global::System.IObservable<string>)global::FSharpChess.Funcs.eventMC.Publish, new global::FSharpChess.main.MessageReceived());
      // The thinking and board-position handlers are fields of main; the others are made here.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventTh.Publish, global::FSharpChess.main.ThinkingChangedHandler);
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventBPC.Publish, global::FSharpChess.main.BoardPositionChangedHandler);
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventGP.Publish, new global::FSharpChess.main.GamePaused());
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventGR.Publish, new global::FSharpChess.main.GameResumed());
      // From here on, main-window menu items, the toolbar, the timer and the openings editor are
      // wired one control at a time. The pattern is to assign the field and then subscribe the
      // next event.
      Startup.MoveNowMenuItem = global::FSharpChess.main.MainWindowModule.mnuMoveNow;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.MoveNowClickAdd(), new global::FSharpChess.main.MoveNowClickRemove(), new global::FSharpChess.main.MoveNowClickDelegate()), new global::FSharpChess.main.MoveNowClick());
      Startup.NewGameMenuItem = global::FSharpChess.main.MainWindowModule.mnuNew;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.NewGameClickAdd(), new global::FSharpChess.main.NewGameClickRemove(), new global::FSharpChess.main.NewGameClickDelegate()), new global::FSharpChess.main.NewGameClick());
      Startup.OpenGameMenuItem = global::FSharpChess.main.MainWindowModule.mnuOpen;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.OpenGameClickAdd(), new global::FSharpChess.main.OpenGameClickRemove(), new global::FSharpChess.main.OpenGameClickDelegate()), new global::FSharpChess.main.OpenGameClick());
      Startup.SaveGameMenuItem = global::FSharpChess.main.MainWindowModule.mnuSave;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.SaveGameClickAdd(), new global::FSharpChess.main.SaveGameClickRemove(), new global::FSharpChess.main.SaveGameClickDelegate()), new global::FSharpChess.main.SaveGameClick());
      Startup.UndoMoveMenuItem = global::FSharpChess.main.MainWindowModule.mnuUndoMove;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.UndoMoveClickAdd(), new global::FSharpChess.main.UndoMoveClickRemove(), new global::FSharpChess.main.UndoMoveClickDelegate()), new global::FSharpChess.main.UndoMoveClick());
      Startup.RedoMoveMenuItem = global::FSharpChess.main.MainWindowModule.mnuRedoMove;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.RedoMoveClickAdd(), new global::FSharpChess.main.RedoMoveClickRemove(), new global::FSharpChess.main.RedoMoveClickDelegate()), new global::FSharpChess.main.RedoMoveClick());
      Startup.UndoAllMovesMenuItem = global::FSharpChess.main.MainWindowModule.mnuUndoAllMoves;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.UndoAllMovesClickAdd(), new global::FSharpChess.main.UndoAllMovesClickRemove(), new global::FSharpChess.main.UndoAllMovesClickDelegate()), new global::FSharpChess.main.UndoAllMovesClick());
      Startup.RedoAllMovesMenuItem = global::FSharpChess.main.MainWindowModule.mnuRedoAllMoves;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.RedoAllMovesClickAdd(), new global::FSharpChess.main.RedoAllMovesClickRemove(), new global::FSharpChess.main.RedoAllMovesClickDelegate()), new global::FSharpChess.main.RedoAllMovesClick());
      Startup.ThinkMenuItem = global::FSharpChess.main.MainWindowModule.mnuThink;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ThinkClickAdd(), new global::FSharpChess.main.ThinkClickRemove(), new global::FSharpChess.main.ThinkClickDelegate()), new global::FSharpChess.main.ThinkClick());
      Startup.PausePlayMenuItem = global::FSharpChess.main.MainWindowModule.mnuPausePlay;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.PausePlayClickAdd(), new global::FSharpChess.main.PausePlayClickRemove(), new global::FSharpChess.main.PausePlayClickDelegate()), new global::FSharpChess.main.PausePlayClick());
      Startup.ResumePlayMenuItem = global::FSharpChess.main.MainWindowModule.mnuResumePlay;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ResumePlayClickAdd(), new global::FSharpChess.main.ResumePlayClickRemove(), new global::FSharpChess.main.ResumePlayClickDelegate()), new global::FSharpChess.main.ResumePlayClick());
      Startup.FlipBoardMenuItem = global::FSharpChess.main.MainWindowModule.mnuFlipBoard;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.FlipBoardClickAdd(), new global::FSharpChess.main.FlipBoardClickRemove(), new global::FSharpChess.main.FlipBoardClickDelegate()), new global::FSharpChess.main.FlipBoardClick());
      Startup.MainToolBar = global::FSharpChess.main.MainWindowModule.tbr;
      // Toolbar clicks carry ToolBarButtonClickEventArgs, so a single handler serves every button
      // on the toolbar.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.Windows.Forms.ToolBarButtonClickEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.Forms.ToolBarButtonClickEventHandler, global::System.Windows.Forms.ToolBarButtonClickEventArgs>(new global::FSharpChess.main.ToolBarButtonClickAdd(), new global::FSharpChess.main.ToolBarButtonClickRemove(), new global::FSharpChess.main.ToolBarButtonClickDelegate()), new global::FSharpChess.main.ToolBarButtonClick());
      Startup.ClockTimer = global::FSharpChess.main.MainWindowModule.timer;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ClockTimerTickAdd(), new global::FSharpChess.main.ClockTimerTickRemove(), new global::FSharpChess.main.ClockTimerTickDelegate()), new global::FSharpChess.main.ClockTimerTick());
      Startup.WhiteIntelligenceComboBox = global::FSharpChess.main.MainWindowModule.cboIntellegenceWhite;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.WhiteIntellegenceSelectedIndexChangedAdd(), new global::FSharpChess.main.WhiteIntellegenceSelectedIndexChangedRemove(), new global::FSharpChess.main.WhiteIntellegenceSelectedIndexChangedDelegate()), new global::FSharpChess.main.WhiteIntellegenceSelectedIndexChanged());
      Startup.BlackIntelligenceComboBox = global::FSharpChess.main.MainWindowModule.cboIntellegenceBlack;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.BlackIntellegenceSelectedIndexChangedAdd(), new global::FSharpChess.main.BlackIntellegenceSelectedIndexChangedRemove(), new global::FSharpChess.main.BlackIntellegenceSelectedIndexChangedDelegate()), new global::FSharpChess.main.BlackIntellegenceSelectedIndexChanged());
      Startup.DifficultyMenuItem = global::FSharpChess.main.MainWindowModule.mnuDifficulty;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.DifficultyClickAdd(), new global::FSharpChess.main.DifficultyClickRemove(), new global::FSharpChess.main.DifficultyClickDelegate()), new global::FSharpChess.main.DifficultyClick());
      Startup.ShowThinkingMenuItem = global::FSharpChess.main.MainWindowModule.mnuShowThinking;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ShowThinkingClickAdd(), new global::FSharpChess.main.ShowThinkingClickRemove(), new global::FSharpChess.main.ShowThinkingClickDelegate()), new global::FSharpChess.main.ShowThinkingClick());
      Startup.ShowOpeningsMenuItem = global::FSharpChess.main.MainWindowModule.mnuShowOpenings;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ShowOpeningsClickAdd(), new global::FSharpChess.main.ShowOpeningsClickRemove(), new global::FSharpChess.main.ShowOpeningsClickDelegate()), new global::FSharpChess.main.ShowOpeningsClick());
      Startup.ExitMenuItem = global::FSharpChess.main.MainWindowModule.mnuExit;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ExitClickAdd(), new global::FSharpChess.main.ExitClickRemove(), new global::FSharpChess.main.ExitClickDelegate()), new global::FSharpChess.main.ExitClick());
      // The window's Closing event, however it is closed, stops the thinking and saves the
      // game.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.ComponentModel.CancelEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.ComponentModel.CancelEventHandler, global::System.ComponentModel.CancelEventArgs>(new global::FSharpChess.main.MainWindowClosingAdd(), new global::FSharpChess.main.MainWindowClosingRemove(), new global::FSharpChess.main.MainWindowClosingDelegate()), new global::FSharpChess.main.MainWindowClosing());
      Startup.CopyFenMenuItem = global::FSharpChess.main.MainWindowModule.mnuCopyFEN;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.CopyFenClickAdd(), new global::FSharpChess.main.CopyFenClickRemove(), new global::FSharpChess.main.CopyFenClickDelegate()), new global::FSharpChess.main.CopyFenClick());
      Startup.PasteFenMenuItem = global::FSharpChess.main.MainWindowModule.mnuPasteFEN;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.PasteFenClickAdd(), new global::FSharpChess.main.PasteFenClickRemove(), new global::FSharpChess.main.PasteFenClickDelegate()), new global::FSharpChess.main.PasteFenClick());
      Startup.OpeningsTreeView = global::FSharpChess.main.MainWindowModule.opntreeView;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.OpeningsTreeClickAdd(), new global::FSharpChess.main.OpeningsTreeClickRemove(), new global::FSharpChess.main.OpeningsTreeClickDelegate()), new global::FSharpChess.main.OpeningsTreeClick());
      Startup.BookAddButton = global::FSharpChess.main.MainWindowModule.addbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.BookAddClickAdd(), new global::FSharpChess.main.BookAddClickRemove(), new global::FSharpChess.main.BookAddClickDelegate()), new global::FSharpChess.main.BookAddClick());
      Startup.BookDeleteButton = global::FSharpChess.main.MainWindowModule.delbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.BookDeleteClickAdd(), new global::FSharpChess.main.BookDeleteClickRemove(), new global::FSharpChess.main.BookDeleteClickDelegate()), new global::FSharpChess.main.BookDeleteClick());
      Startup.BookSaveButton = global::FSharpChess.main.MainWindowModule.savbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.BookSaveClickAdd(), new global::FSharpChess.main.BookSaveClickRemove(), new global::FSharpChess.main.BookSaveClickDelegate()), new global::FSharpChess.main.BookSaveClick());
      Startup.BookBestButton = global::FSharpChess.main.MainWindowModule.bestbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.BookBestClickAdd(), new global::FSharpChess.main.BookBestClickRemove(), new global::FSharpChess.main.BookBestClickDelegate()), new global::FSharpChess.main.BookBestClick());
      // The board must be created before the saved game is loaded into it.
      global::FSharpChess.Funcs.CreateBoard();
      // The game is loaded only after every handler is attached, so any events raised while
      // loading reach the UI.
      global::FSharpChess.Funcs.GameLoadGame();
      // Cursors are loaded before the window is shown, so the first paint and mouse move have them
      // available.
      global::FSharpChess.main.MainWindowModule.LoadCursors();
      global::FSharpChess.main.SetUpSquares(null);
      // The title is set before Show.
      global::FSharpChess.main.MainWindowModule.Text = "F#Chess";
      global::FSharpChess.main.ShowIntellegence(null);
      global::FSharpChess.main.StartClocks(null);
      global::FSharpChess.main.LoadOpenings(null);
      // StartPlay and the ShownMainWindow assignment run after the window is visible.
      global::FSharpChess.main.MainWindowModule.Show();
      global::FSharpChess.main.StartPlay(null);
      Startup.ShownMainWindow = global::FSharpChess.main.MainWindowModule;
      // This blocks until the main form closes. Nothing placed after this call runs while the game
      // is open.
      global::System.Windows.Forms.Application.Run(global::FSharpChess.main.form);
    }
  }
}
