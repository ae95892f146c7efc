using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FSharpChess;

namespace SharpChess
{
    /// <summary>
    /// Asks which piece a pawn promotes to. Set Colour before ShowDialog; after it,
    /// MoveNameSelected holds the choice, or NullMove if the dialog was closed without one.
    /// </summary>
    public class frmPieceSelector : Form
    {
        /// <summary>The promoting side: true for white.</summary>
        public bool Colour;
        /// <summary>The chosen promotion move name; NullMove until a piece is clicked.</summary>
        public oMoveName MoveNameSelected = oMoveName.NullMove;

        private readonly Button[] buttons = new Button[4];
        // Queen, rook, bishop, knight: image index of the white piece (black is the next one).
        private static readonly int[] whiteImage = { 10, 2, 0, 6 };
        private static readonly string[] names = { "Queen", "Rook", "Bishop", "Knight" };

        /// <summary>Builds the four piece buttons; their images are loaded when the form loads.</summary>
        public frmPieceSelector()
        {
            SuspendLayout();
            oMoveName[] moves = { oMoveName.PawnPromotionQueen, oMoveName.PawnPromotionRook, oMoveName.PawnPromotionBishop, oMoveName.PawnPromotionKnight };
            for (int i = 0; i < 4; i++)
            {
                Button b = new Button { Name = "btn" + names[i], AccessibleName = names[i], Tag = moves[i], Location = new Point(8 + i * 56, 8), Size = new Size(50, 50) };
                b.Click += (s, e) => { MoveNameSelected = (oMoveName)((Button)s).Tag; DialogResult = DialogResult.OK; Close(); };
                buttons[i] = b;
                Controls.Add(b);
            }
            Name = "frmPieceSelector";
            Text = "Promote to";
            ClientSize = new Size(8 + 4 * 56 + 2, 66);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }

        /// <summary>Shows the queen, rook, bishop and knight of Colour on the buttons.</summary>
        protected override void OnLoad(EventArgs e)
        {
            for (int i = 0; i < 4; i++)
            {
                string path = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pieces"), "piece" + (whiteImage[i] + (Colour ? 0 : 1)).ToString("00") + ".png");
                Image old = buttons[i].Image;
                buttons[i].Image = null;
                buttons[i].Text = names[i];
                if (File.Exists(path))
                    using (MemoryStream ms = new MemoryStream(File.ReadAllBytes(path)))
                    using (Image img = Image.FromStream(ms))
                    {
                        buttons[i].Image = new Bitmap(img);
                        buttons[i].Text = "";
                    }
                if (old != null) old.Dispose();
            }
            base.OnLoad(e);
        }
    }
}
