using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    /// <summary>
    /// The closures Startup wires: per event, the handler adder, the remover, the delegate maker
    /// and the body. Engine events come from the thinking thread, so their bodies hand the work
    /// to the window's thread.
    /// </summary>
    public static partial class main
    {
        internal sealed class ap : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.btnCancel.Click += h; return null; } }
        internal sealed class aq : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.btnCancel.Click -= h; return null; } }
        internal sealed class at : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class au : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyControls.DialogResult = DialogResult.Cancel; return null; } }

        internal sealed class av : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.btnOK.Click += h; return null; } }
        internal sealed class aw : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.btnOK.Click -= h; return null; } }
        internal sealed class ay : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class az : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ApplyDifficulty(null); return null; } }

        internal sealed class ba : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.btnOK.Click += h; return null; } }
        internal sealed class bb : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.btnOK.Click -= h; return null; } }
        internal sealed class bd : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class be : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyControls.DialogResult = DialogResult.OK; return null; } }

        internal sealed class bf : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.trkLevel.Scroll += h; return null; } }
        internal sealed class bg : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.trkLevel.Scroll -= h; return null; } }
        internal sealed class bi : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class bj : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyControls.radLevel.Checked = true; ShowDifficulty(null); return null; } }

        internal sealed class bk : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.radLevel.CheckedChanged += h; return null; } }
        internal sealed class bl : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.radLevel.CheckedChanged -= h; return null; } }
        internal sealed class bn : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class bo : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowDifficulty(null); return null; } }

        internal sealed class bp : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.radCustom.CheckedChanged += h; return null; } }
        internal sealed class bq : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.radCustom.CheckedChanged -= h; return null; } }
        internal sealed class bs : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class bt : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowDifficulty(null); return null; } }

        internal sealed class bu : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.chkRestrictSearchDepth.CheckedChanged += h; return null; } }
        internal sealed class bv : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.chkRestrictSearchDepth.CheckedChanged -= h; return null; } }
        internal sealed class bx : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class bz : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowDifficulty(null); return null; } }

        internal sealed class ca : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.numMoves.ValueChanged += h; return null; } }
        internal sealed class cb : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.numMoves.ValueChanged -= h; return null; } }
        internal sealed class cd : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ce : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyControls.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        internal sealed class cf : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.numMinutes.ValueChanged += h; return null; } }
        internal sealed class cg : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyControls.numMinutes.ValueChanged -= h; return null; } }
        internal sealed class ci : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class cj : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyControls.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        internal sealed class ck : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyControls.numMoves.KeyUp += h; return null; } }
        internal sealed class cl : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyControls.numMoves.KeyUp -= h; return null; } }
        internal sealed class co : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler> { public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class cp : FSharpFunc<KeyEventArgs, Unit> { public override Unit Invoke(KeyEventArgs e) { DifficultyControls.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        internal sealed class cq : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyControls.numMinutes.KeyUp += h; return null; } }
        internal sealed class cr : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyControls.numMinutes.KeyUp -= h; return null; } }
        internal sealed class ct : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler> { public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class cu : FSharpFunc<KeyEventArgs, Unit> { public override Unit Invoke(KeyEventArgs e) { DifficultyControls.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        internal sealed class cy : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuMoveNow.Click += h; return null; } }
        internal sealed class cz : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuMoveNow.Click -= h; return null; } }
        internal sealed class db : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class dc : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.MoveNow(); return null; } }

        internal sealed class dd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuNew.Click += h; return null; } }
        internal sealed class de : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuNew.Click -= h; return null; } }
        internal sealed class dg : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class dh : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(() => Funcs.New_Internal(""), true); return null; } }

        internal sealed class di : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuOpen.Click += h; return null; } }
        internal sealed class dj : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuOpen.Click -= h; return null; } }
        internal sealed class dl : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class dm : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { OpenGame(null); return null; } }

        internal sealed class dn : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuSave.Click += h; return null; } }
        internal sealed class dp : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuSave.Click -= h; return null; } }
        internal sealed class dr : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ds : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SaveGame(null); return null; } }

        internal sealed class dt : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoMove.Click += h; return null; } }
        internal sealed class du : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoMove.Click -= h; return null; } }
        internal sealed class dw : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class dx : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.UndoMove, false); return null; } }

        internal sealed class dy : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoMove.Click += h; return null; } }
        internal sealed class dz : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoMove.Click -= h; return null; } }
        internal sealed class eb : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ec : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.RedoMove, false); return null; } }

        internal sealed class ed : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoAllMoves.Click += h; return null; } }
        internal sealed class ee : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoAllMoves.Click -= h; return null; } }
        internal sealed class eg : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class eh : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.UndoAllMoves, false); return null; } }

        internal sealed class ei : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoAllMoves.Click += h; return null; } }
        internal sealed class ej : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoAllMoves.Click -= h; return null; } }
        internal sealed class el : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class em : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.RedoAllMoves, false); return null; } }

        internal sealed class en : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuThink.Click += h; return null; } }
        internal sealed class eo : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuThink.Click -= h; return null; } }
        internal sealed class eq : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class er : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.Think(); return null; } }

        internal sealed class es : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPausePlay.Click += h; return null; } }
        internal sealed class et : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPausePlay.Click -= h; return null; } }
        internal sealed class ev : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ew : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.PausePlay(); return null; } }

        internal sealed class ex : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuResumePlay.Click += h; return null; } }
        internal sealed class ey : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuResumePlay.Click -= h; return null; } }
        internal sealed class fa : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class fb : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.ResumePlay(); return null; } }

        internal sealed class fc : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuFlipBoard.Click += h; return null; } }
        internal sealed class fd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuFlipBoard.Click -= h; return null; } }
        internal sealed class ff : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class fg : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { FlipBoard(null); return null; } }

        internal sealed class fh : FSharpFunc<ToolBarButtonClickEventHandler, Unit> { public override Unit Invoke(ToolBarButtonClickEventHandler h) { MainWindowModule.tbr.ButtonClick += h; return null; } }
        internal sealed class fi : FSharpFunc<ToolBarButtonClickEventHandler, Unit> { public override Unit Invoke(ToolBarButtonClickEventHandler h) { MainWindowModule.tbr.ButtonClick -= h; return null; } }
        internal sealed class fk : FSharpFunc<FSharpFunc<object, FSharpFunc<ToolBarButtonClickEventArgs, Unit>>, ToolBarButtonClickEventHandler> { public override ToolBarButtonClickEventHandler Invoke(FSharpFunc<object, FSharpFunc<ToolBarButtonClickEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class fl : FSharpFunc<ToolBarButtonClickEventArgs, Unit> { public override Unit Invoke(ToolBarButtonClickEventArgs e) { MenuItemFor((string) e.Button.Tag).PerformClick(); return null; } }

        internal sealed class fm : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.timer.Tick += h; return null; } }
        internal sealed class fn : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.timer.Tick -= h; return null; } }
        internal sealed class fp : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class fq : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { UpdateClockDisplay(null); return null; } }

        internal sealed class fr : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceWhite.SelectedIndexChanged += h; return null; } }
        internal sealed class fs : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceWhite.SelectedIndexChanged -= h; return null; } }
        internal sealed class fu : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class fv : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SetIntellegence(Attack.PlayerWhite, MainWindowModule.cboIntellegenceWhite); return null; } }

        internal sealed class fw : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceBlack.SelectedIndexChanged += h; return null; } }
        internal sealed class fx : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceBlack.SelectedIndexChanged -= h; return null; } }
        internal sealed class fz : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ga : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SetIntellegence(Attack.PlayerBlack, MainWindowModule.cboIntellegenceBlack); return null; } }

        internal sealed class gb : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuDifficulty.Click += h; return null; } }
        internal sealed class gc : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuDifficulty.Click -= h; return null; } }
        internal sealed class ge : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class gf : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyControls.ShowDialog(MainWindow); return null; } }

        internal sealed class gg : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowThinking.Click += h; return null; } }
        internal sealed class gh : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowThinking.Click -= h; return null; } }
        internal sealed class gj : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class gk : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { MainWindow.mnuShowThinking.Checked = !MainWindow.mnuShowThinking.Checked; AppendMessage(""); return null; } }

        internal sealed class gl : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowOpenings.Click += h; return null; } }
        internal sealed class gm : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowOpenings.Click -= h; return null; } }
        internal sealed class go : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class gp : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowOpenings(!MainWindow.mnuShowOpenings.Checked); return null; } }

        internal sealed class gq : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuExit.Click += h; return null; } }
        internal sealed class gr : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuExit.Click -= h; return null; } }
        internal sealed class gt : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class gu : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { MainWindow.Close(); return null; } }

        internal sealed class gv : FSharpFunc<CancelEventHandler, Unit> { public override Unit Invoke(CancelEventHandler h) { MainWindowModule.Closing += h; return null; } }
        internal sealed class gw : FSharpFunc<CancelEventHandler, Unit> { public override Unit Invoke(CancelEventHandler h) { MainWindowModule.Closing -= h; return null; } }
        internal sealed class gy : FSharpFunc<FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>>, CancelEventHandler> { public override CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class gz : FSharpFunc<CancelEventArgs, Unit> { public override Unit Invoke(CancelEventArgs e) { Funcs.SuspendPondering(); Funcs.GameSaveGame(); return null; } }

        internal sealed class ha : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuCopyFEN.Click += h; return null; } }
        internal sealed class hb : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuCopyFEN.Click -= h; return null; } }
        internal sealed class hd : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class he : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Clipboard.SetDataObject(Funcs.GetFEN(Funcs.gm), true); return null; } }

        internal sealed class hf : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPasteFEN.Click += h; return null; } }
        internal sealed class hg : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPasteFEN.Click -= h; return null; } }
        internal sealed class hi : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class hj : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { PostMoveAction.Invoke(null); UI.mnuPasteFEN_Click(); RefreshAction2.Invoke(null); return null; } }

        internal sealed class hk : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.opntreeView.Click += h; return null; } }
        internal sealed class hl : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.opntreeView.Click -= h; return null; } }
        internal sealed class hn : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ho : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SelectClickedNode(e); PostMoveAction.Invoke(null); RestartAsHumanGame(null); return null; } }

        internal sealed class hp : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.addbutton.Click += h; return null; } }
        internal sealed class hq : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.addbutton.Click -= h; return null; } }
        internal sealed class hs : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ht : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { if (Funcs.StartedFromInitialPosition) Opn.AddLine(Funcs.gm.MhstStr); Opn.FillTree(MainWindow.opntreeView); return null; } }

        internal sealed class hu : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.delbutton.Click += h; return null; } }
        internal sealed class hv : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.delbutton.Click -= h; return null; } }
        internal sealed class hx : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class hy : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeBook(Opn.DeleteLine); return null; } }

        internal sealed class hz : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.savbutton.Click += h; return null; } }
        internal sealed class ia : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.savbutton.Click -= h; return null; } }
        internal sealed class ic : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class id : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Opn.SaveBook(); return null; } }

        internal sealed class ie : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.bestbutton.Click += h; return null; } }
        internal sealed class ig : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.bestbutton.Click -= h; return null; } }
        internal sealed class ii : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        internal sealed class ij : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeBook(Opn.MakeBest); return null; } }

        internal sealed class cv : FSharpFunc<string, Unit> { public override Unit Invoke(string msg) { OnUIThread(() => { if (MainWindow.mnuShowThinking.Checked) ShowMessage(msg); }); return null; } }
        internal sealed class cw : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { OnUIThread(() => { MainWindow.lblGamePaused.Visible = true; RefreshStatus(null); }); return null; } }
        internal sealed class cx : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { OnUIThread(() => { MainWindow.lblGamePaused.Visible = false; RefreshStatus(null); }); return null; } }
        internal sealed class ThinkingChanged : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { OnUIThread(() => RefreshStatus(null)); return null; } }
        internal sealed class BoardPositionChanged : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { RefreshAction2.Invoke(null); return null; } }
    }
}
