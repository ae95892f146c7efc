using System;
using System.IO;
using Xunit;
using FSharpChess;

using static FSharpChess.Funcs;

/// <summary>
/// The game module as the window calls it: new game, FEN in and out, moves of each kind with
/// their text, undo and redo, saved games.
/// </summary>
public static class funcs_tests {
  const string StartFEN = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1";

  static void play(params string[] moves)
  {
    foreach (var text in moves)
    {
      var mv = FindMove(text, gm);
      Assert.True(mv != null, "no legal move " + text);
      MakeAMove(mv);
    }
  }

  [Fact]
  public static void test_new_game()
  {
    New_Internal("4k3/8/8/8/8/8/8/4K3 b - - 0 9");
    New_Internal("");
    Assert.Equal(StartFEN, GetFEN(gm));
    Assert.Equal(4, gm.Sqs[4]);
    Assert.Equal(20, gm.Sqs[60]);
    Assert.Empty(gm.MhstStr);
  }

  [Fact]
  public static void test_fen_round_trip()
  {
    const string fen = "r3k2r/ppp2ppp/2n5/3pP3/1b6/5N2/PPP2PPP/R3K2R w Kq d6 0 12";
    New_Internal(fen);
    Assert.Equal(fen, GetFEN(gm));
    Assert.Equal(enmName.Knight, gm.Pcs[gm.Sqs[42]].Name);
    Assert.False(gm.Pcs[gm.Sqs[42]].pcIsWhite);
  }

  [Fact]
  public static void test_bad_fen()
  {
    var ex1 = Assert.Throws<FENValidationException>(() => New_Internal("8/8/8 w - - 0 1"));
    Assert.Contains("8 ranks", ex1.data0);
    var ex2 = Assert.Throws<FENValidationException>(() => New_Internal("4k3/8/8/8/8/8/8/4X3 w - - 0 1"));
    Assert.Contains("'X'", ex2.data0);
    Assert.Throws<FENValidationException>(() => New_Internal("8/8/8/8/8/8/8/4K3 w - - 0 1"));
  }

  [Fact]
  public static void test_moves_of_each_kind()
  {
    New_Internal("");
    play("e4", "d5", "exd5", "c5", "dxc6", "Nf6", "cxb7", "e6", "bxa8=Q", "Be7", "Nf3", "O-O");
    Assert.Equal("e4 d5 exd5 c5 dxc6 Nf6 cxb7 e6 bxa8=Q Be7 Nf3 O-O", string.Join(" ", gm.MhstStr));
    // en passant took the c5 pawn off c5; the promoted pawn is a queen on a8; black castled.
    Assert.Equal(-1, gm.Sqs[34]);
    Assert.Equal(enmName.Queen, gm.Pcs[gm.Sqs[56]].Name);
    Assert.Equal(20, gm.Sqs[62]);
    Assert.Equal(23, gm.Sqs[61]);
  }

  [Fact]
  public static void test_undo_redo()
  {
    New_Internal("");
    play("e4", "e5", "Nf3");
    UndoMove();
    Assert.Equal(6, gm.Sqs[6]);
    Assert.Equal("e4 e5", string.Join(" ", gm.MhstStr));
    RedoMove();
    Assert.Equal(6, gm.Sqs[21]);
    UndoAllMoves();
    Assert.Equal(StartFEN, GetFEN(gm));
    RedoAllMoves();
    Assert.Equal("e4 e5 Nf3", string.Join(" ", gm.MhstStr));
    UndoMove();
    play("d4");
    Assert.False(CanRedo);
  }

  [Fact]
  public static void test_save_then_open()
  {
    New_Internal("4k3/8/8/8/8/8/4P3/4K3 w - - 0 1");
    play("e4", "Kd7", "e5");
    string fen = GetFEN(gm);
    string file = Path.GetTempFileName();
    SaveGame(file);
    New_Internal("");
    LoadGame(file);
    Assert.Equal(fen, GetFEN(gm));
    Assert.Equal("e4 Kd7 e5", string.Join(" ", gm.MhstStr));
    UndoAllMoves();
    Assert.Equal("4k3/8/8/8/8/8/4P3/4K3 w - - 0 1", GetFEN(gm));
    Assert.False(StartedFromInitialPosition);
    // A game from the initial position opens as one, so the opening book applies to it.
    New_Internal("");
    play("d4");
    SaveGame(file);
    LoadGame(file);
    File.Delete(file);
    Assert.True(StartedFromInitialPosition);
  }
}
