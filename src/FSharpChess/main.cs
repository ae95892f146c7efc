using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    /// <summary>
    /// The rest of module main: the window and dialog Startup made, the engine events' handlers,
    /// the setup steps Startup calls, and what the handler bodies share.
    /// </summary>
    public static partial class main
    {
        public static SharpChess.frmMain MainWindowModule { get { return Frontend.Startup.MainWindow; } }
        public static Form form { get { return Frontend.Startup.MainWindow; } }
        public static SharpChess.frmDifficulty DifficultyDialog { get { return Frontend.Startup.DifficultyForm; } }

        /// <summary>
        /// Handlers of eventTh (thinking started or ended) and eventBPC (board position changed).
        /// </summary>
        public static readonly FSharpFunc<Unit, Unit> ThinkingChangedHandler = new ThinkingChanged();
        public static readonly FSharpFunc<Unit, Unit> BoardPositionChangedHandler = new BoardPositionChanged();

        /// <summary>
        /// Redraws the board on the window's thread, whichever thread changed the game.
        /// </summary>
        [Serializable]
        internal sealed class RefreshAction : FSharpFunc<Unit, Unit>
        {
            public override Unit Invoke(Unit unitVar0)
            {
                OnUIThread(() => { lock (Funcs.GameLock) { RefreshBoard(null); } });
                return null;
            }
        }

        /// <summary>
        /// Empties the move list when another game replaces the current one.
        /// </summary>
        [Serializable]
        internal sealed class ResetActionHandler : FSharpFunc<Unit, Unit>
        {
            public override Unit Invoke(Unit unitVar0)
            {
                MainWindow.lvwMoveHistory.Items.Clear();
                MovesInListView = 0;
                return null;
            }
        }

        /// <summary>
        /// Plays the move with this text, as the openings tree replays a line.
        /// </summary>
        [Serializable]
        internal sealed class ReplayOpeningMove : FSharpFunc<string, Unit>
        {
            public override Unit Invoke(string text)
            {
                Funcs.SuspendPondering();
                Move mv;
                lock (Funcs.GameLock)
                {
                    mv = Funcs.FindMove(text, Funcs.gm);
                }
                if (mv != null)
                    Funcs.MakeAMove(mv);
                return null;
            }
        }

        /// <summary>
        /// Runs the action on the window's thread; once the window is closed there is nothing to
        /// update.
        /// </summary>
        internal static void OnUIThread(Action action)
        {
            if (MainWindow.IsDisposed)
                return;
            if (MainWindow.InvokeRequired)
                MainWindow.BeginInvoke(action);
            else
                action();
        }

        /// <summary>
        /// Square colours: light and dark, the held piece's square, and where it may go.
        /// </summary>
        internal static void ColourSquares(Unit unitVar0)
        {
            for (int square = 0; square < 64; square++)
            {
                bool dark = ((Ref.fi[square] + Ref.ri[square]) & 1) == 0;
                MainWindow.m_picSquares[Ref.fi[square], Ref.ri[square]].BackColor = dark ? BlackSquareColour : WhiteSquareColour;
            }
            if (m_squareFrom != -1)
                MainWindow.m_picSquares[Ref.fi[m_squareFrom], Ref.ri[m_squareFrom]].BackColor = SelectedColour;
            if (m_movesPossible != null)
            {
                foreach (Move mv in m_movesPossible)
                    MainWindow.m_picSquares[Ref.fi[mv.To], Ref.ri[mv.To]].BackColor = HintColour;
            }
        }

        /// <summary>
        /// Takes the last ply off the move list: a black move empties its column, a white one its row.
        /// </summary>
        internal static void RemoveMoveHistoryItem(Unit unitVar0)
        {
            ListView.ListViewItemCollection items = MainWindow.lvwMoveHistory.Items;
            if (items.Count > 0)
            {
                ListViewItem last = items[items.Count - 1];
                if (last.SubItems[1].Text != "" && last.SubItems[2].Text != "")
                    last.SubItems[2].Text = "";
                else
                    items.RemoveAt(items.Count - 1);
            }
            MovesInListView = MovesInListView - 1;
        }

        internal static MenuItem MenuItemFor(string tag)
        {
            switch (tag)
            {
                case "New": return MainWindow.mnuNew;
                case "Open": return MainWindow.mnuOpen;
                case "Save": return MainWindow.mnuSave;
                case "Undo": return MainWindow.mnuUndoMove;
                case "Redo": return MainWindow.mnuRedoMove;
                case "Think": return MainWindow.mnuThink;
                case "Move Now": return MainWindow.mnuMoveNow;
                case "Pause": return MainWindow.mnuPausePlay;
                case "Resume": return MainWindow.mnuResumePlay;
                default: return MainWindow.mnuFlipBoard;
            }
        }

        /// <summary>
        /// Menu items, toolbar buttons and combo boxes as the game stands; the title says when it
        /// is over.
        /// </summary>
        internal static void RefreshStatus(Unit unitVar0)
        {
            bool thinking = Funcs.IsThinking;
            MainWindow.mnuUndoMove.Enabled = MainWindow.mnuUndoAllMoves.Enabled = Funcs.gm.Mhst.Count > 0;
            MainWindow.mnuRedoMove.Enabled = MainWindow.mnuRedoAllMoves.Enabled = Funcs.CanRedo;
            MainWindow.mnuThink.Enabled = !thinking;
            MainWindow.mnuMoveNow.Enabled = thinking;
            MainWindow.mnuPausePlay.Enabled = !Funcs.IsPaused;
            MainWindow.mnuResumePlay.Enabled = Funcs.IsPaused;
            foreach (ToolBarButton button in MainWindow.tbr.Buttons)
                button.Enabled = MenuItemFor((string) button.Tag).Enabled;
            ShowIntellegence(null);
            string over = Funcs.GameOver();
            MainWindow.Text = over == null ? "F#Chess" : "F#Chess - " + over;
        }

        /// <summary>
        /// A change to the game, bracketed by the computer's thinking, then the board redrawn; a
        /// change that replaces the game empties the move list first.
        /// </summary>
        internal static void ChangeGame(Action change, bool replacesGame)
        {
            Funcs.SuspendPondering();
            if (replacesGame)
                MoveListResetAction.Invoke(null);
            change();
            Funcs.eventBPC.Trigger(null);
            Funcs.ResumePondering();
        }

        internal static void OpenGame(Unit unitVar0)
        {
            var dialog = new OpenFileDialog { Filter = "Games (*.txt)|*.txt|All files (*.*)|*.*" };
            if (dialog.ShowDialog(MainWindow) != DialogResult.OK)
                return;
            try
            {
                ChangeGame(() => Funcs.LoadGame(dialog.FileName), true);
            }
            catch (Exception ex)
            {
                Funcs.eventBPC.Trigger(null);
                MessageBox.Show(ex.Message);
                Funcs.ResumePondering();
            }
        }

        internal static void SaveGame(Unit unitVar0)
        {
            var dialog = new SaveFileDialog { Filter = "Games (*.txt)|*.txt|All files (*.*)|*.*", DefaultExt = "txt" };
            if (dialog.ShowDialog(MainWindow) == DialogResult.OK)
                Funcs.SaveGame(dialog.FileName);
        }

        internal static void FlipBoard(Unit unitVar0)
        {
            Funcs.wbmuts.Orientation = Funcs.wbmuts.Orientation.IsOriWhite ? oOrientation.OriBlack : oOrientation.OriWhite;
            MainWindow.mnuFlipBoard.Checked = Funcs.wbmuts.Orientation.IsOriBlack;
            LayoutBoardLabels(null);
            BoardRefreshAction.Invoke(null);
        }

        internal static void SetIntellegence(Player player, ComboBox combo)
        {
            Funcs.SuspendPondering();
            player.Intellegence = combo.SelectedIndex == 1 ? oIntellegence.Computer : oIntellegence.Human;
            Funcs.ResumePondering();
        }

        /// <summary>
        /// OK in the difficulty dialog: a level gives level minutes for 60 moves, custom its own
        /// moves and minutes; a restricted search goes as deep as the level, else as deep as the
        /// engine's tables allow.
        /// </summary>
        internal static void ApplyDifficulty(Unit unitVar0)
        {
            SharpChess.frmDifficulty dialog = DifficultyDialog;
            int level = dialog.trkLevel.Value;
            Funcs.SetDifficulty(dialog.radLevel.Checked ? 60 : (int) dialog.numMoves.Value,
                dialog.radLevel.Checked ? level : (int) dialog.numMinutes.Value,
                dialog.chkRestrictSearchDepth.Checked ? level : 31);
        }

        internal static void ShowDifficulty(Unit unitVar0)
        {
            SharpChess.frmDifficulty dialog = DifficultyDialog;
            dialog.Text = (dialog.radLevel.Checked ? "Difficulty: level " + dialog.trkLevel.Value
                : "Difficulty: " + dialog.numMoves.Value + " moves in " + dialog.numMinutes.Value + " minutes")
                + (dialog.chkRestrictSearchDepth.Checked ? ", depth " + dialog.trkLevel.Value : "");
        }

        internal static void ShowOpenings(bool show)
        {
            MainWindow.mnuShowOpenings.Checked = show;
            foreach (Control control in new Control[] { MainWindow.opntreeView, MainWindow.addbutton, MainWindow.delbutton, MainWindow.savbutton, MainWindow.bestbutton })
                control.Visible = show;
        }

        /// <summary>
        /// A click on the openings tree selects the line clicked, which the tree may not have done
        /// yet when its Click event comes.
        /// </summary>
        internal static void SelectClickedNode(EventArgs e)
        {
            MouseEventArgs click = e as MouseEventArgs;
            TreeNode node = click == null ? null : MainWindow.opntreeView.GetNodeAt(click.X, click.Y);
            if (node != null)
                MainWindow.opntreeView.SelectedNode = node;
        }

        /// <summary>
        /// Delete or Best on the selected line of the openings tree, then the tree redrawn.
        /// </summary>
        internal static void ChangeBook(Action<IList<string>> change)
        {
            TreeNode selected = MainWindow.opntreeView.SelectedNode;
            if (selected == null)
                return;
            change(BuildNodePath(FSharpList<string>.Empty, selected).ToList());
            Opn.FillTree(MainWindow.opntreeView);
        }

        /// <summary>
        /// The squares take part in drag and drop: pressing one picks its piece up, dropping on
        /// one names the target; then the board is laid out.
        /// </summary>
        public static void SetUpSquares(Unit unitVar0)
        {
            foreach (PictureBox picture in MainWindow.m_picSquares)
            {
                picture.AllowDrop = true;
                picture.MouseDown += (sender, e) => PieceMouseDown(sender, null);
                picture.DragEnter += (sender, e) => e.Effect = DragDropEffects.Move;
                picture.DragOver += (sender, e) => e.Effect = DragDropEffects.Move;
                picture.DragDrop += (sender, e) => m_squareTo = Convert.ToInt32(((PictureBox) sender).Tag);
                picture.GiveFeedback += (sender, e) =>
                {
                    e.UseDefaultCursors = m_curPieceCursor == null;
                    if (m_curPieceCursor != null)
                        Cursor.Current = m_curPieceCursor;
                };
            }
            LayoutBoardLabels(null);
        }

        /// <summary>
        /// The combo boxes show who plays each side.
        /// </summary>
        public static void ShowIntellegence(Unit unitVar0)
        {
            MainWindow.cboIntellegenceWhite.SelectedIndex = Attack.PlayerWhite.Intellegence.IsComputer ? 1 : 0;
            MainWindow.cboIntellegenceBlack.SelectedIndex = Attack.PlayerBlack.Intellegence.IsComputer ? 1 : 0;
        }

        /// <summary>
        /// The clocks tick.
        /// </summary>
        public static void StartClocks(Unit unitVar0)
        {
            MainWindow.timer.Start();
        }

        /// <summary>
        /// The openings tree shows the book.
        /// </summary>
        public static void LoadOpenings(Unit unitVar0)
        {
            Opn.LoadBook();
            Opn.FillTree(MainWindow.opntreeView);
            ShowOpenings(MainWindow.mnuShowOpenings.Checked);
        }

        /// <summary>
        /// Once the window shows: the first refresh, and the computer's first move if it is to move.
        /// </summary>
        public static void StartPlay(Unit unitVar0)
        {
            BoardRefreshAction.Invoke(null);
            Funcs.ResumePondering();
        }
    }
}
