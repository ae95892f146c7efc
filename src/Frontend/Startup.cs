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
    /// Holds -1 until a move is selected, so any reader has to treat a negative value as "no
    /// selection" rather than as an index into MoveHistory.
    /// </summary>
    internal static int SelectedMoveIndex;

    internal static global::System.Collections.Generic.List<global::FSharpChess.Move> MoveHistory;

    /// <summary>
    /// Starts false in Main. It is a plain static bool with no locking, so it should only be read
    /// and written on the UI thread.
    /// </summary>
    internal static bool IsBusy;

    internal static global::System.Windows.Forms.Cursor SavedCursor;

    /// <summary>
    /// Uses -1 as the "no square pending" value, matching the sentinel convention of
    /// SelectedMoveIndex.
    /// </summary>
    internal static int PendingSquare;

    internal static int MoveCount;

    internal static global::SharpChess.frmMain ActiveMainForm;

    internal static global::SharpChess.frmMain MainWindow;

    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit /* unit */, global::Microsoft.FSharp.Core.Unit /* unit */> BoardRefreshAction;

    internal static global::System.Drawing.Color LightSquareColor;

    internal static global::System.Drawing.Color DarkSquareColor;

    internal static global::System.Drawing.Color HighlightLightColor;

    internal static global::System.Drawing.Color HighlightDarkColor;

    internal static global::Microsoft.FSharp.Core.FSharpFunc<global::Microsoft.FSharp.Core.Unit /* unit */, global::Microsoft.FSharp.Core.Unit /* unit */> ResetAction;

    internal static global::SharpChess.frmDifficulty DifficultyForm;

    internal static global::System.Windows.Forms.Button CancelButton;

    internal static global::System.Windows.Forms.Button OkButton;

    internal static global::System.Windows.Forms.TrackBar LevelTrackBar;

    internal static global::System.Windows.Forms.RadioButton LevelRadioButton;

    internal static global::System.Windows.Forms.RadioButton CustomRadioButton;

    /// <summary>
    /// Shares a field with the other difficulty controls, which are all taken from the same
    /// DifficultyControls source.
    /// </summary>
    internal static global::System.Windows.Forms.CheckBox RestrictSearchDepthCheckBox;

    internal static global::System.Windows.Forms.NumericUpDown MovesLimitUpDown;

    internal static global::System.Windows.Forms.NumericUpDown MinutesUpDown;

    /// <summary>
    /// Main assigns this the same control as MovesLimitUpDown. The second field exists so that a
    /// key handler can be attached next to it, so both names refer to one NumericUpDown.
    /// </summary>
    internal static global::System.Windows.Forms.NumericUpDown MovesLimitSpinner;

    /// <summary>
    /// Main assigns this the same control as MinutesUpDown, for the same reason as
    /// MovesLimitSpinner.
    /// </summary>
    internal static global::System.Windows.Forms.NumericUpDown MinutesSpinner;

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

    internal static global::System.Windows.Forms.Timer RefreshTimer;

    internal static global::System.Windows.Forms.ComboBox WhiteIntelligenceComboBox;

    internal static global::System.Windows.Forms.ComboBox BlackIntelligenceComboBox;

    internal static global::System.Windows.Forms.MenuItem DifficultyMenuItem;

    internal static global::System.Windows.Forms.MenuItem ShowThinkingMenuItem;

    internal static global::System.Windows.Forms.MenuItem ShowOpeningsMenuItem;

    internal static global::System.Windows.Forms.MenuItem ExitMenuItem;

    internal static global::System.Windows.Forms.MenuItem CopyFenMenuItem;

    internal static global::System.Windows.Forms.MenuItem PasteFenMenuItem;

    internal static global::System.Windows.Forms.TreeView OpeningsTreeView;

    internal static global::System.Windows.Forms.Button AddButton;

    internal static global::System.Windows.Forms.Button DeleteButton;

    internal static global::System.Windows.Forms.Button SaveButton;

    internal static global::System.Windows.Forms.Button BestButton;

    internal static int SearchDepth;

    /// <summary>
    /// Windows Forms needs a single-threaded apartment on the UI thread for the clipboard, which
    /// the FEN copy and paste menu items depend on, and for common dialogs such as open and save.
    /// Removing this attribute breaks those features at run time.
    /// </summary>
    [global::System.STAThread()]
    public static void Main()
    {
      // Reset the selection and pending-square sentinels to -1 and clear the move list and
      // counters before any handler is attached, so no event can see uninitialised state.
      Startup.SelectedMoveIndex = -1;
      Startup.MoveHistory = new global::System.Collections.Generic.List<global::FSharpChess.Move>();
      Startup.IsBusy = false;
      Startup.SavedCursor = null;
      Startup.PendingSquare = -1;
      Startup.MoveCount = 0;
      // Creating a second frmMain here is separate from the form later passed to Application.Run.
      // MainWindow and ActiveMainForm are set from different sources.
      Startup.MainWindow = new global::SharpChess.frmMain();
      Startup.BoardRefreshAction = new global::FSharpChess.main.RefreshAction();
      // Fixed board colours as RGB triples. The highlight colours below are built from these same
      // channels brightened.
      Startup.LightSquareColor = global::System.Drawing.Color.FromArgb(229, 197, 105);
      Startup.DarkSquareColor = global::System.Drawing.Color.FromArgb(189, 117, 53);
      // Math.Min clamps each channel to 255 because Color.FromArgb throws ArgumentException for
      // any component outside 0 to 255. Here the red channel 277 is clamped, giving FromArgb(255,
      // 245, 153). Keep the clamp if the brightening offset is changed.
      Startup.HighlightLightColor = global::System.Drawing.Color.FromArgb(global::System.Math.Min(277, 255), global::System.Math.Min(245, 255), global::System.Math.Min(153, 255));
      // None of these values exceed 255, so the result is FromArgb(237, 165, 101). The clamp only
      // guards against a future change to the offsets.
      Startup.HighlightDarkColor = global::System.Drawing.Color.FromArgb(global::System.Math.Min(237, 255), global::System.Math.Min(165, 255), global::System.Math.Min(101, 255));
      Startup.ResetAction = new global::FSharpChess.main.ResetActionHandler();
      // The difficulty dialog must exist before its controls are read from DifficultyControls in
      // the statements that follow.
      Startup.DifficultyForm = new global::SharpChess.frmDifficulty();
      Startup.CancelButton = global::FSharpChess.main.DifficultyControls.btnCancel;
      // Each pattern of CreateEvent plus AddToObservable builds an F# event from add and remove
      // handler delegates and subscribes the final object as the observer. The control field
      // assigned just before each one names the control whose event is wired; here that is the
      // dialog's cancel button.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ap(), new global::FSharpChess.main.aq(), new global::FSharpChess.main.at()), new global::FSharpChess.main.au());
      Startup.OkButton = global::FSharpChess.main.DifficultyControls.btnOK;
      // OK and the next subscription both follow the OkButton assignment, so two separate events
      // are wired at this point.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.av(), new global::FSharpChess.main.aw(), new global::FSharpChess.main.ay()), new global::FSharpChess.main.az());
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ba(), new global::FSharpChess.main.bb(), new global::FSharpChess.main.bd()), new global::FSharpChess.main.be());
      Startup.LevelTrackBar = global::FSharpChess.main.DifficultyControls.trkLevel;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.bf(), new global::FSharpChess.main.bg(), new global::FSharpChess.main.bi()), new global::FSharpChess.main.bj());
      Startup.LevelRadioButton = global::FSharpChess.main.DifficultyControls.radLevel;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.bk(), new global::FSharpChess.main.bl(), new global::FSharpChess.main.bn()), new global::FSharpChess.main.bo());
      Startup.CustomRadioButton = global::FSharpChess.main.DifficultyControls.radCustom;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.bp(), new global::FSharpChess.main.bq(), new global::FSharpChess.main.bs()), new global::FSharpChess.main.bt());
      Startup.RestrictSearchDepthCheckBox = global::FSharpChess.main.DifficultyControls.chkRestrictSearchDepth;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.bu(), new global::FSharpChess.main.bv(), new global::FSharpChess.main.bx()), new global::FSharpChess.main.bz());
      Startup.MovesLimitUpDown = global::FSharpChess.main.DifficultyControls.numMoves;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ca(), new global::FSharpChess.main.cb(), new global::FSharpChess.main.cd()), new global::FSharpChess.main.ce());
      Startup.MinutesUpDown = global::FSharpChess.main.DifficultyControls.numMinutes;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.cf(), new global::FSharpChess.main.cg(), new global::FSharpChess.main.ci()), new global::FSharpChess.main.cj());
      Startup.MovesLimitSpinner = global::FSharpChess.main.DifficultyControls.numMoves;
      // These subscribe to key events rather than EventArgs, separately from the value-changed
      // subscriptions made on the same controls just above.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.Windows.Forms.KeyEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.Forms.KeyEventHandler, global::System.Windows.Forms.KeyEventArgs>(new global::FSharpChess.main.ck(), new global::FSharpChess.main.cl(), new global::FSharpChess.main.co()), new global::FSharpChess.main.cp());
      Startup.MinutesSpinner = global::FSharpChess.main.DifficultyControls.numMinutes;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.Windows.Forms.KeyEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.Forms.KeyEventHandler, global::System.Windows.Forms.KeyEventArgs>(new global::FSharpChess.main.cq(), new global::FSharpChess.main.cr(), new global::FSharpChess.main.ct()), new global::FSharpChess.main.cu());
      // The Funcs events below are engine-side notifications, published as observables, that the
      // UI reacts to. They are attached before CreateBoard and GameLoadGame so that nothing raised
      // during loading is missed.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<string>((global::System.IObservable<string>)global::FSharpChess.Funcs.eventMC.Publish, new global::FSharpChess.main.cv());
      // nw and ob are existing handler instances that are reused here rather than newly
      // constructed.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventTh.Publish, global::FSharpChess.main.nw);
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventBPC.Publish, global::FSharpChess.main.ob);
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventGP.Publish, new global::FSharpChess.main.cw());
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::Microsoft.FSharp.Core.Unit /* unit */>((global::System.IObservable<global::Microsoft.FSharp.Core.Unit /* unit */>)global::FSharpChess.Funcs.eventGR.Publish, new global::FSharpChess.main.cx());
      // From here on, main-window menu items, the toolbar, the timer and the openings editor are
      // wired one control at a time. The pattern is to assign the field and then subscribe the
      // next event.
      Startup.MoveNowMenuItem = global::FSharpChess.main.MainWindowModule.mnuMoveNow;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.cy(), new global::FSharpChess.main.cz(), new global::FSharpChess.main.db()), new global::FSharpChess.main.dc());
      Startup.NewGameMenuItem = global::FSharpChess.main.MainWindowModule.mnuNew;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.dd(), new global::FSharpChess.main.de(), new global::FSharpChess.main.dg()), new global::FSharpChess.main.dh());
      Startup.OpenGameMenuItem = global::FSharpChess.main.MainWindowModule.mnuOpen;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.di(), new global::FSharpChess.main.dj(), new global::FSharpChess.main.dl()), new global::FSharpChess.main.dm());
      Startup.SaveGameMenuItem = global::FSharpChess.main.MainWindowModule.mnuSave;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.dn(), new global::FSharpChess.main.dp(), new global::FSharpChess.main.dr()), new global::FSharpChess.main.ds());
      Startup.UndoMoveMenuItem = global::FSharpChess.main.MainWindowModule.mnuUndoMove;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.dt(), new global::FSharpChess.main.du(), new global::FSharpChess.main.dw()), new global::FSharpChess.main.dx());
      Startup.RedoMoveMenuItem = global::FSharpChess.main.MainWindowModule.mnuRedoMove;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.dy(), new global::FSharpChess.main.dz(), new global::FSharpChess.main.eb()), new global::FSharpChess.main.ec());
      Startup.UndoAllMovesMenuItem = global::FSharpChess.main.MainWindowModule.mnuUndoAllMoves;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ed(), new global::FSharpChess.main.ee(), new global::FSharpChess.main.eg()), new global::FSharpChess.main.eh());
      Startup.RedoAllMovesMenuItem = global::FSharpChess.main.MainWindowModule.mnuRedoAllMoves;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ei(), new global::FSharpChess.main.ej(), new global::FSharpChess.main.el()), new global::FSharpChess.main.em());
      Startup.ThinkMenuItem = global::FSharpChess.main.MainWindowModule.mnuThink;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.en(), new global::FSharpChess.main.eo(), new global::FSharpChess.main.eq()), new global::FSharpChess.main.er());
      Startup.PausePlayMenuItem = global::FSharpChess.main.MainWindowModule.mnuPausePlay;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.es(), new global::FSharpChess.main.et(), new global::FSharpChess.main.ev()), new global::FSharpChess.main.ew());
      Startup.ResumePlayMenuItem = global::FSharpChess.main.MainWindowModule.mnuResumePlay;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ex(), new global::FSharpChess.main.ey(), new global::FSharpChess.main.fa()), new global::FSharpChess.main.fb());
      Startup.FlipBoardMenuItem = global::FSharpChess.main.MainWindowModule.mnuFlipBoard;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.fc(), new global::FSharpChess.main.fd(), new global::FSharpChess.main.ff()), new global::FSharpChess.main.fg());
      Startup.MainToolBar = global::FSharpChess.main.MainWindowModule.tbr;
      // Toolbar clicks carry ToolBarButtonClickEventArgs, so a single handler serves every button
      // on the toolbar.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.Windows.Forms.ToolBarButtonClickEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.Windows.Forms.ToolBarButtonClickEventHandler, global::System.Windows.Forms.ToolBarButtonClickEventArgs>(new global::FSharpChess.main.fh(), new global::FSharpChess.main.fi(), new global::FSharpChess.main.fk()), new global::FSharpChess.main.fl());
      Startup.RefreshTimer = global::FSharpChess.main.MainWindowModule.timer;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.fm(), new global::FSharpChess.main.fn(), new global::FSharpChess.main.fp()), new global::FSharpChess.main.fq());
      Startup.WhiteIntelligenceComboBox = global::FSharpChess.main.MainWindowModule.cboIntellegenceWhite;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.fr(), new global::FSharpChess.main.fs(), new global::FSharpChess.main.fu()), new global::FSharpChess.main.fv());
      Startup.BlackIntelligenceComboBox = global::FSharpChess.main.MainWindowModule.cboIntellegenceBlack;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.fw(), new global::FSharpChess.main.fx(), new global::FSharpChess.main.fz()), new global::FSharpChess.main.ga());
      Startup.DifficultyMenuItem = global::FSharpChess.main.MainWindowModule.mnuDifficulty;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.gb(), new global::FSharpChess.main.gc(), new global::FSharpChess.main.ge()), new global::FSharpChess.main.gf());
      Startup.ShowThinkingMenuItem = global::FSharpChess.main.MainWindowModule.mnuShowThinking;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.gg(), new global::FSharpChess.main.gh(), new global::FSharpChess.main.gj()), new global::FSharpChess.main.gk());
      Startup.ShowOpeningsMenuItem = global::FSharpChess.main.MainWindowModule.mnuShowOpenings;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.gl(), new global::FSharpChess.main.gm(), new global::FSharpChess.main.go()), new global::FSharpChess.main.gp());
      Startup.ExitMenuItem = global::FSharpChess.main.MainWindowModule.mnuExit;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.gq(), new global::FSharpChess.main.gr(), new global::FSharpChess.main.gt()), new global::FSharpChess.main.gu());
      // A second subscription after Exit uses CancelEventArgs, which lets its handler veto the
      // action by setting Cancel.
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.ComponentModel.CancelEventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.ComponentModel.CancelEventHandler, global::System.ComponentModel.CancelEventArgs>(new global::FSharpChess.main.gv(), new global::FSharpChess.main.gw(), new global::FSharpChess.main.gy()), new global::FSharpChess.main.gz());
      Startup.CopyFenMenuItem = global::FSharpChess.main.MainWindowModule.mnuCopyFEN;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ha(), new global::FSharpChess.main.hb(), new global::FSharpChess.main.hd()), new global::FSharpChess.main.he());
      Startup.PasteFenMenuItem = global::FSharpChess.main.MainWindowModule.mnuPasteFEN;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.hf(), new global::FSharpChess.main.hg(), new global::FSharpChess.main.hi()), new global::FSharpChess.main.hj());
      Startup.OpeningsTreeView = global::FSharpChess.main.MainWindowModule.opntreeView;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.hk(), new global::FSharpChess.main.hl(), new global::FSharpChess.main.hn()), new global::FSharpChess.main.ho());
      Startup.AddButton = global::FSharpChess.main.MainWindowModule.addbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.hp(), new global::FSharpChess.main.hq(), new global::FSharpChess.main.hs()), new global::FSharpChess.main.ht());
      Startup.DeleteButton = global::FSharpChess.main.MainWindowModule.delbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.hu(), new global::FSharpChess.main.hv(), new global::FSharpChess.main.hx()), new global::FSharpChess.main.hy());
      Startup.SaveButton = global::FSharpChess.main.MainWindowModule.savbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.hz(), new global::FSharpChess.main.ia(), new global::FSharpChess.main.ic()), new global::FSharpChess.main.id());
      Startup.BestButton = global::FSharpChess.main.MainWindowModule.bestbutton;
      global::Microsoft.FSharp.Control.CommonExtensions.AddToObservable<global::System.EventArgs>(global::Microsoft.FSharp.Core.CompilerServices.RuntimeHelpers.CreateEvent<global::System.EventHandler, global::System.EventArgs>(new global::FSharpChess.main.ie(), new global::FSharpChess.main.ig(), new global::FSharpChess.main.ii()), new global::FSharpChess.main.ij());
      // The board must be created before the saved game is loaded into it.
      global::FSharpChess.Funcs.CreateBoard();
      // The game is loaded only after every handler is attached, so any events raised while
      // loading reach the UI.
      global::FSharpChess.Funcs.GameLoadGame();
      // Cursors are loaded before the window is shown, so the first paint and mouse move have them
      // available.
      global::FSharpChess.main.MainWindowModule.LoadCursors();
      global::FSharpChess.main.js(null);
      // The title is set before Show so the window never appears with its designer default title.
      global::FSharpChess.main.MainWindowModule.Text = "F#Chess";
      global::FSharpChess.main.ko(null);
      global::FSharpChess.main.kp(null);
      global::FSharpChess.main.kq(null);
      // The later setup call and the ActiveMainForm assignment run after the window is visible.
      global::FSharpChess.main.MainWindowModule.Show();
      global::FSharpChess.main.jn(null);
      Startup.ActiveMainForm = global::FSharpChess.main.MainWindowModule;
      // This blocks until the main form closes. Nothing placed after this call runs while the game
      // is open.
      global::System.Windows.Forms.Application.Run(global::FSharpChess.main.form);
    }
  }
}
