/*
 * Tests for static exchange evaluation on moves built directly with `gm.CreateMove` in the setup
 * positions. `SEE.get_lists` returns a pair of lists, `Item1` and `Item2`, whose sizes are
 * checked. `SEE.see_move` returns an integer score that is compared with a fixed value. Each list
 * test has a matching score test on the same move, so a failure can be traced to either the lists
 * or the arithmetic.
 */
using Xunit;
using FSharpChess;

using static FSharpChess.Funcs;
using static FSharpChess.Move_applied;
using static FSharpChess.GenType;

public static class see_tests {
    [Fact]
  public static void test_seelst()
  {
    Psn_tests.setup_pos1();
    var mv = gm.CreateMove(oMoveName.Standard,0,4,36,28,0);
    var lsts = SEE.get_lists(mv,gm);
    var ls = lsts.Item1;
    var lso = lsts.Item2;
    // Both lists empty: this capture meets no further pieces on its target square.
    Assert.True(ls.Count == 0 && lso.Count == 0,ls.Count.ToString() + "-" + lso.Count.ToString());
  }

  [Fact]
  public static void test_seeres()
  {
    Psn_tests.setup_pos1();
    var mv = gm.CreateMove(oMoveName.Standard,0,4,36,28,0);
    var see = SEE.see_move(mv,gm);
    Assert.True(see == 100,see.ToString());
  }

  [Fact]
  public static void test_seelst2()
  {
    Psn_tests.setup_pos2();
    var mv = gm.CreateMove(oMoveName.Standard,1,19,36,28,0);
    var lsts = SEE.get_lists(mv,gm);
    var ls = lsts.Item1;
    var lso = lsts.Item2;
    // Two entries in the first list and three in the second for this position's move.
    Assert.True(ls.Count == 2 && lso.Count == 3,ls.Count.ToString() + "-" + lso.Count.ToString());
  }

  [Fact]
  public static void test_seeres2()
  {
    Psn_tests.setup_pos2();
    var mv = gm.CreateMove(oMoveName.Standard,1,19,36,28,0);
    var see = SEE.see_move(mv,gm);
    // A negative expected score means the exchange this move starts loses material overall.
    Assert.True(see == -225,see.ToString());
  }
    [Fact]
  public static void test_seelst3()
  {
    Psn_tests.setup_pos3();
    var mv = gm.CreateMove(oMoveName.Standard,2,13,6,16,0);
    var lsts = SEE.get_lists(mv,gm);
    var ls = lsts.Item1;
    var lso = lsts.Item2;
    Assert.True(ls.Count == 0 && lso.Count == 1,ls.Count.ToString() + "-" + lso.Count.ToString());
  }
  [Fact]
  public static void test_seeres3()
  {
    Psn_tests.setup_pos3();
    var mv = gm.CreateMove(oMoveName.Standard,2,13,6,16,0);
    var see = SEE.see_move(mv,gm);
    // One entry in the second list alone is enough for this move to score -725.
    Assert.True(see == -725,see.ToString());
  }

  [Fact]
  public static void test_see_underpromotion()
  {
    // Unguarded, a promotion gains the new piece less the pawn: a rook 400, a knight 225.
    New_Internal("k7/4P3/8/8/8/8/8/4K3 w - - 0 1");
    // Each promotion choice is a separate move found by name, so the two scores come from distinct
    // moves.
    Assert.Equal(400, SEE.see_move(FindMove("e8=R", gm), gm));
    Assert.Equal(225, SEE.see_move(FindMove("e8=N", gm), gm));
  }
}
