/*
 * Collects the difficulty settings in a dialog whose constructor only creates and places controls,
 * leaving the caller to preset and read the public fields around showing it. The two radio buttons
 * share the form as their container, so checking one clears the other. OK and Cancel carry dialog
 * results, so either one closes a dialog shown with ShowDialog and reports which was pressed, and
 * AcceptButton and CancelButton map Enter and Escape to them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SharpChess
{
    /// <summary>
    /// The difficulty dialog: a level on a track bar, or a custom time control (moves in minutes),
    /// and an option to restrict the search depth. No event handlers are attached here.
    /// </summary>
    public class frmDifficulty : Form
    {
        /// <summary>
        /// Public so the code that shows the dialog can set and read these controls directly.
        /// </summary>
        public Button btnOK, btnCancel;
        public TrackBar trkLevel;
        public RadioButton radLevel, radCustom;
        public NumericUpDown numMoves, numMinutes;
        public CheckBox chkRestrictSearchDepth;

        /// <summary>Builds the dialog's controls.</summary>
        public frmDifficulty()
        {
            // Layout is suspended while the controls are added and resumed without an immediate
            // layout pass, since every control has a fixed location and size.
            SuspendLayout();
            radLevel = new RadioButton { Name = "radLevel", Text = "Level", Checked = true, Location = new Point(12, 10), Size = new Size(120, 20) };
            // Ten levels, starting at the middle value 5.
            trkLevel = new TrackBar { Name = "trkLevel", Minimum = 1, Maximum = 10, Value = 5, TickStyle = TickStyle.BottomRight, Location = new Point(28, 32), Size = new Size(264, 45) };
            radCustom = new RadioButton { Name = "radCustom", Text = "Custom", Location = new Point(12, 84), Size = new Size(120, 20) };
            // Moves and minutes together form the custom time control, 40 moves in 10 minutes by
            // default, and neither can go below 1.
            numMoves = new NumericUpDown { Name = "numMoves", Minimum = 1, Maximum = 200, Value = 40, Location = new Point(28, 108), Size = new Size(56, 20) };
            numMinutes = new NumericUpDown { Name = "numMinutes", Minimum = 1, Maximum = 600, Value = 10, Location = new Point(148, 108), Size = new Size(56, 20) };
            chkRestrictSearchDepth = new CheckBox { Name = "chkRestrictSearchDepth", Text = "Restrict search depth", Location = new Point(12, 140), Size = new Size(200, 20) };
            btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(136, 172), Size = new Size(75, 24) };
            btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(217, 172), Size = new Size(75, 24) };
            Controls.AddRange(new Control[] { radLevel, trkLevel, radCustom, numMoves,
                new Label { Text = "moves in", Location = new Point(88, 111), Size = new Size(58, 16) },
                numMinutes,
                new Label { Text = "minutes", Location = new Point(208, 111), Size = new Size(60, 16) },
                chkRestrictSearchDepth, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Name = "frmDifficulty";
            Text = "Difficulty";
            ClientSize = new Size(304, 206);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ResumeLayout(false);
        }
    }
}
