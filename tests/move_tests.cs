/*
 * Tests for check detection, evasion generation and discovered checks, each loading a position
 * into the shared game `gm` first. The check and evasion tests follow one order: set up the
 * position, refresh its material count, list the checks with `do_checks`, and (for evasions) pass
 * that list to `gen_evasions_pr` for black. Each test then asserts a count.
 */
using Xunit;
using FSharpChess;

using static FSharpChess.Funcs;
using static FSharpChess.Move_applied;

public static class move_tests {

  [Fact]
  public static void test_checksnone()
  {
    Psn_tests.setup_pos3();
    // The material count is refreshed after setup, so generation reads figures that match the
    // newly loaded position.
    gm.SetMaterialCount();
    var chks = Move_gen.do_checks(gm);
    Assert.True(chks.Length == 0,"should be zero checks, have " + chks.Length.ToString());

  }
   [Fact]
  public static void test_checkssome()
  {
    Psn_tests.setup_pos4();
    gm.SetMaterialCount();
    var chks = Move_gen.do_checks(gm);

    // Three checks are expected here, where the previous position has none.
    Assert.True(chks.Length == 3,"should be 3 checks, have " + chks.Length.ToString());

  }

  [Fact]
  public static void test_evas4()
  {
    Psn_tests.setup_pos4();
    gm.SetMaterialCount();
    var chks = Move_gen.do_checks(gm);
    // Evasions are built from the `chks` array just computed, so `do_checks` must run on the same
    // `gm` before this call.
    var evs = Move_gen.gen_evasions_pr(Attack.PlayerBlack,gm,chks);
    Assert.True(evs.Count == 1,"should be 1 evasion, have " + evs.Count.ToString());
  }

  [Fact]
  public static void test_evas5()
  {
    Psn_tests.setup_pos5();
    gm.SetMaterialCount();
    var chks = Move_gen.do_checks(gm);
    var evs = Move_gen.gen_evasions_pr(Attack.PlayerBlack,gm,chks);
    Assert.True(evs.Count == 2,"should be 2 evasions, have " + evs.Count.ToString());
  }

  [Fact]
  public static void test_evas6()
  {
    Psn_tests.setup_pos6();
    gm.SetMaterialCount();
    var chks = Move_gen.do_checks(gm);
    var evs = Move_gen.gen_evasions_pr(Attack.PlayerBlack,gm,chks);
    Assert.True(evs.Count == 3,"should be 3 evasions, have " + evs.Count.ToString());
  }

  [Fact]
  public static void test_evas7()
  {
    Psn_tests.setup_pos7();
    gm.SetMaterialCount();
    var chks = Move_gen.do_checks(gm);
    var evs = Move_gen.gen_evasions_pr(Attack.PlayerBlack,gm,chks);
    Assert.True(evs.Count == 4,"should be 4 evasions, have " + evs.Count.ToString());
  }

  [Fact]
  public static void test_discovered_check_stops_at_the_board_edge()
  {
    // Each knight leaves the white king's diagonal, which ends on file h or a beyond it; the black
    // bishop stands where the walk would go on if it wrapped round the board.
    New_Internal("b3k3/8/8/8/8/8/3n4/2K5 b - - 0 1");
    // `FindMove` looks the move up by its algebraic name in the current `gm`, so it must follow
    // `New_Internal`.
    Assert.False(Move_check.move_is_check(FindMove("Nf1", gm), gm));
    // The second position repeats the case with the king's diagonal running toward the other edge.
    New_Internal("4k3/8/7b/8/8/8/4n3/5K2 b - - 0 1");
    Assert.False(Move_check.move_is_check(FindMove("Nc1", gm), gm));
  }
}
