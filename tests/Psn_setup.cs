/*
 * Builds test positions directly, without playing moves: setup starts from an empty board with all
 * 32 pieces off it, places only the listed pieces, computes the hash and stores the result in gm.
 * Each setup_posN passes the side to move and its pieces as pc tuples, with squares numbered from
 * 0 for a1 to 63 for h8, rank by rank.
 */
using System;
using System.Collections.Generic;
using App.Support;
using FSharpChess;
using Microsoft.FSharp.Collections;

using static FSharpChess.Funcs;

/// <summary>
/// The test positions, each put in gm. Pieces not listed are off the board (square -1); ids
/// follow the program's rule (the white piece's home square, 16 + file for black).
/// </summary>
public static partial class Psn_tests {
  /// <summary>
  /// Splits the square into file and rank: sq 36 gives 36 &amp; 7 = 4 and 36 &gt;&gt; 3 = 4, the e5
  /// square. The colour comes from the id alone, white for ids below 16.
  /// </summary>
  static Tuple<enmName, bool, int, int, enmID> pc(enmName name, int sq, enmID id) =>
    Tuple.Create(name, (int) id < 16, sq & 7, sq >> 3, id);

  static void setup(Player toPlay, params Tuple<enmName, bool, int, int, enmID>[] pieces)
  {
    // Every square starts at -1, the same empty marker that the off-board pieces use for their
    // square.
    var psn = Posn.create(ArrayModule.Create<int>(64, -1), new Piece[32], 0UL, 0UL, 0, false, false, 16, 16,
      new List<Move>(), new List<string>(), toPlay, -1);
    // Each of the 32 pieces first gets its home kind and square -1, so pieces left out of the list
    // still exist but are off the board; PiecePlacer then puts the listed ones on.
    for (int id = 0; id < 32; id++)
      psn.Pcs[id] = Piece.create(Posn.HomeKind(id), -1, id < 16, -1, 0, false, (enmID) id);
    var placer = new ComparisonHelpers.PiecePlacer(psn);
    foreach (var piece in pieces)
      placer.Invoke(piece);
    // The hash is computed only after every piece is placed, so it matches the final board.
    psn.SetHash();
    gm = psn;
  }

  /// <summary>7k/8/8/4p3/8/8/8/2K1R3 w</summary>
  internal static void setup_pos1() =>
    setup(Attack.PlayerWhite, pc(enmName.King, 2, enmID.WKing), pc(enmName.Rook, 4, enmID.WRookA),
      pc(enmName.King, 63, enmID.BKing), pc(enmName.Pawn, 36, enmID.BPawnE));

  /// <summary>4r2k/8/2np4/4p3/8/2BN4/8/2K1R3 w</summary>
  internal static void setup_pos2() =>
    setup(Attack.PlayerWhite, pc(enmName.King, 2, enmID.WKing), pc(enmName.Rook, 4, enmID.WRookA),
      pc(enmName.Knight, 19, enmID.WKnightB), pc(enmName.Bishop, 18, enmID.WBishopC),
      pc(enmName.King, 63, enmID.BKing), pc(enmName.Pawn, 36, enmID.BPawnE), pc(enmName.Pawn, 43, enmID.BPawnD),
      pc(enmName.Knight, 42, enmID.BKnightB), pc(enmName.Rook, 60, enmID.BRookA));

  /// <summary>7k/8/8/8/8/K7/5B1p/6r1 w</summary>
  internal static void setup_pos3() =>
    setup(Attack.PlayerWhite, pc(enmName.King, 16, enmID.WKing), pc(enmName.Bishop, 13, enmID.WBishopC),
      pc(enmName.King, 63, enmID.BKing), pc(enmName.Rook, 6, enmID.BRookA), pc(enmName.Pawn, 15, enmID.BPawnH));

  /// <summary>R6k/8/6N1/8/8/8/8/B1K5 b</summary>
  internal static void setup_pos4() =>
    setup(Attack.PlayerBlack, pc(enmName.King, 2, enmID.WKing), pc(enmName.Rook, 56, enmID.WRookA),
      pc(enmName.Bishop, 0, enmID.WBishopC), pc(enmName.Knight, 46, enmID.WKnightG), pc(enmName.King, 63, enmID.BKing));

  /// <summary>R6k/8/8/8/8/8/8/2K5 b</summary>
  internal static void setup_pos5() =>
    setup(Attack.PlayerBlack, pc(enmName.King, 2, enmID.WKing), pc(enmName.Rook, 56, enmID.WRookA),
      pc(enmName.King, 63, enmID.BKing));

  /// <summary>R6k/8/b7/8/8/8/8/2K5 b</summary>
  internal static void setup_pos6() =>
    setup(Attack.PlayerBlack, pc(enmName.King, 2, enmID.WKing), pc(enmName.Rook, 56, enmID.WRookA),
      pc(enmName.King, 63, enmID.BKing), pc(enmName.Bishop, 40, enmID.BBishopC));

  /// <summary>R6k/2n5/8/8/8/8/8/2K5 b</summary>
  internal static void setup_pos7() =>
    setup(Attack.PlayerBlack, pc(enmName.King, 2, enmID.WKing), pc(enmName.Rook, 56, enmID.WRookA),
      pc(enmName.King, 63, enmID.BKing), pc(enmName.Knight, 50, enmID.BKnightB));
}
