using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.FSharp.Core;

namespace FSharpChess
{
    /// <summary>
    /// The opening book: lines of moves from the initial position, in the move list's notation,
    /// one line per row of the book file. Shown as a tree with one node per move, whose first
    /// child at each place is the preferred reply.
    /// </summary>
    [CompilationMapping(SourceConstructFlags.Module)]
    public static class Opn
    {
        static readonly List<string[]> lines = new List<string[]>();

        /// <summary>
        /// The book file; the one shipped beside the program unless set.
        /// </summary>
        public static string BookFile { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "openings.txt");

        public static void LoadBook()
        {
            lock (lines)
            {
                lines.Clear();
                if (File.Exists(BookFile))
                {
                    foreach (string row in File.ReadAllLines(BookFile))
                    {
                        string[] moves = row.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (moves.Length > 0)
                            lines.Add(moves);
                    }
                }
            }
        }

        public static void SaveBook()
        {
            lock (lines)
            {
                File.WriteAllLines(BookFile, lines.Select(line => string.Join(" ", line)));
            }
        }

        static bool StartsWith(string[] line, IList<string> moves)
        {
            return line.Length >= moves.Count && moves.Select((m, i) => line[i] == m).All(same => same);
        }

        /// <summary>
        /// Fills the tree with the book, one node per move, siblings in book order.
        /// </summary>
        public static void FillTree(TreeView tree)
        {
            tree.BeginUpdate();
            tree.Nodes.Clear();
            lock (lines)
            {
                foreach (string[] line in lines)
                {
                    TreeNodeCollection nodes = tree.Nodes;
                    foreach (string move in line)
                    {
                        TreeNode node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == move) ?? nodes.Add(move);
                        nodes = node.Nodes;
                    }
                }
            }
            tree.EndUpdate();
        }

        /// <summary>
        /// True while the game, played from the initial position, follows a line of the book.
        /// </summary>
        public static bool inOpening
        {
            get
            {
                lock (lines)
                {
                    return Funcs.StartedFromInitialPosition && lines.Any(line => StartsWith(line, Funcs.gm.MhstStr));
                }
            }
        }

        /// <summary>
        /// The book's preferred reply after these moves, or null.
        /// </summary>
        public static string BookMove(IList<string> moves)
        {
            lock (lines)
            {
                string[] line = lines.FirstOrDefault(l => l.Length > moves.Count && StartsWith(l, moves));
                return line == null ? null : line[moves.Count];
            }
        }

        /// <summary>
        /// Puts a line of moves in the book, unless the book already holds it.
        /// </summary>
        public static void AddLine(IList<string> moves)
        {
            lock (lines)
            {
                if (moves.Count == 0 || lines.Any(line => StartsWith(line, moves)))
                    return;
                lines.RemoveAll(line => StartsWith(moves.ToArray(), line));
                lines.Add(moves.ToArray());
            }
        }

        /// <summary>
        /// Removes the move at the end of this path and every line through it.
        /// </summary>
        public static void DeleteLine(IList<string> path)
        {
            lock (lines)
            {
                int first = lines.FindIndex(line => StartsWith(line, path));
                lines.RemoveAll(line => StartsWith(line, path));
                string[] parent = path.Take(path.Count - 1).ToArray();
                if (first >= 0 && parent.Length > 0 && !lines.Any(line => StartsWith(line, parent)))
                    lines.Insert(first, parent);
            }
        }

        /// <summary>
        /// Makes the move at the end of this path the preferred reply at its place: its lines go
        /// before the lines of its siblings.
        /// </summary>
        public static void MakeBest(IList<string> path)
        {
            lock (lines)
            {
                string[] parent = path.Take(path.Count - 1).ToArray();
                int at = lines.FindIndex(line => StartsWith(line, parent));
                List<string[]> best = lines.Where(line => StartsWith(line, path)).ToList();
                if (at < 0 || best.Count == 0)
                    return;
                lines.RemoveAll(line => StartsWith(line, path));
                lines.InsertRange(at, best);
            }
        }
    }
}
