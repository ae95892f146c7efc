/*
 * Routes main-window, difficulty-dialog and engine events into the game, book and dialog code
 * through FSharpFunc objects. Each control event has four parts. An adder and a remover subscribe
 * or unsubscribe a ready-made .NET handler. A maker turns a curried F# function of sender and
 * arguments into that handler. A body does the work and never looks at the sender. Most bodies
 * hand off to shared helpers of main (ChangeGame, ShowDifficulty, ChangeBook, OnUIThread) or to
 * Funcs and Opn. The DifficultyDialog and MainWindow controls are the state they share. The engine
 * callbacks at the end take a message string or unit instead of event arguments.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    /// <summary>
    /// The closures Startup wires: per event, the handler adder (...Add), the remover (...Remove),
    /// the delegate maker (...Delegate) and the body, named for the control and its event. Engine
    /// events come from the thinking thread, so their bodies hand the work to the window's thread.
    /// </summary>
    public static partial class main
    {
        /// <summary>
        /// Every Invoke in this file ends by returning null, because FSharp.Core represents the
        /// unit value as null. An adder only attaches the delegate it is given and does nothing to
        /// the game.
        /// </summary>
        internal sealed class CancelClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.btnCancel.Click += h; return null; } }
        /// <summary>
        /// Removing with -= does nothing when that exact delegate is not attached. Each call to a
        /// ...Delegate maker builds a new wrapper that never compares equal to an earlier one. So a
        /// remover only detaches the very instance that its adder received.
        /// </summary>
        internal sealed class CancelClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.btnCancel.Click -= h; return null; } }
        /// <summary>
        /// Applies the curried function in two steps, first to the sender and then to the event
        /// arguments, so one FSharpFunc of two arguments can stand in as a standard EventHandler.
        /// The lambda captures f, so every call returns a distinct delegate.
        /// </summary>
        internal sealed class CancelClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Setting DialogResult on a form shown with ShowDialog ends its modal loop, so this
        /// records the cancel and closes DifficultyDialog in one step. ApplyDifficulty is not
        /// called on this path.
        /// </summary>
        internal sealed class CancelClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyDialog.DialogResult = DialogResult.Cancel; return null; } }

        /// <summary>
        /// btnOK.Click carries two handlers, this one and OkClickClose below. A multicast event
        /// calls its handlers in subscription order, so the difficulty is applied before the dialog
        /// closes only when this adder runs first.
        /// </summary>
        internal sealed class OkClickApplyAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.btnOK.Click += h; return null; } }
        internal sealed class OkClickApplyRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.btnOK.Click -= h; return null; } }
        internal sealed class OkClickApplyDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Calls ApplyDifficulty with null as the unit argument. It leaves DialogResult alone, so
        /// the dialog stays open until OkClickClose sets it.
        /// </summary>
        internal sealed class OkClickApply : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ApplyDifficulty(null); return null; } }

        /// <summary>
        /// Subscribes to the same btnOK.Click as OkClickApplyAdd, so a single OK press runs both
        /// bodies.
        /// </summary>
        internal sealed class OkClickCloseAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.btnOK.Click += h; return null; } }
        internal sealed class OkClickCloseRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.btnOK.Click -= h; return null; } }
        internal sealed class OkClickCloseDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Setting DialogResult to OK ends the ShowDialog call made in DifficultyClick.
        /// </summary>
        internal sealed class OkClickClose : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyDialog.DialogResult = DialogResult.OK; return null; } }

        /// <summary>
        /// trkLevel.Scroll is raised when the user drags the slider or uses the keyboard on it.
        /// </summary>
        internal sealed class LevelScrollAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.trkLevel.Scroll += h; return null; } }
        internal sealed class LevelScrollRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.trkLevel.Scroll -= h; return null; } }
        internal sealed class LevelScrollDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Moving the slider first selects the level option, so ShowDifficulty sees radLevel
        /// checked. If radLevel was not already checked, that assignment raises its CheckedChanged,
        /// and that handler also calls ShowDifficulty. One scroll can therefore refresh the display
        /// twice, and ShowDifficulty has to cope with repeated calls.
        /// </summary>
        internal sealed class LevelScroll : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyDialog.radLevel.Checked = true; ShowDifficulty(null); return null; } }

        /// <summary>
        /// CheckedChanged is raised both when the button becomes checked and when it becomes
        /// unchecked.
        /// </summary>
        internal sealed class LevelCheckedChangedAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.radLevel.CheckedChanged += h; return null; } }
        internal sealed class LevelCheckedChangedRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.radLevel.CheckedChanged -= h; return null; } }
        internal sealed class LevelCheckedChangedDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Only refreshes the display. Whether the level or the custom option is now selected is
        /// left for ShowDifficulty to read.
        /// </summary>
        internal sealed class LevelCheckedChanged : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowDifficulty(null); return null; } }

        /// <summary>
        /// If selecting one option clears the other, both radio buttons raise CheckedChanged. A
        /// single switch then calls ShowDifficulty once per button.
        /// </summary>
        internal sealed class CustomCheckedChangedAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.radCustom.CheckedChanged += h; return null; } }
        internal sealed class CustomCheckedChangedRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.radCustom.CheckedChanged -= h; return null; } }
        internal sealed class CustomCheckedChangedDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Same body as LevelCheckedChanged, so either option changing leads to the same refresh.
        /// </summary>
        internal sealed class CustomCheckedChanged : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowDifficulty(null); return null; } }

        /// <summary>
        /// Toggling the depth limit is handled like the radio buttons: display only.
        /// </summary>
        internal sealed class RestrictSearchDepthCheckedChangedAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.chkRestrictSearchDepth.CheckedChanged += h; return null; } }
        internal sealed class RestrictSearchDepthCheckedChangedRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.chkRestrictSearchDepth.CheckedChanged -= h; return null; } }
        internal sealed class RestrictSearchDepthCheckedChangedDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Nothing is applied here. In this file only OkClickApply calls ApplyDifficulty.
        /// </summary>
        internal sealed class RestrictSearchDepthCheckedChanged : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowDifficulty(null); return null; } }

        /// <summary>
        /// ValueChanged is raised whenever Value changes, including assignments made in code.
        /// Setting numMoves programmatically therefore also reaches the body below and checks
        /// radCustom.
        /// </summary>
        internal sealed class MovesValueChangedAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.numMoves.ValueChanged += h; return null; } }
        internal sealed class MovesValueChangedRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.numMoves.ValueChanged -= h; return null; } }
        internal sealed class MovesValueChangedDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Any change to the move count counts as choosing custom settings, so radCustom is checked
        /// before ShowDifficulty runs. That assignment may also raise radCustom's CheckedChanged,
        /// which calls ShowDifficulty a second time.
        /// </summary>
        internal sealed class MovesValueChanged : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyDialog.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        /// <summary>
        /// Wired like numMoves, so both numeric boxes follow the same rule.
        /// </summary>
        internal sealed class MinutesValueChangedAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.numMinutes.ValueChanged += h; return null; } }
        internal sealed class MinutesValueChangedRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { DifficultyDialog.numMinutes.ValueChanged -= h; return null; } }
        internal sealed class MinutesValueChangedDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Editing the minutes selects the custom option before the refresh, the same rule as the
        /// move count.
        /// </summary>
        internal sealed class MinutesValueChanged : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyDialog.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        /// <summary>
        /// KeyUp is wired next to ValueChanged so that keystrokes in the box also switch to custom
        /// settings, including keys that leave the numeric value unchanged.
        /// </summary>
        internal sealed class MovesKeyUpAdd : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyDialog.numMoves.KeyUp += h; return null; } }
        internal sealed class MovesKeyUpRemove : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyDialog.numMoves.KeyUp -= h; return null; } }
        /// <summary>
        /// The same two-step application as the EventHandler makers, typed for KeyEventHandler so
        /// that the body receives KeyEventArgs.
        /// </summary>
        internal sealed class MovesKeyUpDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler> { public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// The released key is never examined. Any key released in numMoves, arrow and Tab keys
        /// included, checks radCustom and refreshes.
        /// </summary>
        internal sealed class MovesKeyUp : FSharpFunc<KeyEventArgs, Unit> { public override Unit Invoke(KeyEventArgs e) { DifficultyDialog.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        /// <summary>
        /// Key handling for the minutes box mirrors MovesKeyUpAdd.
        /// </summary>
        internal sealed class MinutesKeyUpAdd : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyDialog.numMinutes.KeyUp += h; return null; } }
        internal sealed class MinutesKeyUpRemove : FSharpFunc<KeyEventHandler, Unit> { public override Unit Invoke(KeyEventHandler h) { DifficultyDialog.numMinutes.KeyUp -= h; return null; } }
        internal sealed class MinutesKeyUpDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>>, KeyEventHandler> { public override KeyEventHandler Invoke(FSharpFunc<object, FSharpFunc<KeyEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// The key is ignored here too; releasing any key in numMinutes selects the custom option.
        /// </summary>
        internal sealed class MinutesKeyUp : FSharpFunc<KeyEventArgs, Unit> { public override Unit Invoke(KeyEventArgs e) { DifficultyDialog.radCustom.Checked = true; ShowDifficulty(null); return null; } }

        /// <summary>
        /// The menu handlers from here on attach to items reached through MainWindowModule.
        /// </summary>
        internal sealed class MoveNowClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuMoveNow.Click += h; return null; } }
        internal sealed class MoveNowClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuMoveNow.Click -= h; return null; } }
        internal sealed class MoveNowClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// No game or engine state is checked before Funcs.MoveNow is called.
        /// </summary>
        internal sealed class MoveNowClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.MoveNow(); return null; } }

        /// <summary>
        /// New, Undo, Redo and their all-moves forms all pass through ChangeGame, which receives
        /// the game step to run and a flag.
        /// </summary>
        internal sealed class NewGameClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuNew.Click += h; return null; } }
        internal sealed class NewGameClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuNew.Click -= h; return null; } }
        internal sealed class NewGameClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Funcs.New_Internal is wrapped in a lambda so that ChangeGame runs it, instead of the
        /// call happening before ChangeGame starts. The second argument is true here and false for
        /// the undo and redo items below.
        /// </summary>
        internal sealed class NewGameClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(() => Funcs.New_Internal(""), true); return null; } }

        internal sealed class OpenGameClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuOpen.Click += h; return null; } }
        internal sealed class OpenGameClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuOpen.Click -= h; return null; } }
        internal sealed class OpenGameClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// OpenGame receives null as its unit argument; any file choice and loading happen inside
        /// it.
        /// </summary>
        internal sealed class OpenGameClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { OpenGame(null); return null; } }

        internal sealed class SaveGameClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuSave.Click += h; return null; } }
        internal sealed class SaveGameClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuSave.Click -= h; return null; } }
        internal sealed class SaveGameClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// SaveGame receives null as its unit argument, like OpenGame.
        /// </summary>
        internal sealed class SaveGameClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SaveGame(null); return null; } }

        internal sealed class UndoMoveClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoMove.Click += h; return null; } }
        internal sealed class UndoMoveClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoMove.Click -= h; return null; } }
        internal sealed class UndoMoveClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Funcs.UndoMove is passed as a method group and converted to whatever delegate type
        /// ChangeGame takes, so ChangeGame performs the step itself.
        /// </summary>
        internal sealed class UndoMoveClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.UndoMove, false); return null; } }

        internal sealed class RedoMoveClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoMove.Click += h; return null; } }
        internal sealed class RedoMoveClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoMove.Click -= h; return null; } }
        internal sealed class RedoMoveClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Same route as undo, with Funcs.RedoMove as the step and false as the flag.
        /// </summary>
        internal sealed class RedoMoveClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.RedoMove, false); return null; } }

        internal sealed class UndoAllMovesClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoAllMoves.Click += h; return null; } }
        internal sealed class UndoAllMovesClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuUndoAllMoves.Click -= h; return null; } }
        internal sealed class UndoAllMovesClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Undoing every move reuses the ChangeGame path with Funcs.UndoAllMoves.
        /// </summary>
        internal sealed class UndoAllMovesClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.UndoAllMoves, false); return null; } }

        internal sealed class RedoAllMovesClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoAllMoves.Click += h; return null; } }
        internal sealed class RedoAllMovesClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuRedoAllMoves.Click -= h; return null; } }
        internal sealed class RedoAllMovesClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Redoing every move reuses the ChangeGame path with Funcs.RedoAllMoves.
        /// </summary>
        internal sealed class RedoAllMovesClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeGame(Funcs.RedoAllMoves, false); return null; } }

        internal sealed class ThinkClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuThink.Click += h; return null; } }
        internal sealed class ThinkClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuThink.Click -= h; return null; } }
        internal sealed class ThinkClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Think, PausePlay and ResumePlay are forwarded unchanged and update no controls
        /// themselves. The pause label and status refresh are done by the GamePaused and
        /// GameResumed callbacks at the end of this file.
        /// </summary>
        internal sealed class ThinkClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.Think(); return null; } }

        internal sealed class PausePlayClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPausePlay.Click += h; return null; } }
        internal sealed class PausePlayClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPausePlay.Click -= h; return null; } }
        internal sealed class PausePlayClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Forwards to Funcs.PausePlay only.
        /// </summary>
        internal sealed class PausePlayClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.PausePlay(); return null; } }

        internal sealed class ResumePlayClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuResumePlay.Click += h; return null; } }
        internal sealed class ResumePlayClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuResumePlay.Click -= h; return null; } }
        internal sealed class ResumePlayClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Forwards to Funcs.ResumePlay only.
        /// </summary>
        internal sealed class ResumePlayClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Funcs.ResumePlay(); return null; } }

        internal sealed class FlipBoardClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuFlipBoard.Click += h; return null; } }
        internal sealed class FlipBoardClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuFlipBoard.Click -= h; return null; } }
        internal sealed class FlipBoardClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// FlipBoard receives null as its unit argument.
        /// </summary>
        internal sealed class FlipBoardClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { FlipBoard(null); return null; } }

        /// <summary>
        /// The toolbar raises one ButtonClick event for all its buttons. A single handler serves
        /// every button and tells them apart by the clicked button's Tag.
        /// </summary>
        internal sealed class ToolBarButtonClickAdd : FSharpFunc<ToolBarButtonClickEventHandler, Unit> { public override Unit Invoke(ToolBarButtonClickEventHandler h) { MainWindowModule.tbr.ButtonClick += h; return null; } }
        internal sealed class ToolBarButtonClickRemove : FSharpFunc<ToolBarButtonClickEventHandler, Unit> { public override Unit Invoke(ToolBarButtonClickEventHandler h) { MainWindowModule.tbr.ButtonClick -= h; return null; } }
        /// <summary>
        /// Typed for ToolBarButtonClickEventHandler so that the body can reach e.Button.
        /// </summary>
        internal sealed class ToolBarButtonClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<ToolBarButtonClickEventArgs, Unit>>, ToolBarButtonClickEventHandler> { public override ToolBarButtonClickEventHandler Invoke(FSharpFunc<object, FSharpFunc<ToolBarButtonClickEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Looks up a menu item by the button's Tag and calls PerformClick on it, which raises that
        /// item's Click. A toolbar button therefore runs exactly the handler of its menu entry. The
        /// Tag is cast to string: a Tag of another type throws InvalidCastException, and a null Tag
        /// reaches MenuItemFor as null.
        /// </summary>
        internal sealed class ToolBarButtonClick : FSharpFunc<ToolBarButtonClickEventArgs, Unit> { public override Unit Invoke(ToolBarButtonClickEventArgs e) { MenuItemFor((string) e.Button.Tag).PerformClick(); return null; } }

        /// <summary>
        /// The clock display is refreshed only on Tick, so it changes no more often than the timer
        /// interval.
        /// </summary>
        internal sealed class ClockTimerTickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.timer.Tick += h; return null; } }
        internal sealed class ClockTimerTickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.timer.Tick -= h; return null; } }
        internal sealed class ClockTimerTickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// UpdateClockDisplay receives null as its unit argument on every tick.
        /// </summary>
        internal sealed class ClockTimerTick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { UpdateClockDisplay(null); return null; } }

        /// <summary>
        /// SelectedIndexChanged is also raised when the selected index is set in code, so filling
        /// or presetting the combo box can call SetIntellegence as well.
        /// </summary>
        internal sealed class WhiteIntellegenceSelectedIndexChangedAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceWhite.SelectedIndexChanged += h; return null; } }
        internal sealed class WhiteIntellegenceSelectedIndexChangedRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceWhite.SelectedIndexChanged -= h; return null; } }
        internal sealed class WhiteIntellegenceSelectedIndexChangedDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Passes the side and the combo box that changed, so that SetIntellegence can read the new
        /// selection for that side.
        /// </summary>
        internal sealed class WhiteIntellegenceSelectedIndexChanged : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SetIntellegence(Attack.PlayerWhite, MainWindowModule.cboIntellegenceWhite); return null; } }

        internal sealed class BlackIntellegenceSelectedIndexChangedAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceBlack.SelectedIndexChanged += h; return null; } }
        internal sealed class BlackIntellegenceSelectedIndexChangedRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.cboIntellegenceBlack.SelectedIndexChanged -= h; return null; } }
        internal sealed class BlackIntellegenceSelectedIndexChangedDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Differs from the white handler only in its two arguments.
        /// </summary>
        internal sealed class BlackIntellegenceSelectedIndexChanged : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SetIntellegence(Attack.PlayerBlack, MainWindowModule.cboIntellegenceBlack); return null; } }

        internal sealed class DifficultyClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuDifficulty.Click += h; return null; } }
        internal sealed class DifficultyClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuDifficulty.Click -= h; return null; } }
        internal sealed class DifficultyClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Shows DifficultyDialog modally with MainWindow as owner. The call blocks until
        /// OkClickClose or CancelClick sets DialogResult, and the returned result is not used here.
        /// </summary>
        internal sealed class DifficultyClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { DifficultyDialog.ShowDialog(MainWindow); return null; } }

        /// <summary>
        /// Show Thinking is a checkable item whose check mark is maintained by the body below.
        /// </summary>
        internal sealed class ShowThinkingClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowThinking.Click += h; return null; } }
        internal sealed class ShowThinkingClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowThinking.Click -= h; return null; } }
        internal sealed class ShowThinkingClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// The check mark is toggled by hand. MessageReceived reads this same check mark before
        /// showing each engine message, so clearing it stops engine messages from being shown from
        /// then on.
        /// </summary>
        internal sealed class ShowThinkingClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { MainWindow.mnuShowThinking.Checked = !MainWindow.mnuShowThinking.Checked; AppendMessage(""); return null; } }

        internal sealed class ShowOpeningsClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowOpenings.Click += h; return null; } }
        internal sealed class ShowOpeningsClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuShowOpenings.Click -= h; return null; } }
        internal sealed class ShowOpeningsClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Passes the opposite of the current check state, so each click asks ShowOpenings for the
        /// state the menu item does not show now.
        /// </summary>
        internal sealed class ShowOpeningsClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ShowOpenings(!MainWindow.mnuShowOpenings.Checked); return null; } }

        internal sealed class ExitClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuExit.Click += h; return null; } }
        internal sealed class ExitClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuExit.Click -= h; return null; } }
        internal sealed class ExitClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Close raises the window's Closing event, so exiting from the menu also goes through
        /// MainWindowClosing below.
        /// </summary>
        internal sealed class ExitClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { MainWindow.Close(); return null; } }

        /// <summary>
        /// Closing uses CancelEventHandler, so this set carries CancelEventArgs instead of
        /// EventArgs.
        /// </summary>
        internal sealed class MainWindowClosingAdd : FSharpFunc<CancelEventHandler, Unit> { public override Unit Invoke(CancelEventHandler h) { MainWindowModule.Closing += h; return null; } }
        internal sealed class MainWindowClosingRemove : FSharpFunc<CancelEventHandler, Unit> { public override Unit Invoke(CancelEventHandler h) { MainWindowModule.Closing -= h; return null; } }
        internal sealed class MainWindowClosingDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>>, CancelEventHandler> { public override CancelEventHandler Invoke(FSharpFunc<object, FSharpFunc<CancelEventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Pondering is suspended before the game is saved. e.Cancel is never set, so the window
        /// always goes on closing after the save.
        /// </summary>
        internal sealed class MainWindowClosing : FSharpFunc<CancelEventArgs, Unit> { public override Unit Invoke(CancelEventArgs e) { Funcs.SuspendPondering(); Funcs.GameSaveGame(); return null; } }

        /// <summary>
        /// The FEN copy and paste items work directly on the current game.
        /// </summary>
        internal sealed class CopyFenClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuCopyFEN.Click += h; return null; } }
        internal sealed class CopyFenClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuCopyFEN.Click -= h; return null; } }
        internal sealed class CopyFenClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Copies the string that Funcs.GetFEN returns for Funcs.gm. Passing true to SetDataObject
        /// keeps the data on the clipboard after the application exits.
        /// </summary>
        internal sealed class CopyFenClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Clipboard.SetDataObject(Funcs.GetFEN(Funcs.gm), true); return null; } }

        internal sealed class PasteFenClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPasteFEN.Click += h; return null; } }
        internal sealed class PasteFenClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.mnuPasteFEN.Click -= h; return null; } }
        internal sealed class PasteFenClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// The move list is reset before UI.mnuPasteFEN_Click runs, and the board is refreshed
        /// after it. The list then holds nothing from the replaced game, and the redraw shows
        /// whatever the paste changed. Both actions get null as their unit argument.
        /// </summary>
        internal sealed class PasteFenClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { MoveListResetAction.Invoke(null); UI.mnuPasteFEN_Click(); BoardRefreshAction.Invoke(null); return null; } }

        /// <summary>
        /// A click on the openings tree starts a game from the chosen opening.
        /// </summary>
        internal sealed class OpeningsTreeClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.opntreeView.Click += h; return null; } }
        internal sealed class OpeningsTreeClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.opntreeView.Click -= h; return null; } }
        internal sealed class OpeningsTreeClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// SelectClickedNode gets the click's event arguments. The move list is then reset and
        /// RestartAsHumanGame runs last, so each step sees the result of the one before it.
        /// </summary>
        internal sealed class OpeningsTreeClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { SelectClickedNode(e); MoveListResetAction.Invoke(null); RestartAsHumanGame(null); return null; } }

        /// <summary>
        /// The four book buttons act on Opn, and all but save redraw the tree or go through
        /// ChangeBook.
        /// </summary>
        internal sealed class BookAddClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.addbutton.Click += h; return null; } }
        internal sealed class BookAddClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.addbutton.Click -= h; return null; } }
        internal sealed class BookAddClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// A line is added to the book from gm.MhstStr only when Funcs.StartedFromInitialPosition
        /// is true. FillTree rebuilds opntreeView either way, so with a game from any other start
        /// position the click only redraws the tree.
        /// </summary>
        internal sealed class BookAddClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { if (Funcs.StartedFromInitialPosition) Opn.AddLine(Funcs.gm.MhstStr); Opn.FillTree(MainWindow.opntreeView); return null; } }

        internal sealed class BookDeleteClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.delbutton.Click += h; return null; } }
        internal sealed class BookDeleteClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.delbutton.Click -= h; return null; } }
        internal sealed class BookDeleteClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Passes Opn.DeleteLine as a function to ChangeBook, so deleting here and MakeBest below
        /// share one ChangeBook path.
        /// </summary>
        internal sealed class BookDeleteClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeBook(Opn.DeleteLine); return null; } }

        internal sealed class BookSaveClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.savbutton.Click += h; return null; } }
        internal sealed class BookSaveClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.savbutton.Click -= h; return null; } }
        internal sealed class BookSaveClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Saves through Opn.SaveBook directly, without ChangeBook and without redrawing the tree.
        /// </summary>
        internal sealed class BookSaveClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { Opn.SaveBook(); return null; } }

        internal sealed class BookBestClickAdd : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.bestbutton.Click += h; return null; } }
        internal sealed class BookBestClickRemove : FSharpFunc<EventHandler, Unit> { public override Unit Invoke(EventHandler h) { MainWindowModule.bestbutton.Click -= h; return null; } }
        internal sealed class BookBestClickDelegate : FSharpFunc<FSharpFunc<object, FSharpFunc<EventArgs, Unit>>, EventHandler> { public override EventHandler Invoke(FSharpFunc<object, FSharpFunc<EventArgs, Unit>> f) => (sender, e) => f.Invoke(sender).Invoke(e); }
        /// <summary>
        /// Same ChangeBook route as delete, with Opn.MakeBest as the step.
        /// </summary>
        internal sealed class BookBestClick : FSharpFunc<EventArgs, Unit> { public override Unit Invoke(EventArgs e) { ChangeBook(Opn.MakeBest); return null; } }

        /// <summary>
        /// The mnuShowThinking check is read inside the lambda, on the window's thread, at the
        /// moment the lambda runs. A message that arrives while the check is cleared is dropped and
        /// not kept for later.
        /// </summary>
        internal sealed class MessageReceived : FSharpFunc<string, Unit> { public override Unit Invoke(string msg) { OnUIThread(() => { if (MainWindow.mnuShowThinking.Checked) ShowMessage(msg); }); return null; } }
        /// <summary>
        /// Shows the paused label and then refreshes the status, so RefreshStatus runs with the
        /// label already visible.
        /// </summary>
        internal sealed class GamePaused : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { OnUIThread(() => { MainWindow.lblGamePaused.Visible = true; RefreshStatus(null); }); return null; } }
        /// <summary>
        /// Mirrors GamePaused: the label is hidden before RefreshStatus runs.
        /// </summary>
        internal sealed class GameResumed : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { OnUIThread(() => { MainWindow.lblGamePaused.Visible = false; RefreshStatus(null); }); return null; } }
        /// <summary>
        /// Only the status is refreshed; no other control changes when this fires.
        /// </summary>
        internal sealed class ThinkingChanged : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { OnUIThread(() => RefreshStatus(null)); return null; } }
        /// <summary>
        /// Unlike the four callbacks above, this one does not go through OnUIThread.
        /// BoardRefreshAction is invoked on whichever thread raises the event, with null as its
        /// unit argument.
        /// </summary>
        internal sealed class BoardPositionChanged : FSharpFunc<Unit, Unit> { public override Unit Invoke(Unit u) { BoardRefreshAction.Invoke(null); return null; } }
    }
}
