/*
 * Runs the real window under test: WindowFixture starts Startup.Main once on its own STA thread,
 * and every step runs on that thread through ui, which blocks until the step is done. Since a
 * modal dialog blocks the ui call that opened it, whenShown starts a helper thread beforehand that
 * finds the dialog and acts on it from within the dialog's own message loop. Each test begins with
 * a new game and both sides Human, set by the constructor xUnit runs before every test.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using FSharpChess;
using Frontend;

/// <summary>
/// The program as Startup.Main starts it, on a thread of its own under Xvfb; the window is
/// closed when the window tests are done.
/// </summary>
public sealed class WindowFixture : IDisposable {
  /// <summary>
  /// A fresh temp file per run, named with a 32-digit hex Guid, so runs never share or overwrite a
  /// saved game.
  /// </summary>
  public readonly string SavedGame = Path.Combine(Path.GetTempPath(), "fsharpchess-" + Guid.NewGuid().ToString("N") + ".txt");
  readonly Thread thread;

  public WindowFixture()
  {
    // Set before the thread starts so the program reads and writes this file rather than its usual
    // one.
    Funcs.SavedGameFile = SavedGame;
    thread = new Thread(Startup.Main);
    // Windows Forms needs a single-threaded apartment for its controls and the clipboard;
    // IsBackground keeps the thread from holding the test process open if the window never closes.
    thread.SetApartmentState(ApartmentState.STA);
    thread.IsBackground = true;
    thread.Start();
    var until = DateTime.Now.AddSeconds(30);
    // Waits up to 30 seconds for the window's handle, since Invoke needs a created handle.
    while ((Startup.ShownMainWindow == null || !Startup.ShownMainWindow.IsHandleCreated) && DateTime.Now < until)
      Thread.Sleep(50);
    // An empty Invoke returns only once the window's message loop is running, so tests start
    // against a live window.
    window_tests.ui(() => { });
  }

  public void Dispose()
  {
    // Close runs on the window's thread; the join waits at most 10 seconds, and then the
    // saved-game file is removed.
    window_tests.ui(() => Startup.MainWindow.Close());
    thread.Join(10000);
    File.Delete(SavedGame);
  }
}

/// <summary>
/// What the window does, each step done on the window's thread through the handlers Startup
/// wired and module main's functions.
/// </summary>
public class window_tests : IClassFixture<WindowFixture> {
  readonly WindowFixture fixture;
  static SharpChess.frmMain w => Startup.MainWindow;

  /// <summary>
  /// xUnit makes a new instance for each test, so this runs before every one: both players become
  /// Human, then New Game is clicked.
  /// </summary>
  public window_tests(WindowFixture fixture)
  {
    this.fixture = fixture;
    ui(() =>
    {
      Attack.PlayerWhite.Intellegence = oIntellegence.Human;
      Attack.PlayerBlack.Intellegence = oIntellegence.Human;
      w.mnuNew.PerformClick();
    });
  }

  /// <summary>
  /// Runs on the window's thread, after every update already sent to it.
  /// </summary>
  internal static void ui(Action action) => Startup.MainWindow.Invoke(action);

  /// <summary>
  /// Acts on the first dialog of type T to open, from the window's thread, while a test waits on it.
  /// </summary>
  static Thread whenShown<T>(Action<T> act) where T : Form
  {
    // Polls every 100 ms for 200 rounds, about 20 seconds, and then gives up without error, so the
    // test's Join returns and its assertions fail instead.
    var clicker = new Thread(() =>
    {
      for (int i = 0; i < 200; i++)
      {
        Thread.Sleep(100);
        bool done = false;
        ui(() =>
        {
          // The main window is excluded and only visible forms count, so with T = Form any other
          // window the program opens will match.
          var dialog = Application.OpenForms.OfType<T>().FirstOrDefault(f => f != w && f.Visible);
          // done is set on the window's thread and read after Invoke returns, which happens only
          // once the action has run.
          if (dialog != null) { act(dialog); done = true; }
        });
        if (done) return;
      }
    });
    // Started before the test opens the dialog, because ShowDialog then blocks that test's ui call
    // until the dialog closes.
    clicker.Start();
    return clicker;
  }

  /// <summary>
  /// Moves are given in the notation FindMove reads, such as "Nf3", and made through Funcs without
  /// touching the board controls.
  /// </summary>
  static void play(string text) => ui(() => Funcs.MakeAMove(Funcs.FindMove(text, Funcs.gm)));

  static void drag(int from, int to) => ui(() =>
  {
    // Sets the state a mouse press and release would leave, with squares counted from 0 for a1 to
    // 63 for h8, then lets main finish the move as on a drop; the allowed moves are the legal
    // moves of the piece on the from square.
    main.m_squareFrom = from;
    main.m_movesPossible = Move_gen.GenerateLegalMoves(Funcs.gm.Sqs[from], Funcs.gm);
    main.m_squareTo = to;
    main.TryMoveToSquare(null);
  });

  /// <summary>
  /// One row per move number, cells joined by spaces and rows by " / "; a move without Black's
  /// reply leaves an empty last cell, hence "1 e4 " with a trailing space.
  /// </summary>
  static string moveList() => string.Join(" / ", w.lvwMoveHistory.Items.Cast<ListViewItem>()
    .Select(item => string.Join(" ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));

  [Fact]
  public void test_start_shows_the_game()
  {
    // Flushes pending updates before reading the board: e1 at [4, 0] holds the king and e4 at [4,
    // 3] is empty.
    ui(() => { });
    Assert.NotNull(w.m_picSquares[4, 0].Image);
    Assert.Null(w.m_picSquares[4, 3].Image);
    Assert.NotEmpty(w.opntreeView.Nodes);
    // 2.2 seconds covers two ticks of the one-second timer, so White's clock must have moved off
    // zero.
    Thread.Sleep(2200);
    ui(() => Assert.NotEqual("00:00:00", w.lblWhiteClock.Text));
  }

  [Fact]
  public void test_drag_and_drop_move()
  {
    // From square 12 (e2) to 28 (e4).
    drag(12, 28);
    ui(() =>
    {
      Assert.Equal("e4", string.Join(" ", Funcs.gm.MhstStr));
      Assert.Equal("1 e4 ", moveList());
      Assert.NotNull(w.m_picSquares[4, 3].Image);
      Assert.Null(w.m_picSquares[4, 1].Image);
      // An empty square picks nothing up.
      main.PieceMouseDown(w.m_picSquares[4, 4], null);
      Assert.False(main.m_blnInMouseDown);
    });
    // A drop where the piece cannot go puts it back.
    drag(52, 28);
    ui(() =>
    {
      Assert.Single(Funcs.gm.MhstStr);
      Assert.NotNull(w.m_picSquares[4, 6].Image);
      Assert.Equal(-1, main.m_squareFrom);
    });
    // The computer to move, stopped as the piece is picked up, thinks on after such a drop.
    ui(() =>
    {
      // Black is to move after 1.e4 and made Computer with a long budget; SuspendPondering leaves
      // the search stopped, and after the refused drop IsThinking must be true again.
      main.ChangeGame(() => Funcs.New_Internal("rnbqkbnr/pppppppp/8/8/4P3/8/PPPP1PPP/RNBQKBNR b KQkq e3 0 1"), true);
      Funcs.SetDifficulty(1, 60, 31);
      w.cboIntellegenceBlack.SelectedIndex = 1;
      Funcs.SuspendPondering();
    });
    drag(52, 28);
    ui(() =>
    {
      Assert.True(Funcs.IsThinking);
      // Set back to Human so later tests are not answered by the computer.
      w.cboIntellegenceBlack.SelectedIndex = 0;
    });
  }

  [Fact]
  public void test_promotion_choice()
  {
    ui(() => main.ChangeGame(() => Funcs.New_Internal("8/4P3/8/8/8/8/k7/4K3 w - - 0 1"), true));
    // Started before the drag because the promotion choice opens as a dialog; it clicks the Knight
    // button.
    var clicker = whenShown<SharpChess.frmPieceSelector>(f => ((Button) f.Controls["btnKnight"]).PerformClick());
    drag(52, 60);
    clicker.Join();
    Assert.Equal("e8=N", Funcs.gm.MhstStr.Single());
    // Sqs holds the id of the piece on a square, used here to look up what now stands on e8.
    Assert.Equal(enmName.Knight, Funcs.gm.Pcs[Funcs.gm.Sqs[60]].Name);
  }

  [Fact]
  public void test_new_game()
  {
    play("d4");
    play("d5");
    ui(() => w.mnuNew.PerformClick());
    ui(() =>
    {
      Assert.Empty(Funcs.gm.Mhst);
      Assert.Empty(w.lvwMoveHistory.Items);
      // d2, at [3, 1], holds its pawn again after the new game.
      Assert.NotNull(w.m_picSquares[3, 1].Image);
    });
  }

  [Fact]
  public void test_undo_and_redo()
  {
    play("e4");
    play("e5");
    play("Nf3");
    ui(() => w.mnuUndoMove.PerformClick());
    ui(() => Assert.Equal("1 e4 e5", moveList()));
    // The toolbar's Undo button does what the menu item does.
    ui(() => new main.ToolBarButtonClick().Invoke(new ToolBarButtonClickEventArgs(w.tbr.Buttons.Cast<ToolBarButton>().First(b => (string) b.Tag == "Undo"))));
    ui(() => Assert.Equal("1 e4 ", moveList()));
    ui(() => w.mnuRedoAllMoves.PerformClick());
    // Redo All restores both undone moves, so three moves show in two rows.
    ui(() => Assert.Equal("1 e4 e5 / 2 Nf3 ", moveList()));
    ui(() => w.mnuUndoAllMoves.PerformClick());
    ui(() =>
    {
      Assert.Equal("", moveList());
      // With no moves left, only redo is possible.
      Assert.True(w.mnuRedoMove.Enabled);
      Assert.False(w.mnuUndoMove.Enabled);
    });
    ui(() => w.mnuRedoMove.PerformClick());
    ui(() => Assert.Equal("e4", string.Join(" ", Funcs.gm.MhstStr)));
  }

  [Fact]
  public void test_flip_board()
  {
    ui(() => w.mnuFlipBoard.PerformClick());
    ui(() =>
    {
      Assert.True(Funcs.wbmuts.Orientation.IsOriBlack);
      // Flipped, a1 is drawn at the top right, Top 1 and Left 295, the mirror of its normal place
      // at Top 295, Left 1.
      Assert.Equal(1, w.m_picSquares[0, 0].Top);
      Assert.Equal(295, w.m_picSquares[0, 0].Left);
      w.mnuFlipBoard.PerformClick();
    });
    ui(() => Assert.Equal(295, w.m_picSquares[0, 0].Top));
  }

  [Fact]
  public void test_computer_chosen_in_combo_replies()
  {
    ui(() => Funcs.SetDifficulty(120, 1, 3));
    play("a3");
    // Index 1 is Computer, and choosing it alone makes Black reply to a3.
    ui(() => w.cboIntellegenceBlack.SelectedIndex = 1);
    computer_tests.waitForMoves(2, 30);
    // Set back to Human before asserting, so the computer is not left playing if an assertion
    // fails.
    ui(() => w.cboIntellegenceBlack.SelectedIndex = 0);
    Assert.Equal(2, Funcs.gm.Mhst.Count);
    Assert.True(Attack.PlayerBlack.Intellegence.IsHuman);
  }

  [Fact]
  public void test_think_show_thinking_move_now_pause()
  {
    ui(() => main.ChangeGame(() => Funcs.New_Internal("r1bqkbnr/pppp1ppp/2n5/4p3/4P3/5N2/PPPP1PPP/RNBQKB1R w KQkq - 2 3"), true));
    // A long budget keeps the search running through the 1.5-second sleep, so its first depth
    // report is shown and Move Now is enabled.
    ui(() => Funcs.SetDifficulty(1, 60, 31));
    ui(() => w.mnuThink.PerformClick());
    Thread.Sleep(1500);
    ui(() =>
    {
      Assert.Contains("Depth 1,", w.anltextBox.Text);
      Assert.True(w.mnuMoveNow.Enabled);
      w.mnuMoveNow.PerformClick();
    });
    computer_tests.waitForMoves(1, 20);
    Assert.Single(Funcs.gm.Mhst);
    ui(() => w.mnuPausePlay.PerformClick());
    ui(() => Assert.True(w.lblGamePaused.Visible && w.mnuResumePlay.Enabled));
    ui(() => w.mnuResumePlay.PerformClick());
    ui(() => Assert.False(w.lblGamePaused.Visible));
  }

  [Fact]
  public void test_difficulty_ok_and_cancel()
  {
    // A custom time of 30 moves in 15 minutes gives each move 15 * 60 / 30 = 30 seconds; the
    // restricted depth takes the track bar's value, 4.
    var ok = whenShown<SharpChess.frmDifficulty>(f =>
    {
      f.radCustom.Checked = true;
      f.numMoves.Value = 30;
      f.numMinutes.Value = 15;
      f.chkRestrictSearchDepth.Checked = true;
      f.trkLevel.Value = 4;
      f.btnOK.PerformClick();
    });
    ui(() => w.mnuDifficulty.PerformClick());
    ok.Join();
    Assert.Equal(TimeSpan.FromSeconds(30), Attack.PlayerWhite.CurrentMaxSearchTime);
    Assert.Equal(4, Search.MaximumSearchDepth);
    // Cancel must leave both settings as OK set them, checked this time on Black's time.
    var cancel = whenShown<SharpChess.frmDifficulty>(f =>
    {
      f.numMinutes.Value = 60;
      f.chkRestrictSearchDepth.Checked = false;
      f.btnCancel.PerformClick();
    });
    ui(() => w.mnuDifficulty.PerformClick());
    cancel.Join();
    Assert.Equal(TimeSpan.FromSeconds(30), Attack.PlayerBlack.CurrentMaxSearchTime);
    Assert.Equal(4, Search.MaximumSearchDepth);
  }

  [Fact]
  public void test_copy_then_paste_fen_and_a_bad_paste()
  {
    play("e4");
    play("c5");
    string fen = null;
    ui(() =>
    {
      // The FEN is read before Copy FEN and New Game, so the paste must bring back exactly this
      // position with an empty move list.
      fen = Funcs.GetFEN(Funcs.gm);
      w.mnuCopyFEN.PerformClick();
      w.mnuNew.PerformClick();
    });
    ui(() => w.mnuPasteFEN.PerformClick());
    ui(() =>
    {
      Assert.Equal(fen, Funcs.GetFEN(Funcs.gm));
      Assert.Equal("", moveList());
      // Puts text that is not a FEN on the clipboard for the next paste.
      Clipboard.SetDataObject("not a position", true);
    });
    // The game stays as it was, and the computer to move thinks on.
    string shown = null;
    // Matches whatever form opens during the bad paste; the position is read while that form is
    // open, and then it is closed.
    var closer = whenShown<Form>(f => { shown = Funcs.GetFEN(Funcs.gm); f.Close(); });
    ui(() =>
    {
      Funcs.SetDifficulty(1, 60, 31);
      // White is to move, so choosing Computer starts the search that must still be running after
      // the failed paste.
      w.cboIntellegenceWhite.SelectedIndex = 1;
      w.mnuPasteFEN.PerformClick();
    });
    closer.Join();
    Assert.Equal(fen, shown);
    ui(() =>
    {
      Assert.True(Funcs.IsThinking);
      w.cboIntellegenceWhite.SelectedIndex = 0;
    });
  }

  [Fact]
  public void test_exit_saves_the_game()
  {
    play("e4");
    play("e5");
    // Calls the closing handler directly, so the game is saved without the window closing; the
    // saved file's second line holds the moves.
    ui(() => new main.MainWindowClosing().Invoke(new CancelEventArgs()));
    Assert.Equal("e4 e5", File.ReadAllLines(fixture.SavedGame)[1]);
    ui(() =>
    {
      w.mnuNew.PerformClick();
      // Loading the save after a new game must bring both moves back into the list.
      Funcs.GameLoadGame();
    });
    ui(() => Assert.Equal("1 e4 e5", moveList()));
  }

  /// <summary>
  /// Puts this book in a file of its own and shows it, as the window does at the start.
  /// </summary>
  string useBook(string book)
  {
    // A unique file per call, so one test's book changes never reach another's.
    string file = Path.Combine(Path.GetTempPath(), "fsharpchess-book-" + Guid.NewGuid().ToString("N") + ".txt");
    File.WriteAllText(file, book);
    // BookFile is set before LoadOpenings reads it, both on the window's thread.
    ui(() => { Opn.BookFile = file; main.LoadOpenings(null); });
    return file;
  }

  /// <summary>
  /// Renders the tree as text: each node's text, followed by its children in parentheses when it
  /// has any, with siblings separated by spaces.
  /// </summary>
  static string tree(TreeNodeCollection nodes) =>
    string.Join(" ", nodes.Cast<TreeNode>().Select(n => n.Nodes.Count == 0 ? n.Text : n.Text + "(" + tree(n.Nodes) + ")"));

  [Fact]
  public void test_book_loads_into_the_tree_and_shows_or_hides()
  {
    // Lines sharing a first move merge, so "e4 e5 Nf3" and "e4 c5" become one e4 node with
    // children e5 and c5. The file can be deleted at once because the synchronous ui call has
    // already loaded it.
    File.Delete(useBook("e4 e5 Nf3\ne4 c5\nd4 d5\n"));
    ui(() =>
    {
      Assert.Equal("e4(e5(Nf3) c5) d4(d5)", tree(w.opntreeView.Nodes));
      // Toggling Show Openings hides the tree and all four buttons, and toggling it again shows
      // them.
      w.mnuShowOpenings.PerformClick();
      Assert.False(w.opntreeView.Visible || w.addbutton.Visible || w.bestbutton.Visible);
      w.mnuShowOpenings.PerformClick();
      Assert.True(w.opntreeView.Visible && w.delbutton.Visible && w.savbutton.Visible);
    });
  }

  [Fact]
  public void test_clicked_line_replays_with_both_sides_human()
  {
    File.Delete(useBook("e4 e5 Nf3 Nc6\nd4 d5\n"));
    play("c4");
    ui(() =>
    {
      Attack.PlayerBlack.Intellegence = oIntellegence.Computer;
      // The node path e4, e5, Nf3: the line is replayed from the first move, replacing the game's
      // c4, and Black was made Computer first so the click can be seen setting both sides back to
      // Human.
      w.opntreeView.SelectedNode = w.opntreeView.Nodes[0].Nodes[0].Nodes[0];
      // The handler is called directly with an empty event.
      new main.OpeningsTreeClick().Invoke(EventArgs.Empty);
    });
    ui(() =>
    {
      Assert.Equal("e4 e5 Nf3", string.Join(" ", Funcs.gm.MhstStr));
      Assert.Equal("1 e4 e5 / 2 Nf3 ", moveList());
      Assert.True(Attack.PlayerWhite.Intellegence.IsHuman && Attack.PlayerBlack.Intellegence.IsHuman);
      Assert.True(Opn.inOpening);
    });
  }

  [Fact]
  public void test_add_then_save_then_a_fresh_load()
  {
    string file = useBook("e4 e5\n");
    play("d4");
    play("Nf6");
    // Add puts the game's moves, d4 Nf6, into the tree as a new line, and Save writes every line
    // to the book file, one per row.
    ui(() => { w.addbutton.PerformClick(); w.savbutton.PerformClick(); });
    Assert.Equal(new[] { "e4 e5", "d4 Nf6" }, File.ReadAllLines(file));
    // Reloading from the file must give the same tree.
    ui(() => main.LoadOpenings(null));
    ui(() => Assert.Equal("e4(e5) d4(Nf6)", tree(w.opntreeView.Nodes)));
    File.Delete(file);
  }

  [Fact]
  public void test_delete_removes_the_move_and_what_follows()
  {
    File.Delete(useBook("e4 e5 Nf3 Nc6\ne4 e5 Bc4\ne4 c5\n"));
    ui(() =>
    {
      // Nodes[0].Nodes[0] is e5 under e4, so deleting it drops Nf3, Nc6 and Bc4 with it and leaves
      // c5 first, which the second delete then removes.
      w.opntreeView.SelectedNode = w.opntreeView.Nodes[0].Nodes[0];
      w.delbutton.PerformClick();
    });
    ui(() => Assert.Equal("e4(c5)", tree(w.opntreeView.Nodes)));
    ui(() =>
    {
      w.opntreeView.SelectedNode = w.opntreeView.Nodes[0].Nodes[0];
      w.delbutton.PerformClick();
    });
    ui(() => Assert.Equal("e4", tree(w.opntreeView.Nodes)));
  }

  [Fact]
  public void test_best_changes_the_computers_book_reply()
  {
    File.Delete(useBook("e4 e5 Nf3\ne4 c5\ne4 e6\n"));
    play("e4");
    // Before the change the book's reply is e5, the first reply listed.
    Assert.Equal("e5", Opn.BookMove(Funcs.gm.MhstStr));
    ui(() =>
    {
      // Nodes[0].Nodes[1] is c5; Best moves it to the front of e4's replies, and the computer then
      // takes it from the book.
      w.opntreeView.SelectedNode = w.opntreeView.Nodes[0].Nodes[1];
      w.bestbutton.PerformClick();
    });
    ui(() =>
    {
      Assert.Equal("e4(c5 e5(Nf3) e6)", tree(w.opntreeView.Nodes));
      w.cboIntellegenceBlack.SelectedIndex = 1;
    });
    computer_tests.waitForMoves(2, 20);
    ui(() => w.cboIntellegenceBlack.SelectedIndex = 0);
    Assert.Equal("e4 c5", string.Join(" ", Funcs.gm.MhstStr));
  }
}
