/*
 * Helpers that compare two positions entry by entry from a given start index, returning a pass
 * flag with a message naming the first difference.
 */
using System;
using Xunit;

using FSharpChess;

using static FSharpChess.Funcs;

public static partial class Test_utils {
        /// <summary>
        /// Walks `Pcs` from `i` to the end of psn1's array and stops at the first pair `pc_eql`
        /// rejects, adding the index to its message; when `i` equals the length, the loop is
        /// skipped and the result is a pass with an empty message.
        /// </summary>
        internal static Tuple<bool,string> pcs_eql_from(Posn psn1,Posn psn2,int i)
        {
            for (; i != psn1.Pcs.Length; i++)
            {
                var res = pc_eql(psn1.Pcs[i], psn2.Pcs[i]);
                if (!res.Item1)
                    return new Tuple<bool,string> (false, res.Item2 + " at sq " + i.ToString());
            }
            return new Tuple<bool,string> (true, "");
        }

        /// <summary>
        /// Same scan over `Sqs` with plain inequality, so `i` must not exceed psn1's length and
        /// psn2's array must be at least as long.
        /// </summary>
        internal static Tuple<bool,string> sqs_eql_from(Posn psn1,Posn psn2,int i)
        {
            for (; i != psn1.Sqs.Length; i++)
            {
                if (psn1.Sqs[i] != psn2.Sqs[i])
                    return new Tuple<bool,string> (false, "Sqs diff at " + i.ToString());
            }
            return new Tuple<bool,string> (true, "");
        }
    }
