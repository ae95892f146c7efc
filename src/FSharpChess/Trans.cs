/*
 * Manages a hashed transposition table whose storage, size, mask and age data come from a shared
 * support object. Storing masks the key to a start slot and searches consecutive slots for the
 * same key or the best entry to replace. It then updates the counters and overwrites that entry's
 * fields. Probing walks a run of slots and reports the stored move, depths and bounds when the
 * lock matches the key's low 32 bits.
 */
using System;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace FSharpChess {
  [CompilationMapping(SourceConstructFlags.Module)]
  public static partial class Trans {
    /// <summary>
    /// Each of these properties reads through to the support object on every access, so all callers
    /// share one table and one set of settings.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Value)]
    public static entry_t clear_entry {
      get {
        return App.Support.EntryTransComparers.EmptyEntry;
      }
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    public static trans_t trans {
      get {
        return App.Support.EntryTransComparers.TransTable;
      }
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int SizeBits {
      get {
        return App.Support.EntryTransComparers.SizeBits;
      }
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int AgeMask {
      get {
        return App.Support.EntryTransComparers.AgeMask;
      }
    }
    [CompilationMapping(SourceConstructFlags.Value)]
    internal static int AgeLimit {
      get {
        return App.Support.EntryTransComparers.AgeLimit;
      }
    }
    public static void trans_stats() {
      double num = (double) trans.used / (double) trans.size;
    }
    /// <summary>
    /// Checks slots from indx onward until ct reaches 4, so starting at ct 0 and indx 5 it tries
    /// slots 5, 6, 7 and 8. A miss returns false, move 0 and -1 for every depth and value.
    /// </summary>
    internal static Tuple<bool, ushort, sbyte, sbyte, short, short> ProbeEntry(ulong key, int indx, int ct) {
      while (true) {
        if (ct == 4)
          return new Tuple<bool, ushort, sbyte, sbyte, short, short>(false, (ushort) 0, (sbyte) -1, (sbyte) -1, (short) -1, (short) -1);
        entry_t entryT = trans.table[indx];
        if (entryT.@lock == (uint) key)
          return new Tuple<bool, ushort, sbyte, sbyte, short, short>(true, entryT.emove, entryT.min_depth, entryT.max_depth, entryT.min_value, entryT.max_value);
        indx = indx + 1;
        ct = ct + 1;
      }
    }
    internal static entry_t FindReplaceEntry(ulong key, ushort mv, sbyte depth, short min_value, short max_value, int indx, int ct, int best_score, entry_t best_entry) {
      while (true) {
        entry_t entry = trans.table[indx];
        if (entry.@lock == (uint) key)
          return qf(mv, depth, min_value, max_value, entry, null);
        // Old, shallow entries score highest: age 2 and depth 10 gives 2*256-10 = 502, beating age
        // 1 and depth 0 at 256. Only a strictly higher score replaces the best so far, so ties
        // keep the earlier slot.
        int num = (int) trans.age[(int) entry.edate] * 256 - (int) entry.depth;
        if (num > best_score) {
          // The slot at ct 3 ends the search, and it is returned if it beat the best so far.
          if (ct == 3)
            return entry;
          best_entry = entry;
          best_score = num;
        } else {
          if (ct == 3)
            return best_entry;
        }
        indx = indx + 1;
        ct = ct + 1;
      }
    }
    [CompilationArgumentCounts(new int[] {1, 1, 1, 1, 1})]
    public static void trans_store(ulong key, ushort mv, sbyte depth, short min_value, short max_value) {
      trans.write_nb = (ulong) ((long) trans.write_nb + 1L);
      // The start slot is the key's low bits under trans.mask, and the search begins at ct 0 with
      // a floor score of -32767 and that slot as the default best.
      uint num1 = (uint) key & trans.mask;
      ulong key1 = key;
      ushort mv1 = mv;
      sbyte depth1 = depth;
      short min_value1 = min_value;
      short max_value1 = max_value;
      int indx = (int) num1;
      entry_t bestEntry = trans.table[(int) num1];
      entry_t entry1 = FindReplaceEntry(key1, mv1, depth1, min_value1, max_value1, indx, 0, -32767, bestEntry);
      // Reusing an entry already stamped with the current date counts as a collision; otherwise
      // the slot counts as newly used.
      if ((int) entry1.edate == (int) trans.tdate)
        trans.write_collision = (ulong) ((long) trans.write_collision + 1L);
      else
        trans.used = trans.used + 1U;
      entry1.@lock = (uint) key;
      entry1.edate = trans.tdate;
      entry1.depth = depth;
      entry_t entry2 = entry1;
      int num2;
      // Each depth field becomes -128 when its value carries nothing: no move, a lower bound at or
      // below -30000, or an upper bound at or above 30000. With depth 6, mv 0, min -31000 and max
      // 120, move_depth and min_depth become -128 and max_depth becomes 6.
      if ((int) mv != 0)
        num2 = (int) depth;
      else
        num2 = -128;
      entry2.move_depth = (sbyte) num2;
      entry1.emove = mv;
      entry_t entry3 = entry1;
      int num3;
      if ((int) min_value > -30000)
        num3 = (int) depth;
      else
        num3 = -128;
      entry3.min_depth = (sbyte) num3;
      entry_t entry4 = entry1;
      int num4;
      if ((int) max_value < 30000)
        num4 = (int) depth;
      else
        num4 = -128;
      entry4.max_depth = (sbyte) num4;
      entry1.min_value = min_value;
      entry1.max_value = max_value;
    }
    /// <summary>
    /// Returns false unless size and mask are nonzero and tdate is below 16. Otherwise each age
    /// slot must equal trans_age of its index, and the results are joined with AND, so an empty age
    /// array passes.
    /// </summary>
    public static bool trans_is_ok() {
      FSharpFunc<int, FSharpFunc<int, bool>> fSharpFunc = (FSharpFunc<int, FSharpFunc<int, bool>>) new Trans.AgeMatchFunc();
      uint num = trans.size;
      bool flag;
      if ((int) num != 0) {
        num = trans.mask;
        flag = (int) num != 0;
      } else
        flag = false;
      if (flag && trans.tdate < 16U)
        return ArrayModule.Fold<bool, bool>((FSharpFunc<bool, FSharpFunc<bool, bool>>) new Trans.BoolAndFunc(), true, ArrayModule.MapIndexed<int, bool>(fSharpFunc, trans.age));
      return false;
    }
    [Serializable]
    internal class AgeMatchFunc : OptimizedClosures.FSharpFunc<int, int, bool> {
      internal AgeMatchFunc() {
      }
      public override bool Invoke(int id, int e) {
        return e == Trans.trans_age((byte) id);
      }
    }
    [Serializable]
    internal class BoolAndFunc : OptimizedClosures.FSharpFunc<bool, bool, bool> {
      internal BoolAndFunc() {
      }
      public override bool Invoke(bool o1, bool o2) {
        if (o1)
          return o2;
        return false;
      }
    }
  }
}
