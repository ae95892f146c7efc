/*
 * Each test loads a fixed position into the shared game `gm` and checks one entry of its `Sqs`
 * array.
 */
using Xunit;

using FSharpChess;

using static FSharpChess.Funcs;
using static FSharpChess.Move_applied;

public static partial class Psn_tests {
  [Fact]
  public static void test_wK()
  {
    setup_pos1();
    Assert.True(gm.Sqs[2] == 4);

  }

  [Fact]
  public static void test_wK2()
  {
    setup_pos2();

    Assert.True(gm.Sqs[2] == 4);

  }

      [Fact]
  public static void test_wK3()
  {
    setup_pos3();

    Assert.True(gm.Sqs[13] == 2);

  }

}
