/*
 * Compares two pieces one field at a time, returning a flag and the name of the first field that
 * differs, or true with an empty string when all seven match.
 */
using System;

using FSharpChess;

public static partial class Test_utils {
        /// <summary>
        /// Compares two pieces field by field and names the first field that differs.
        /// </summary>
        internal static Tuple<bool,string> pc_eql(Piece pc1, Piece pc2)
        {
            // Fields are checked in this fixed order, so when several differ only the first one in
            // the order is named.
            if (pc1.Name != pc2.Name) return new Tuple<bool,string>(false, "Name diff");
            if (pc1.Sq != pc2.Sq) return new Tuple<bool,string>(false, "Sq diff");
            if (pc1.pcIsWhite != pc2.pcIsWhite) return new Tuple<bool,string>(false, "pcIsWhite diff");
            if (pc1.LastMoveTurnNo != pc2.LastMoveTurnNo) return new Tuple<bool,string>(false, "LastMoveTurnNo diff");
            if (pc1.NoOfMoves != pc2.NoOfMoves) return new Tuple<bool,string>(false, "NoOfMoves diff");
            if (pc1.IsPromoted != pc2.IsPromoted) return new Tuple<bool,string>(false, "IsPromoted diff");
            if (pc1.Id != pc2.Id) return new Tuple<bool,string>(false, "Id diff");
            return new Tuple<bool,string>(true, "");
        }
}
