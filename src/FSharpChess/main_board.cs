/*
 * Links the Windows Forms main window to the shared game in Funcs.gm, with state properties that
 * read and write Frontend.Startup so other code sees the same values. RefreshBoard redraws
 * squares, clock highlights and evaluation labels from the game, syncs the move list with the
 * history through MovesInListView and selects the matching opening-tree node. A drag starts in
 * PieceMouseDown, which suspends pondering, records the origin in m_squareFrom and the legal moves
 * in m_movesPossible, then runs the drag. A Move drop goes to TryMoveToSquare, which must find a
 * matching move for m_squareTo; any other outcome redraws the piece on its origin and resumes
 * pondering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    public static partial class main
    {
        /// <summary>
        /// Holds -1 when no piece is being dragged, as set after every move or cancelled drag;
        /// RefreshBoard leaves this square blank while it is set.
        /// </summary>
        public static int m_squareFrom { get { return Frontend.Startup.SquareFrom; } set { Frontend.Startup.SquareFrom = value; } }
        /// <summary>
        /// Filled with the dragged piece's legal moves at mouse-down, then set to an empty list
        /// after a move or to null after a cancelled drag.
        /// </summary>
        public static List<Move> m_movesPossible { get { return Frontend.Startup.MovesPossible; } set { Frontend.Startup.MovesPossible = value; } }
        public static bool m_blnInMouseDown { get { return Frontend.Startup.InMouseDown; } set { Frontend.Startup.InMouseDown = value; } }
        public static Cursor m_curPieceCursor { get { return Frontend.Startup.PieceCursor; } set { Frontend.Startup.PieceCursor = value; } }
        public static int m_squareTo { get { return Frontend.Startup.SquareTo; } set { Frontend.Startup.SquareTo = value; } }
        /// <summary>
        /// Counts move-history entries (half-moves) already shown, not list rows;
        /// AddMoveHistoryItem raises it by one per entry.
        /// </summary>
        public static int MovesInListView { get { return Frontend.Startup.MovesInListView; } set { Frontend.Startup.MovesInListView = value; } }
        public static SharpChess.frmMain ShownMainWindow { get { return Frontend.Startup.ShownMainWindow; } }
        internal static SharpChess.frmMain MainWindow { get { return Frontend.Startup.MainWindow; } }

        /// <summary>
        /// A non-empty message is appended to the analysis box with a trailing newline, while an
        /// empty string clears the box, which is how RefreshBoard wipes it on each redraw.
        /// </summary>
        internal static void AppendMessage(string msg)
        {
            if (!string.Equals(msg, ""))
            {
                MainWindow.anltextBox.Text = string.Concat(string.Concat(MainWindow.anltextBox.Text, msg), Environment.NewLine);
                return;
            }
            MainWindow.anltextBox.Text = "";
        }

        /// <summary>
        /// Nothing is shown while Search.gmanals.getimm() returns true; calls from another thread
        /// are sent through Invoke, which waits until the UI thread has appended the text.
        /// </summary>
        internal static void ShowMessage(string msg)
        {
            if (!Search.gmanals.getimm())
            {
                if (MainWindow.InvokeRequired)
                {
                    MainWindow.Invoke(new Converter<string, Unit>(text => { AppendMessage(text); return null; }), new object[] { msg });
                    return;
                }
                AppendMessage(msg);
            }
        }

        internal static FSharpFunc<Unit, Unit> BoardRefreshAction { get { return Frontend.Startup.BoardRefreshAction; } }
        internal static Color WhiteSquareColour { get { return Frontend.Startup.LightSquareColor; } }
        internal static Color BlackSquareColour { get { return Frontend.Startup.DarkSquareColor; } }
        internal static Color SelectedColour { get { return Frontend.Startup.SelectedSquareColor; } }
        internal static Color HintColour { get { return Frontend.Startup.HintSquareColor; } }

        /// <summary>
        /// Chooses the image from the piece's colour and name through UI.imageIndex; the same index
        /// picks the drag cursor in PieceMouseDown.
        /// </summary>
        internal static Image PieceImage(int pieceid)
        {
            return MainWindow.imgPieces.Images[UI.imageIndex(Funcs.gm.Pcs[pieceid].pcIsWhite, Funcs.gm.Pcs[pieceid].Name)];
        }

        /// <summary>
        /// Each row holds a move number, a white column and a black column. A white move adds a new
        /// row numbered Count + 1; a black move replaces the last row with one pairing the previous
        /// entry and this one. Example: after 1.e4 one row "1 | e4 | " exists and MovesInListView
        /// is 1; black's reply builds "1", MhstStr[0], MhstStr[1] and swaps it in. Only the move's
        /// colour is read; its text comes from MhstStr[MovesInListView], so callers must pass the
        /// entry at that index.
        /// </summary>
        internal static void AddMoveHistoryItem(Move move)
        {
            ListView.ListViewItemCollection items = MainWindow.lvwMoveHistory.Items;
            string[] columns;
            if (Funcs.gm.Pcs[move.mvPiece].pcIsWhite)
            {
                columns = new string[] { (items.Count + 1).ToString(), Funcs.gm.MhstStr[MovesInListView], "" };
                items.Add(new ListViewItem(columns));
            }
            else
            {
                // As the first entry, black moved first, so the row gets an empty white column
                // instead of pairing with an earlier move.
                if (MovesInListView > 0)
                {
                    columns = new string[] { items.Count.ToString(), Funcs.gm.MhstStr[MovesInListView - 1], Funcs.gm.MhstStr[MovesInListView] };
                }
                else
                {
                    columns = new string[] { (items.Count + 1).ToString(), "", Funcs.gm.MhstStr[MovesInListView] };
                }
                // Removing the last row drops the row that held the white move alone, so the
                // rebuilt pair takes its place.
                if (items.Count > 0)
                {
                    items.RemoveAt(items.Count - 1);
                }
                items.Add(new ListViewItem(columns));
            }
            items[items.Count - 1].EnsureVisible();
            MovesInListView = MovesInListView + 1;
        }

        /// <summary>
        /// Walks down the opening tree from node, matching MhstStr[i], MhstStr[i + 1] and so on
        /// against child texts, expanding and selecting each match so the deepest match ends
        /// selected. It stops at the first move with no matching child or at the end of the
        /// history; i must be a valid index into MhstStr.
        /// </summary>
        internal static void SelectOpeningPath(TreeNode node, int i)
        {
            while (true)
            {
                string moveText = Funcs.gm.MhstStr[i];
                List<string> texts = node.Nodes.Cast<TreeNode>().Select(child => child.Text).ToList();
                int index = texts.IndexOf(moveText);
                if (index == -1)
                {
                    return;
                }
                TreeNode selected = node.Nodes[index];
                selected.Expand();
                MainWindow.opntreeView.SelectedNode = selected;
                if (Funcs.gm.MhstStr.Count <= i + 1)
                {
                    break;
                }
                i = i + 1;
                node = selected;
            }
        }

        /// <summary>
        /// Matches the first history entry against the top-level nodes, then continues down from
        /// index 1 if more moves exist; MhstStr must not be empty, which RefreshBoard checks before
        /// calling.
        /// </summary>
        internal static void SelectOpeningRoot(Unit unitVar0)
        {
            List<string> texts = MainWindow.opntreeView.Nodes.Cast<TreeNode>().Select(child => child.Text).ToList();
            string moveText = Funcs.gm.MhstStr[0];
            int index = texts.IndexOf(moveText);
            if (index == -1)
            {
                return;
            }
            TreeNode selected = MainWindow.opntreeView.Nodes[index];
            MainWindow.opntreeView.SelectedNode = selected;
            if (Funcs.gm.MhstStr.Count > 1)
            {
                SelectOpeningPath(selected, 1);
            }
        }

        /// <summary>
        /// Redraws in a fixed order: square colours, piece images, last-move marks, side-to-move
        /// clock, evaluation labels, move list, opening tree, status, then clears messages and
        /// repaints the window.
        /// </summary>
        internal static void RefreshBoard(Unit unitVar0)
        {
            ColourSquares(null);
            for (int square = 0; square < 64; square++)
            {
                // Indices whose Ref.f entry is "-" are skipped; the rest are mapped to a picture
                // box through Ref.fi and Ref.ri.
                if (!string.Equals(Ref.f[square], "-"))
                {
                    int pieceIndex = Funcs.gm.Sqs[square];
                    PictureBox picture = MainWindow.m_picSquares[Ref.fi[square], Ref.ri[square]];
                    // The origin of a drag in progress stays blank because the piece is shown as
                    // the cursor instead.
                    if (pieceIndex == -1 || square == m_squareFrom)
                    {
                        picture.Image = null;
                    }
                    else
                    {
                        picture.Image = PieceImage(pieceIndex);
                    }
                    // Every border is reset first so that only the latest move's two squares keep
                    // the Fixed3D mark set below.
                    picture.BorderStyle = BorderStyle.None;
                }
            }
            if (Funcs.gm.Mhst.Count > 0)
            {
                Move lastMove = Funcs.gm.Mhst[Funcs.gm.Mhst.Count - 1];
                MainWindow.m_picSquares[Ref.fi[lastMove.From], Ref.ri[lastMove.From]].BorderStyle = BorderStyle.Fixed3D;
                MainWindow.m_picSquares[Ref.fi[lastMove.To], Ref.ri[lastMove.To]].BorderStyle = BorderStyle.Fixed3D;
            }
            if (Funcs.gm.PlayerToPlay.Equals(Attack.PlayerWhite))
            {
                MainWindow.lblWhiteClock.BorderStyle = BorderStyle.FixedSingle;
                MainWindow.lblBlackClock.BorderStyle = BorderStyle.None;
                // Checkmate is tested before check so red wins over orange; the other clock is set
                // back to the control colour.
                if (Move_gen.IsInCheckMate(Funcs.gm))
                {
                    MainWindow.lblWhiteClock.BackColor = Color.Red;
                }
                else if (Attack.is_in_check(Attack.PlayerWhite, Funcs.gm, false))
                {
                    MainWindow.lblWhiteClock.BackColor = Color.Orange;
                }
                else
                {
                    MainWindow.lblWhiteClock.BackColor = Color.LightGray;
                }
                MainWindow.lblBlackClock.BackColor = Color.FromName(KnownColor.Control.ToString());
            }
            else
            {
                MainWindow.lblBlackClock.BorderStyle = BorderStyle.FixedSingle;
                MainWindow.lblWhiteClock.BorderStyle = BorderStyle.None;
                MainWindow.lblWhiteClock.BackColor = Color.FromName(KnownColor.Control.ToString());
                if (Move_gen.IsInCheckMate(Funcs.gm))
                {
                    MainWindow.lblBlackClock.BackColor = Color.Red;
                }
                else if (Attack.is_in_check(Attack.PlayerBlack, Funcs.gm, false))
                {
                    MainWindow.lblBlackClock.BackColor = Color.Orange;
                }
                else
                {
                    MainWindow.lblBlackClock.BackColor = Color.LightGray;
                }
            }
            MainWindow.lblBlackClock.ForeColor = Color.Black;
            MainWindow.lblWhiteClock.ForeColor = Color.Black;
            MainWindow.lblGamePaused.Visible = false;
            MainWindow.lblWhitePosition.Text = Eval.PositionPoints(Attack.PlayerWhite, Funcs.gm).ToString();
            MainWindow.lblBlackPosition.Text = Eval.PositionPoints(Attack.PlayerBlack, Funcs.gm).ToString();
            MainWindow.lblWhitePoints.Text = Eval.Points(Attack.PlayerWhite, Funcs.gm).ToString();
            MainWindow.lblBlackPoints.Text = Eval.Points(Attack.PlayerBlack, Funcs.gm).ToString();
            MainWindow.lblWhiteScore.Text = Eval.Score(Attack.PlayerWhite, Funcs.gm, false, FSharpList<FSharpList<int>>.Empty).ToString();
            MainWindow.lblBlackScore.Text = Eval.Score(Attack.PlayerBlack, Funcs.gm, false, FSharpList<FSharpList<int>>.Empty).ToString();
            // The first loop shrinks the list after the history got shorter and ends only once
            // RemoveMoveHistoryItem has brought MovesInListView down to the history count. The
            // second adds each missing move in order, e.g. history 5 and shown 3 adds Mhst[3] then
            // Mhst[4].
            while (Funcs.gm.Mhst.Count < MovesInListView)
            {
                RemoveMoveHistoryItem(null);
            }
            while (Funcs.gm.Mhst.Count > MovesInListView)
            {
                AddMoveHistoryItem(Funcs.gm.Mhst[MovesInListView]);
            }
            if (Opn.inOpening && Funcs.gm.MhstStr.Count > 0)
            {
                SelectOpeningRoot(null);
            }
            RefreshStatus(null);
            AppendMessage("");
            MainWindow.Refresh();
        }

        /// <summary>
        /// Conses each node's text while climbing to the root, so the list reads root first: a node
        /// "Nf3" under "e5" under "e4" gives [e4; e5; Nf3]. A null node returns acc unchanged.
        /// </summary>
        internal static FSharpList<string> BuildNodePath(FSharpList<string> acc, TreeNode node)
        {
            while (node != null)
            {
                acc = FSharpList<string>.Cons(node.Text, acc);
                node = node.Parent;
            }
            return acc;
        }

        /// <summary>
        /// The path is read from the tree's selection before the game is reset. The new game starts
        /// with pondering suspended; both players are then set to Human before the path's moves are
        /// replayed one by one through ReplayOpeningMove.
        /// </summary>
        internal static void RestartAsHumanGame(Unit unitVar0)
        {
            TreeNode selected = MainWindow.opntreeView.SelectedNode;
            FSharpList<string> path = BuildNodePath(FSharpList<string>.Empty, selected);
            Funcs.SuspendPondering();
            Funcs.New_Internal("");
            Funcs.eventBPC.Trigger(null);
            Funcs.ResumePondering();
            Attack.PlayerWhite.Intellegence = oIntellegence.Human;
            Attack.PlayerBlack.Intellegence = oIntellegence.Human;
            ListModule.Iterate<string>(new ReplayOpeningMove(), path);
        }

        internal static FSharpFunc<Unit, Unit> MoveListResetAction { get { return Frontend.Startup.MoveListResetAction; } }

        /// <summary>
        /// Shows elapsed time as zero-padded hh:mm:ss, e.g. 1 h 5 min 9 s becomes "01:05:09";
        /// TimeSpan.Hours omits whole days.
        /// </summary>
        internal static void UpdateClockDisplay(Unit unitVar0)
        {
            TimeSpan white = Attack.PlayerWhite.Clock.TimeElapsedDisplay;
            MainWindow.lblWhiteClock.Text = white.Hours.ToString().PadLeft(2, '0') + ":" + white.Minutes.ToString().PadLeft(2, '0') + ":" + white.Seconds.ToString().PadLeft(2, '0');
            TimeSpan black = Attack.PlayerBlack.Clock.TimeElapsedDisplay;
            MainWindow.lblBlackClock.Text = black.Hours.ToString().PadLeft(2, '0') + ":" + black.Minutes.ToString().PadLeft(2, '0') + ":" + black.Seconds.ToString().PadLeft(2, '0');
            MainWindow.lblWhiteClock.Refresh();
            MainWindow.lblBlackClock.Refresh();
        }

        /// <summary>
        /// Squares are 42 pixels apart; with White at the bottom, file 0 sits at left 1 and rank 0
        /// at top 295, and the other orientation mirrors both. Example: file 2, rank 0 gives Left
        /// 85, Top 295 for White and Left 211, Top 1 otherwise.
        /// </summary>
        internal static void LayoutBoardLabels(Unit unitVar0)
        {
            for (int square = 0; square < 64; square++)
            {
                if (!string.Equals(Ref.f[square], "-"))
                {
                    PictureBox picture = MainWindow.m_picSquares[Ref.fi[square], Ref.ri[square]];
                    if (Funcs.wbmuts.Orientation.Equals(oOrientation.OriWhite))
                    {
                        picture.Left = Ref.fi[square] * 42 + 1;
                        picture.Top = 294 - Ref.ri[square] * 42 + 1;
                    }
                    else
                    {
                        picture.Left = 294 - Ref.fi[square] * 42 + 1;
                        picture.Top = Ref.ri[square] * 42 + 1;
                    }
                }
            }
            int last = MainWindow.pnlMain.Controls.Count - 1;
            for (int i = 0; i <= last; i++)
            {
                Control control = MainWindow.pnlMain.Controls[i];
                string name = control.Name;
                // Label names end in their index after the seven-character prefix, e.g. "lblFile3"
                // gives offset 126 and Left 156, or 198 when flipped; a suffix that is not a
                // number makes Convert.ToInt32 throw.
                if (name.StartsWith("lblFile"))
                {
                    int offset = Convert.ToInt32(name.Substring(7, name.Length - 7)) * 42;
                    int left = Funcs.wbmuts.Orientation.Equals(oOrientation.OriWhite) ? offset : 294 - offset;
                    control.Left = left + 30;
                }
                else if (name.StartsWith("lblRank"))
                {
                    int offset = Convert.ToInt32(name.Substring(7, name.Length - 7)) * 42;
                    int top = Funcs.wbmuts.Orientation.Equals(oOrientation.OriWhite) ? 294 - offset : offset;
                    control.Top = top + 16;
                }
            }
        }

        /// <summary>
        /// The drop square must be empty or hold a piece not belonging to the side to play. The
        /// loop takes moves to m_squareTo from m_movesPossible; the first promotion move found
        /// opens the piece selector once, and done keeps at most one move from being made.
        /// </summary>
        internal static void TryMoveToSquare(Unit unitVar)
        {
            bool moved = false;
            int pieceIndex = Funcs.gm.Sqs[m_squareTo];
            bool targetAvailable = pieceIndex == -1 || Funcs.gm.Pcs[pieceIndex].pcIsWhite != Funcs.gm.PlayerToPlay.prIsWhite;
            if (targetAvailable)
            {
                bool promotion = false;
                oMoveName promotionChoice = oMoveName.NullMove;
                bool done = false;
                foreach (Move move in m_movesPossible)
                {
                    if (move.To == m_squareTo && !done)
                    {
                        if (!promotion)
                        {
                            if (move.mvName.Equals(oMoveName.PawnPromotionQueen)
                                || move.mvName.Equals(oMoveName.PawnPromotionRook)
                                || move.mvName.Equals(oMoveName.PawnPromotionBishop)
                                || move.mvName.Equals(oMoveName.PawnPromotionKnight))
                            {
                                promotion = true;
                                SharpChess.frmPieceSelector selector = new SharpChess.frmPieceSelector();
                                selector.Colour = Funcs.gm.Pcs[move.mvPiece].pcIsWhite;
                                selector.ShowDialog(MainWindow);
                                promotionChoice = selector.MoveNameSelected;
                            }
                        }
                        // An ordinary move is made at its first match; for a promotion only the
                        // move whose name equals the chosen piece is made.
                        if (!promotion || move.mvName.Equals(promotionChoice))
                        {
                            m_squareFrom = -1;
                            m_movesPossible = new List<Move>();
                            Funcs.MakeAMove(move);
                            moved = true;
                            done = true;
                        }
                    }
                }
            }
            if (!moved)
            {
                // With no move made, the piece is drawn back on its origin square, the
                // selection is dropped and the thinking stopped at mouse-down goes on.
                MainWindow.m_picSquares[Ref.fi[m_squareFrom], Ref.ri[m_squareFrom]].Image = MainWindow.imgPieces.Images[UI.imageIndex(Funcs.gm.Pcs[Funcs.gm.Sqs[m_squareFrom]].pcIsWhite, Funcs.gm.Pcs[Funcs.gm.Sqs[m_squareFrom]].Name)];
                m_squareFrom = -1;
                m_movesPossible = null;
                ColourSquares(null);
                Funcs.ResumePondering();
            }
        }

        /// <summary>
        /// The flag stays set for the whole call, including the blocking DoDragDrop. Pondering is
        /// suspended at the start, and every path that makes no move resumes it. Only a piece of
        /// the side to play can be dragged; the square index comes from the picture box's Tag.
        /// </summary>
        internal static void PieceMouseDown(object s, Unit unitVar)
        {
            m_blnInMouseDown = true;
            Funcs.SuspendPondering();
            PictureBox picture = (PictureBox)s;
            int square = Convert.ToInt32(picture.Tag);
            int pieceIndex = Funcs.gm.Sqs[square];
            Piece piece = pieceIndex != -1 ? Funcs.gm.Pcs[pieceIndex] : null;
            bool canMove = pieceIndex != -1 && piece.pcIsWhite == Funcs.gm.PlayerToPlay.prIsWhite;
            if (canMove)
            {
                // The piece is lifted off its square and drawn as the cursor, and its legal moves
                // are stored before ColourSquares so the destination squares can be coloured.
                picture.Image = null;
                picture.Refresh();
                m_curPieceCursor = MainWindow.m_acurPieceCursors[UI.imageIndex(piece.pcIsWhite, piece.Name)];
                MainWindow.pnlEdging.Cursor = m_curPieceCursor;
                m_squareFrom = square;
                m_movesPossible = Move_gen.GenerateLegalMoves(pieceIndex, Funcs.gm);
                ColourSquares(null);
                MainWindow.pnlEdging.Refresh();
                // TryMoveToSquare reads m_squareTo, which this method never sets, so it must
                // already hold the drop square when DoDragDrop returns Move.
                if (picture.DoDragDrop(piece, DragDropEffects.Move) == DragDropEffects.Move)
                {
                    TryMoveToSquare(null);
                }
                else
                {
                    MainWindow.m_picSquares[Ref.fi[m_squareFrom], Ref.ri[m_squareFrom]].Image = MainWindow.imgPieces.Images[UI.imageIndex(Funcs.gm.Pcs[Funcs.gm.Sqs[m_squareFrom]].pcIsWhite, Funcs.gm.Pcs[Funcs.gm.Sqs[m_squareFrom]].Name)];
                    m_squareFrom = -1;
                    m_movesPossible = null;
                    ColourSquares(null);
                    Funcs.ResumePondering();
                }
                // The panel cursor goes back to default after either outcome of the drag.
                MainWindow.pnlEdging.Cursor = Cursors.Default;
            }
            else
            {
                // An empty square or an opponent's piece starts no drag, so the suspended
                // pondering simply resumes.
                Funcs.ResumePondering();
            }
            m_blnInMouseDown = false;
        }
    }
}
