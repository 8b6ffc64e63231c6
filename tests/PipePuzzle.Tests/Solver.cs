/*
 * Backtracking search that routes the endpoint pairs one after another on a grid where Point.X is
 * the row and Point.Y the column. Solve seeds a shared owner grid, Place starts pair k at its
 * first end, and Walk extends that path cell by cell, calling Place for pair k+1 once the second
 * end is reached. Each claim on owner and each append to a path is undone when its branch fails.
 */
using System.Collections.Generic;
using System.Linq;
using Flow;
using Microsoft.Xna.Framework;

namespace PipePuzzle.Tests
{
    /// <summary>
    /// Finds paths joining every pair of the board on screen and filling every cell (depth-first,
    /// dropping branches that leave a free cell with fewer than two ways in: free
    /// cells, the head or ends not yet joined).
    /// </summary>
    static class Solver
    {
        public static List<List<Point>> Solve(GamePlay game)
        {
            return Solve(game.rows, game.cols, game._list_of_flow_pairs.Values
                .Select(p => new[] { new Point(p.first_row, p.first_col), new Point(p.second_row, p.second_col) }).ToList());
        }

        public static List<List<Point>> Solve(int rows, int cols, List<Point[]> pairs)
        {
            // Holds -1 for a free cell or else the index of the pair that owns it; endpoints are
            // owned before the search starts, so no path ever walks through another pair's end.
            int[,] owner = new int[rows, cols];
            for (int r = 0; r < rows; r++)
                for (int c = 0; c < cols; c++)
                    owner[r, c] = -1;
            for (int k = 0; k < pairs.Count; k++)
                foreach (Point end in pairs[k])
                    owner[end.X, end.Y] = k;
            List<List<Point>> paths = new List<List<Point>>();
            // Null means no set of paths joins every pair and covers the whole board.
            return Place(0, pairs, owner, paths) ? paths : null;
        }

        static bool Place(int k, List<Point[]> pairs, int[,] owner, List<List<Point>> paths)
        {
            // Joining every pair counts as success only if no cell is left free.
            if (k == pairs.Count)
                return owner.Cast<int>().All(o => o >= 0);
            List<Point> path = new List<Point> { pairs[k][0] };
            paths.Add(path);
            if (Walk(k, pairs, owner, paths, path))
                return true;
            paths.RemoveAt(paths.Count - 1);
            return false;
        }

        static bool Walk(int k, List<Point[]> pairs, int[,] owner, List<List<Point>> paths, List<Point> path)
        {
            Point head = path[path.Count - 1];
            foreach (Point next in Neighbours(head, owner))
            {
                // The pair's own second end is already owned by k, so it has to be matched here,
                // before the free-cell test below.
                if (next == pairs[k][1])
                {
                    path.Add(next);
                    if (Place(k + 1, pairs, owner, paths))
                        return true;
                    path.RemoveAt(path.Count - 1);
                }
                else if (owner[next.X, next.Y] == -1)
                {
                    owner[next.X, next.Y] = k;
                    path.Add(next);
                    // Open ends are the second ends of pairs k onward plus the first ends of later
                    // pairs; with three pairs and k = 1 these are pairs[1][1], pairs[2][1] and
                    // pairs[2][0].
                    if (NoDeadEnd(owner, next, pairs.Skip(k).Select(p => p[1]).Concat(pairs.Skip(k + 1).Select(p => p[0])).ToList()) && Walk(k, pairs, owner, paths, path))
                        return true;
                    path.RemoveAt(path.Count - 1);
                    owner[next.X, next.Y] = -1;
                }
            }
            return false;
        }

        static bool NoDeadEnd(int[,] owner, Point head, List<Point> openEnds)
        {
            for (int r = 0; r < owner.GetLength(0); r++)
                for (int c = 0; c < owner.GetLength(1); c++)
                    if (owner[r, c] == -1 && Neighbours(new Point(r, c), owner)
                            .Count(n => owner[n.X, n.Y] == -1 || n == head || openEnds.Contains(n)) < 2)
                        return false;
            return true;
        }

        static IEnumerable<Point> Neighbours(Point p, int[,] owner)
        {
            // Right, down, left, up in (row, column) terms; any step that leaves the grid is
            // skipped.
            Point[] steps = { new Point(0, 1), new Point(1, 0), new Point(0, -1), new Point(-1, 0) };
            foreach (Point s in steps)
            {
                Point n = new Point(p.X + s.X, p.Y + s.Y);
                if (n.X >= 0 && n.Y >= 0 && n.X < owner.GetLength(0) && n.Y < owner.GetLength(1))
                    yield return n;
            }
        }
    }
}
