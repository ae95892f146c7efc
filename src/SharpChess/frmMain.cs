// The piece images in pieces/piece00.png .. piece11.png are plain placeholders (a flat rounded square with the piece's letter).
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SharpChess
{
    /// <summary>
    /// The main window, built in code: menu, toolbar, board, clocks, move list, thinking box and
    /// openings tree. No event handlers are attached here; the rest of the program wires them.
    /// </summary>
    public class frmMain : Form
    {
        /// <summary>
        /// Owns the timer and the piece image list, so that Dispose releases them with the form.
        /// </summary>
        public IContainer components;
        public MenuItem mnuNew, mnuOpen, mnuSave, mnuExit;
        public MenuItem mnuUndoMove, mnuRedoMove, mnuUndoAllMoves, mnuRedoAllMoves, mnuCopyFEN, mnuPasteFEN;
        public MenuItem mnuThink, mnuMoveNow, mnuPausePlay, mnuResumePlay, mnuDifficulty;
        public MenuItem mnuFlipBoard, mnuShowThinking, mnuShowOpenings;
        public ToolBar tbr;
        public Timer timer;
        public ComboBox cboIntellegenceWhite, cboIntellegenceBlack;
        public Panel pnlMain, pnlEdging;
        public Label lblFile0, lblFile1, lblFile2, lblFile3, lblFile4, lblFile5, lblFile6, lblFile7;
        public Label lblRank0, lblRank1, lblRank2, lblRank3, lblRank4, lblRank5, lblRank6, lblRank7;
        /// <summary>
        /// Indexed [file, rank], with file 0 as the a-file and rank 0 as the first rank; each
        /// square's Tag holds the single index rank * 8 + file.
        /// </summary>
        public PictureBox[,] m_picSquares = new PictureBox[8, 8];
        public Label lblWhiteClock, lblBlackClock, lblGamePaused;
        public Label lblWhitePosition, lblBlackPosition, lblWhitePoints, lblBlackPoints, lblWhiteScore, lblBlackScore;
        public ListView lvwMoveHistory;
        public TextBox anltextBox;
        public TreeView opntreeView;
        public Button addbutton, delbutton, savbutton, bestbutton;
        public ImageList imgPieces;
        /// <summary>
        /// Empty until LoadCursors runs; then it holds one cursor per image in imgPieces, in the
        /// same order.
        /// </summary>
        public Cursor[] m_acurPieceCursors;

        /// <summary>Builds every control and loads the 12 piece images from the pieces folder.</summary>
        public frmMain()
        {
            components = new Container();
            SuspendLayout();
            Name = "frmMain";
            Text = "F#Chess";
            FormBorderStyle = FormBorderStyle.FixedSingle;  // before ClientSize, or Mono loses the menu's height
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;

            // Menu.
            mnuNew = new MenuItem("&New Game");
            mnuOpen = new MenuItem("&Open...");
            mnuSave = new MenuItem("&Save...");
            mnuExit = new MenuItem("E&xit");
            mnuUndoMove = new MenuItem("&Undo Move");
            mnuRedoMove = new MenuItem("&Redo Move");
            mnuUndoAllMoves = new MenuItem("Undo &All Moves");
            mnuRedoAllMoves = new MenuItem("Redo A&ll Moves");
            mnuCopyFEN = new MenuItem("&Copy FEN");
            mnuPasteFEN = new MenuItem("&Paste FEN");
            mnuThink = new MenuItem("&Think");
            mnuMoveNow = new MenuItem("&Move Now");
            mnuPausePlay = new MenuItem("&Pause");
            mnuResumePlay = new MenuItem("&Resume");
            mnuDifficulty = new MenuItem("&Difficulty...");
            mnuFlipBoard = new MenuItem("&Flip Board");
            mnuShowThinking = new MenuItem("Show T&hinking") { Checked = true };
            mnuShowOpenings = new MenuItem("Show &Openings") { Checked = true };
            // The "-" entries are separators, so only the named fields are clickable items.
            Menu = new MainMenu(new[] {
                new MenuItem("&File", new[] { mnuNew, mnuOpen, mnuSave, new MenuItem("-"), mnuExit }),
                new MenuItem("&Edit", new[] { mnuUndoMove, mnuRedoMove, mnuUndoAllMoves, mnuRedoAllMoves, new MenuItem("-"), mnuCopyFEN, mnuPasteFEN }),
                new MenuItem("&Game", new[] { mnuThink, mnuMoveNow, new MenuItem("-"), mnuPausePlay, mnuResumePlay, new MenuItem("-"), mnuDifficulty }),
                new MenuItem("&View", new[] { mnuFlipBoard, mnuShowThinking, mnuShowOpenings }) });

            // Toolbar: ten text buttons, each Tag equal to its Text. A fixed height, as Mono's default is 42.
            tbr = new ToolBar { Name = "tbr", Appearance = ToolBarAppearance.Flat, TextAlign = ToolBarTextAlign.Right, Divider = true, DropDownArrows = false, ShowToolTips = true, Wrappable = false, AutoSize = false, Height = 30 };
            // Ten buttons in this fixed order; because each Tag equals its text, a button can be
            // found by Tag without relying on its position.
            foreach (string s in new[] { "New", "Open", "Save", "Undo", "Redo", "Think", "Move Now", "Pause", "Resume", "Flip" })
                tbr.Buttons.Add(new ToolBarButton(s) { Tag = s });

            // Ticks once a second; it starts disabled, as Timer.Enabled defaults to false, and
            // nothing in this constructor starts it.
            timer = new Timer(components) { Interval = 1000 };

            imgPieces = new ImageList(components) { ImageSize = new Size(40, 40), ColorDepth = ColorDepth.Depth32Bit };
            // The list always gets exactly 12 entries, one per file index 00 to 11, so each
            // position matches its file number even when a file is missing and an empty 40x40
            // bitmap is added in its place.
            for (int i = 0; i < 12; i++)
                imgPieces.Images.Add(LoadPieceImage(i) ?? new Bitmap(40, 40));

            // y0 is the top of the content area, below the 30-pixel toolbar; x2 and x3 are the
            // left edges of the player column and the openings column.
            const int y0 = 38, x2 = 376, x3 = 624;

            // Board: pnlMain holds the frame pnlEdging (64 squares) and the 16 coordinate labels.
            pnlMain = new Panel { Name = "pnlMain", Location = new Point(8, y0), Size = new Size(356, 358) };
            // 338 pixels hold 8 squares on a 42-pixel pitch (336) plus a 1-pixel border on each
            // side; the frame colour shows through the 1-pixel gaps between the 41-pixel squares.
            pnlEdging = new Panel { Name = "pnlEdging", Location = new Point(15, 1), Size = new Size(338, 338), BackColor = Color.FromArgb(64, 40, 24) };
            for (int rank = 0; rank < 8; rank++)
                for (int file = 0; file < 8; file++)
                {
                    // Rank 0 goes at the bottom: Top is 295 for rank 0 and 1 for rank 7, so a1
                    // (file 0, rank 0) lands at Left 1, Top 295. The Tag, e.g. 12 for file 4 rank
                    // 1 (e2), is the square index the rest of the program uses.
                    PictureBox p = new PictureBox { Name = "picSquare" + (rank * 8 + file), Size = new Size(41, 41), Left = file * 42 + 1, Top = 294 - rank * 42 + 1, Tag = rank * 8 + file, AllowDrop = true, SizeMode = PictureBoxSizeMode.CenterImage };
                    m_picSquares[file, rank] = p;
                    pnlEdging.Controls.Add(p);
                }
            pnlMain.Controls.Add(pnlEdging);
            Label[] files = new Label[8], ranks = new Label[8];
            Font coordFont = new Font(Font.FontFamily, 7f);  // the default font does not fit 13 pixels under Mono
            for (int i = 0; i < 8; i++)
            {
                // Each file letter sits just below the frame, which ends at y 339, and is centred
                // under its square: square i spans x 16 + i * 42 to 57 + i * 42 in pnlMain, and
                // the 12-pixel label at 30 + i * 42 is centred at about 36 + i * 42.
                files[i] = new Label { Name = "lblFile" + i, Text = ((char)('a' + i)).ToString(), AutoSize = false, Size = new Size(12, 13), Left = i * 42 + 30, Top = 342, Font = coordFont, TextAlign = ContentAlignment.MiddleCenter };
                // Rank numbers sit in the 15-pixel strip left of the frame and run bottom-up like
                // the squares: rank 0 at Top 310, rank 7 at Top 16, each 13-pixel label centred on
                // its row (rank 7's row spans y 2 to 43).
                ranks[i] = new Label { Name = "lblRank" + i, Text = (i + 1).ToString(), AutoSize = false, Size = new Size(12, 13), Left = 1, Top = (294 - i * 42) + 16, Font = coordFont, TextAlign = ContentAlignment.MiddleCenter };
                pnlMain.Controls.Add(files[i]);
                pnlMain.Controls.Add(ranks[i]);
            }
            // These public fields refer to the same label objects already added to pnlMain, so
            // code using either the fields or the panel's children works on one set of controls.
            lblFile0 = files[0]; lblFile1 = files[1]; lblFile2 = files[2]; lblFile3 = files[3];
            lblFile4 = files[4]; lblFile5 = files[5]; lblFile6 = files[6]; lblFile7 = files[7];
            lblRank0 = ranks[0]; lblRank1 = ranks[1]; lblRank2 = ranks[2]; lblRank3 = ranks[3];
            lblRank4 = ranks[4]; lblRank5 = ranks[5]; lblRank6 = ranks[6]; lblRank7 = ranks[7];

            // Thinking box under the board.
            anltextBox = new TextBox { Name = "anltextBox", Multiline = true, ReadOnly = true, TabStop = false, ScrollBars = ScrollBars.Vertical, Location = new Point(8, y0 + 364), Size = new Size(356, 552 - y0 - 364) };

            // Players: caption, intelligence combo and clock, then position, points and score.
            Font clockFont = new Font(Font.FontFamily, 11f, FontStyle.Bold);
            Font boldFont = new Font(Font, FontStyle.Bold);
            // The combo sits just right of the 44-pixel caption; White's row is at y0 and Black's
            // 92 pixels lower, the same offset every Black control below uses.
            cboIntellegenceWhite = NewCombo("cboIntellegenceWhite", x2 + 46, y0);
            cboIntellegenceBlack = NewCombo("cboIntellegenceBlack", x2 + 46, y0 + 92);
            // The clocks start at x2 + 150, just past the combo's right edge at x2 + 142.
            lblWhiteClock = new Label { Name = "lblWhiteClock", Text = "00:00:00", Font = clockFont, BorderStyle = BorderStyle.Fixed3D, TextAlign = ContentAlignment.MiddleCenter, Location = new Point(x2 + 150, y0), Size = new Size(90, 22) };
            lblBlackClock = new Label { Name = "lblBlackClock", Text = "00:00:00", Font = clockFont, BorderStyle = BorderStyle.Fixed3D, TextAlign = ContentAlignment.MiddleCenter, Location = new Point(x2 + 150, y0 + 92), Size = new Size(90, 22) };
            lblWhitePosition = NewValue("lblWhitePosition", x2, y0 + 28);
            lblWhitePoints = NewValue("lblWhitePoints", x2, y0 + 46);
            lblWhiteScore = NewValue("lblWhiteScore", x2, y0 + 64);
            lblBlackPosition = NewValue("lblBlackPosition", x2, y0 + 120);
            lblBlackPoints = NewValue("lblBlackPoints", x2, y0 + 138);
            lblBlackScore = NewValue("lblBlackScore", x2, y0 + 156);
            lblGamePaused = new Label { Name = "lblGamePaused", Text = "Game paused", Visible = false, Font = boldFont, ForeColor = Color.DarkRed, Location = new Point(x2, y0 + 180), Size = new Size(240, 18) };
            Controls.Add(new Label { Text = "White", Font = boldFont, Location = new Point(x2, y0 + 4), Size = new Size(44, 16) });
            Controls.Add(new Label { Text = "Black", Font = boldFont, Location = new Point(x2, y0 + 96), Size = new Size(44, 16) });
            foreach (int y in new[] { y0 + 28, y0 + 120 })
            {
                Controls.Add(new Label { Text = "Position", Location = new Point(x2, y), Size = new Size(56, 16) });
                Controls.Add(new Label { Text = "Points", Location = new Point(x2, y + 18), Size = new Size(56, 16) });
                Controls.Add(new Label { Text = "Score", Location = new Point(x2, y + 36), Size = new Size(56, 16) });
            }

            // Move list.
            lvwMoveHistory = new ListView { Name = "lvwMoveHistory", View = View.Details, FullRowSelect = true, HideSelection = false, Location = new Point(x2, y0 + 202), Size = new Size(240, 552 - y0 - 202) };
            // The list starts just under the paused label (y0 + 180, 18 high), and its height 552
            // - y0 - 202 = 312 ends it at y 552, where the thinking box (402 + 150) also ends; the
            // three columns take 220 of its 240 pixels.
            lvwMoveHistory.Columns.Add("#", 36);
            lvwMoveHistory.Columns.Add("White", 92);
            lvwMoveHistory.Columns.Add("Black", 92);

            // Openings tree and its buttons.
            opntreeView = new TreeView { Name = "opntreeView", HideSelection = false, Location = new Point(x3, y0), Size = new Size(268, 552 - 30 - y0) };
            // The tree's height, 552 - 30 - y0 = 484, ends it at y 522, leaving 6 pixels above
            // this row at 528, which also ends at 552. The four 61-pixel buttons sit on a 69-pixel
            // pitch, so the last ends at x3 + 268, flush with the tree's right edge.
            addbutton = new Button { Name = "addbutton", Text = "Add", Location = new Point(x3, 528), Size = new Size(61, 24) };
            delbutton = new Button { Name = "delbutton", Text = "Delete", Location = new Point(x3 + 69, 528), Size = new Size(61, 24) };
            savbutton = new Button { Name = "savbutton", Text = "Save", Location = new Point(x3 + 138, 528), Size = new Size(61, 24) };
            bestbutton = new Button { Name = "bestbutton", Text = "Best", Location = new Point(x3 + 207, 528), Size = new Size(61, 24) };

            // Only the controls listed here, the captions added earlier and pnlMain's children
            // appear on the form; a control created above but left out of this list would not be
            // shown.
            Controls.AddRange(new Control[] { pnlMain, anltextBox, cboIntellegenceWhite, cboIntellegenceBlack, lblWhiteClock, lblBlackClock,
                lblWhitePosition, lblWhitePoints, lblWhiteScore, lblBlackPosition, lblBlackPoints, lblBlackScore, lblGamePaused,
                lvwMoveHistory, opntreeView, addbutton, delbutton, savbutton, bestbutton, tbr });

            // Set after the border style, per the note above; the right edge x3 + 268 = 892 and
            // the bottom edge 552 leave an 8-pixel margin inside 900 by 560.
            ClientSize = new Size(900, 560);
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>Disposes the timer and image list with the form.</summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the container's timer and image list; the base call
            // runs in both cases to free the window itself.
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        private static ComboBox NewCombo(string name, int x, int y)
        {
            // DropDownList lets the user pick an item but not type one; the item order makes index
            // 0 Human and index 1 Computer, which setting SelectedIndex depends on.
            ComboBox c = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(x, y), Width = 96 };
            c.Items.AddRange(new object[] { "Human", "Computer" });
            return c;
        }

        private static Label NewValue(string name, int x, int y)
        {
            // Shifts the value 60 pixels right so it clears the 56-pixel caption label placed at
            // x.
            return new Label { Name = name, Location = new Point(x + 60, y), Size = new Size(180, 16) };
        }

        /// <summary>Reads pieces/pieceNN.png beside the exe without locking it; null if missing.</summary>
        private static Image LoadPieceImage(int index)
        {
            // index.ToString("00") pads to two digits, so index 3 reads pieces/piece03.png under
            // the application's base directory.
            string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pieces"), "piece" + index.ToString("00") + ".png");
            if (!File.Exists(path)) return null;
            // Image.FromStream needs its stream for as long as the image lives, so the image is
            // copied into a new Bitmap; that lets the stream and the first image be disposed here.
            // Reading all the bytes first means the file is not held open.
            using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
            using (Image img = Image.FromStream(ms))
                return new Bitmap(img);
        }

        /// <summary>
        /// Fills m_acurPieceCursors with one cursor per piece image (hot spot at the centre), each
        /// made from an in-memory .cur file.
        /// </summary>
        public void LoadCursors()
        {
            // Must run after the constructor has filled imgPieces; the array length follows the
            // image count, 12.
            m_acurPieceCursors = new Cursor[imgPieces.Images.Count];
            // Each image is copied to a Bitmap that is disposed once its cursor bytes are built;
            // the cursor is then read from those bytes.
            for (int i = 0; i < m_acurPieceCursors.Length; i++)
                using (Bitmap bmp = new Bitmap(imgPieces.Images[i]))
                    m_acurPieceCursors[i] = new Cursor(new MemoryStream(CurFromBitmap(bmp)));
        }

        /// <summary>A 32-bit .cur file for the bitmap; Mono draws it in two colours (light pixels white, others black).</summary>
        private static byte[] CurFromBitmap(Bitmap bmp)
        {
            // AND-mask rows are padded to whole 32-bit words: for w = 40, (40 + 31) / 32 * 4 = 8
            // bytes per row, 320 bytes for 40 rows, against 40 * 40 * 4 = 6400 bytes of 32-bit
            // colour.
            int w = bmp.Width, h = bmp.Height, andStride = (w + 31) / 32 * 4;
            byte[] xor = new byte[w * h * 4], and = new byte[andStride * h];
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                {
                    Color c = bmp.GetPixel(x, h - 1 - y);  // rows bottom-up
                    byte v = (byte)(c.GetBrightness() > 0.5f ? 255 : 0);
                    // A pixel under half opacity sets its AND bit, most significant bit first (x =
                    // 9 sets 0x40 in byte 1), and leaves its colour bytes zero so the screen shows
                    // through; any other pixel gets grey v (0 or 255) in its blue, green and red
                    // bytes and full alpha.
                    if (c.A < 128) and[y * andStride + x / 8] |= (byte)(0x80 >> (x % 8));
                    else { xor[(y * w + x) * 4] = v; xor[(y * w + x) * 4 + 1] = v; xor[(y * w + x) * 4 + 2] = v; xor[(y * w + x) * 4 + 3] = 255; }
                }
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write((ushort)0); bw.Write((ushort)2); bw.Write((ushort)1);  // header: cursor, one image
            // The directory entry starts with width and height as single bytes, then no palette
            // and a reserved zero.
            bw.Write((byte)w); bw.Write((byte)h); bw.Write((byte)0); bw.Write((byte)0);
            // The hot spot is the centre, (20, 20) for a 40x40 image; then the data size, 40 +
            // 6400 + 320 = 6760 at that size, and the data offset 22, the 6-byte header plus this
            // 16-byte entry.
            bw.Write((ushort)(w / 2)); bw.Write((ushort)(h / 2)); bw.Write(40 + xor.Length + and.Length); bw.Write(22);
            bw.Write(40); bw.Write(w); bw.Write(h * 2); bw.Write((ushort)1); bw.Write((ushort)32);  // BITMAPINFOHEADER
            // No compression, then the image size, and zeros for the resolution and palette
            // fields.
            bw.Write(0); bw.Write(xor.Length + and.Length); bw.Write(0); bw.Write(0); bw.Write(0); bw.Write(0);
            // Colour rows come first and the mask after them, which is why the header gives the
            // height as h * 2.
            bw.Write(xor); bw.Write(and);
            bw.Flush();
            return ms.ToArray();
        }
    }
}
