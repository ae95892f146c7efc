/*
 * Drives the engine without the window: each test resets the players and difficulty, sets up a
 * game with New_Internal, starts play and polls the move history until the computer has moved.
 * Pondering is suspended after every wait, so a search left running does not alter the game under
 * the next test. The hash-table test works on the table alone and needs no play.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;
using FSharpChess;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

using static FSharpChess.Funcs;

/// <summary>
/// Computer play through Funcs: think, the computer's own reply, Move now, pause and resume,
/// the depth limit. Each test leaves both sides Human and play running.
/// </summary>
public static class computer_tests {
  /// <summary>
  /// Polls every 50 ms until the history holds count moves or the deadline passes, then suspends
  /// pondering before asserting, so even a failing test stops the computer; the message reports how
  /// many moves were reached.
  /// </summary>
  internal static void waitForMoves(int count, int seconds)
  {
    var until = DateTime.Now.AddSeconds(seconds);
    while (gm.Mhst.Count < count && DateTime.Now < until)
      Thread.Sleep(50);
    SuspendPondering();
    Assert.True(gm.Mhst.Count >= count, "moves played: " + gm.Mhst.Count);
  }

  // The initial position given as a FEN: the opening book does not apply, so the computer searches.
  const string StartFEN = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1";

  /// <summary>
  /// Order matters here: pondering is stopped before the players turn Human, and a paused game is
  /// resumed so the next test starts with the clocks running.
  /// </summary>
  static void reset()
  {
    SuspendPondering();
    Attack.PlayerWhite.Intellegence = oIntellegence.Human;
    Attack.PlayerBlack.Intellegence = oIntellegence.Human;
    if (IsPaused)
      ResumePlay();
    SetDifficulty(40, 10, 10);
  }

  [Fact]
  public static void test_think_plays_a_legal_move()
  {
    reset();
    New_Internal(StartFEN);
    SetDifficulty(120, 1, 3);
    Think();
    waitForMoves(1, 30);
    // The move played is one of the legal moves of the initial position.
    string text = gm.MhstStr[0];
    // The move text is read before the undo; after it, FindMove works on the initial position,
    // where a non-null result means the move was legal there.
    UndoMove();
    Assert.NotNull(FindMove(text, gm));
  }

  [Fact]
  public static void test_finds_mate_in_one()
  {
    reset();
    // A back-rank position with Black's king shut in by its own pawns, where Rd8 mates.
    New_Internal("6k1/5ppp/8/8/8/8/5PPP/3R2K1 w - - 0 1");
    SetDifficulty(120, 1, 3);
    Think();
    waitForMoves(1, 30);
    Assert.Equal("Rd8", gm.MhstStr[0]);
    Assert.True(Move_gen.IsInCheckMate(gm));
    Assert.Equal("Checkmate", GameOver());
  }

  [Fact]
  public static void test_computer_replies_by_itself()
  {
    reset();
    New_Internal("");
    SetDifficulty(120, 1, 2);
    Attack.PlayerBlack.Intellegence = oIntellegence.Computer;
    MakeAMove(FindMove("e4", gm));
    waitForMoves(2, 30);
    reset();
    // After two moves White is to play, and after reset every player is Human, so no computer is
    // left to move.
    Assert.False(gm.PlayerToPlay.Intellegence.IsComputer);
  }

  [Fact]
  public static void test_move_now_ends_a_long_think()
  {
    reset();
    New_Internal(StartFEN);
    // This difficulty keeps the search running past the one-second sleep, so only MoveNow makes a
    // move appear within the ten-second wait.
    SetDifficulty(1, 60, 20);
    Think();
    Thread.Sleep(1000);
    Assert.True(IsThinking);
    MoveNow();
    waitForMoves(1, 10);
    reset();
  }

  [Fact]
  public static void test_a_stopped_search_stores_no_score()
  {
    // Once the search is being stopped its scores are cut short, and none is kept for later.
    New_Internal("4k3/8/8/8/8/8/3P4/4K3 w - - 0 1");
    Move mv = FindMove("d4", gm);
    // With the stop flag set, recording the score 2000000 leaves nothing a probe can find, so the
    // probe returns int.MinValue; once the flag is cleared, the score 50 recorded for the same
    // position is probed back.
    Search.gmanals.imm.contents = true;
    TranspositionTable.RecordHash(3, 2000000, oHashType.Exact, mv, 0UL, gm);
    Search.gmanals.imm.contents = false;
    Assert.Equal(int.MinValue, TranspositionTable.ProbeHash(1, -10, 10, 0UL, 0, gm).Item1);
    TranspositionTable.RecordHash(3, 50, oHashType.Exact, mv, 0UL, gm);
    Assert.Equal(50, TranspositionTable.ProbeHash(1, -10, 10, 0UL, 0, gm).Item1);
  }

  [Fact]
  public static void test_pause_and_resume_clock()
  {
    reset();
    New_Internal("");
    Thread.Sleep(200);
    PausePlay();
    // After a new game White is to move, so only White's clock has run during the 200 ms; once
    // paused, its display must not change over 300 ms, and Black's stays at zero throughout.
    var paused = Attack.PlayerWhite.Clock.TimeElapsedDisplay;
    Assert.True(paused > TimeSpan.Zero);
    Thread.Sleep(300);
    Assert.Equal(paused, Attack.PlayerWhite.Clock.TimeElapsedDisplay);
    ResumePlay();
    Thread.Sleep(300);
    Assert.True(Attack.PlayerWhite.Clock.TimeElapsedDisplay > paused);
    Assert.Equal(TimeSpan.Zero, Attack.PlayerBlack.Clock.TimeElapsedDisplay);
  }

  [Fact]
  public static void test_pause_stops_the_computer()
  {
    reset();
    New_Internal("");
    Attack.PlayerWhite.Intellegence = oIntellegence.Computer;
    PausePlay();
    // ResumePondering while paused must not start a search, even with White set to Computer; the
    // 300 ms sleep gives a search time to begin if one were going to.
    ResumePondering();
    Thread.Sleep(300);
    Assert.False(IsThinking);
    Assert.Empty(gm.Mhst);
    reset();
  }

  [Fact]
  public static void test_depth_restriction()
  {
    reset();
    New_Internal(StartFEN);
    SetDifficulty(1, 60, 2);
    var depths = new List<string>();
    // Search messages arrive on the search's thread, so the list is locked; the handler is removed
    // before reset so later searches add nothing to it.
    var handler = new FSharpHandler<string>((sender, msg) => { lock (depths) depths.Add(msg); });
    eventMC.Publish.AddHandler(handler);
    Think();
    waitForMoves(1, 60);
    eventMC.Publish.RemoveHandler(handler);
    reset();
    // With the depth limited to 2, a "Depth 2," report must appear and none for depth 3, even
    // though the time allowed would let the search go deeper.
    Assert.Contains(depths, m => m.StartsWith("Depth 2,"));
    Assert.DoesNotContain(depths, m => m.StartsWith("Depth 3,"));
  }
}
