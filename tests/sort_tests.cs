/*
 * Tests for move-ordering scores and move-list sorting, all on the position from `setup_pos1`. The
 * first group scores a single hand-built move with `history_index`, `mvv_lva`, `capture_is_good`,
 * `move_value_simple` and `capture_value`. The last two tests create an empty move holder for
 * captures or for all moves, and set its state. They then let the sort routine fill and order it,
 * and check the first move and the list length.
 */
using Xunit;

using FSharpChess;

using static FSharpChess.Funcs;
using static FSharpChess.Move_applied;
using static FSharpChess.GenType;

public static class sort_tests {

  [Fact]
  public static void test_history_index()
  {
    Psn_tests.setup_pos1();
    var mv = gm.CreateMove(oMoveName.Standard,0,4,36,28,0);
    var idx = Sort.history_index(mv,gm);
    // The move from 4 to 36 maps to history slot 228.
    Assert.True(idx == 228,"index calculated " + idx.ToString());
  }

  [Fact]
  public static void test_mvv_lva()
  {
    Psn_tests.setup_pos1();
    var mv = gm.CreateMove(oMoveName.Standard,0,4,36,28,0);
    var v = Sort.mvv_lva(mv,gm);
    Assert.True(v == 2,"mvv_lva score calculated " + v.ToString());
  }


  [Fact]
  public static void test_capture_is_good()
  {
    var ans = true;
    Psn_tests.setup_pos1();
    var mv = gm.CreateMove(oMoveName.Standard,0,4,36,28,0);
    var v = Sort.capture_is_good(mv,gm);
    Assert.True(v == ans,"capture_is_good calculated " + v.ToString());
  }
  [Fact]
  public static void test_move_value_simple()
  {
    Psn_tests.setup_pos1();
    var mv = gm.CreateMove(oMoveName.Standard,0,4,36,28,0);
    var v = Sort.move_value_simple(mv,gm);
    // `move_value_simple` gives this capture the same value, 2, as `mvv_lva`.
    Assert.True(v == 2,"move_value_simple calculated " + v.ToString());
  }

  [Fact]
  public static void test_capture_value()
  {
    Psn_tests.setup_pos1();
    var mv = gm.CreateMove(oMoveName.Standard,0,4,36,28,0);
    var v = Sort.capture_value(mv,gm);
    // The expected 4002 is 4000 more than this move's `mvv_lva` score of 2.
    Assert.True(v == 4002,"capture_value calculated " + v.ToString());
  }

  [Fact]
  public static void test_sort_qs()
  {
    Psn_tests.setup_pos1();
    var mps = MvsPoss.newtyp(MpGenType.GenCaptures);
    // The holder starts in `DoneHash` state before the sort call, as in the main-sort test below.
    mps.State = MpState.DoneHash;
    var res = Sort.mvspFinCaps(Attack.PlayerWhite,gm,mps,0);
    // The sort fills `mps.Mvs` in place, so the result is read from the holder, not from `res`.
    var f = mps.Mvs[0].From;
    var t = mps.Mvs[0].To;
    var n = mps.Mvs.Count;
    // Count 1 means this position yields a single capture, the same move scored in the tests
    // above.
    Assert.True((f == 4 && t == 36) && n == 1,"sort captures calculated best as from " + f.ToString() + " to " + t.ToString() + " count " + n.ToString());
  }

   [Fact]
   public static void test_sort_main()
   {
    Psn_tests.setup_pos1();
    var mps = MvsPoss.newtyp(MpGenType.GenAll);
    mps.State = MpState.DoneHash;
    // Unlike the captures version, `mvspFinAll` takes an extra argument, here 1, before the
    // holder.
    var res = Sort.mvspFinAll(Attack.PlayerWhite,gm,1,mps,0);
    var f = mps.Mvs[0].From;
    var t = mps.Mvs[0].To;
    var n = mps.Mvs.Count;
    // Even with every move type requested, only the one move from 4 to 36 is expected in the list.
    Assert.True((f == 4 && t == 36) && n == 1,"sort main calculated best as from " + f.ToString() + " to " + t.ToString() + " count " + n.ToString());

   }

}
