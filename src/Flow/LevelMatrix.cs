/*
 * Turns a level's number grid into the board state held by the GamePlay singleton. Level clears
 * the pairing record and calls copyArray, which sets the board size, marks every cell "Blank" or
 * "Fixed_<n>", and uses FindPair to create one FlowPair per paired number. copyArray then gives
 * each pair a random colour name and matching tint, with no colour used twice. Everything is
 * written straight into GamePlay.Instance, whose pair dictionary must be empty beforehand because
 * Dictionary.Add rejects duplicate keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.Xna.Framework;

using Shared;

namespace Flow
{
    public class LevelMatrix
    {
        private static LevelMatrix levelMatrix;
        /// <summary>
        /// Numbers that already have a pair in this level. The list is static and cleared by Level,
        /// so the second endpoint of a number does not start another scan.
        /// </summary>
        static List<int> alredypaired = new List<int>();
        
        public static LevelMatrix Instance
        {
            get
            {
                if (levelMatrix == null)
                {
                    levelMatrix = new LevelMatrix();
                }
                return levelMatrix;
            }
        }

        public void Level(int[,] level)
        {
            alredypaired.Clear();
            copyArray(level);
        }

        static void copyArray(int[,] level_matrix)
        {
            // The board size comes from the array bounds, overriding what ReadLevel set.
            GamePlay.Instance.rows = ((level_matrix.GetUpperBound(0) + 1));
            GamePlay.Instance.cols = ((level_matrix.GetUpperBound(1) + 1));

            int lengthi = GamePlay.Instance.rows;    // lengths of the matrices          
            int lengthj = GamePlay.Instance.cols;

            for (int i = 0; i < lengthi; i++)
            {
                for (int j = 0; j < lengthj; j++)
                {
                    GamePlay.Instance.game_matrix[i, j] = "Blank";
                }
            }

            for (int i = 0; i < lengthi; i++)
            {
                for (int j = 0; j < lengthj; j++)
                {
                    // Only values 1 to 15 count as endpoints; anything else stays "Blank" for the
                    // player to fill.
                    if (level_matrix[i, j] >= 1 && level_matrix[i, j] <= 15)
                    {

                        GamePlay.Instance.game_matrix[i, j] = "Fixed_" + level_matrix[i, j];
                        FindPair(i, j, level_matrix, level_matrix[i, j]);
                    }
                }
            }

            // The name and colour lists are parallel by position. Drawing one random index and
            // removing it from both keeps them aligned, so no two pairs in a level share a colour.
            List<string> string_data = new List<string>();
            string_data.Add("_blue");
            string_data.Add("_yellow");
            string_data.Add("_green");
            string_data.Add("_orange");
            string_data.Add("_pink");
            string_data.Add("_purple");
            string_data.Add("_skyblue");
            string_data.Add("_white");
            string_data.Add("_gray");
            string_data.Add("_mud");
            string_data.Add("_color1");
            string_data.Add("_red");

            List<Color> color_data = new List<Color>();
            color_data.Add(new Color(59,54,163,255));
            color_data.Add(new Color(161, 148, 51, 255));
            color_data.Add(new Color(85, 163, 54, 255));
            color_data.Add(new Color(163, 77, 54, 255));
            color_data.Add(new Color(164, 55, 121, 255));
            color_data.Add(new Color(133, 55, 163, 255));
            color_data.Add(new Color(54, 121, 163, 255));
            color_data.Add(new Color(239, 239, 239, 255));
            color_data.Add(new Color(86, 86, 86, 255));
            color_data.Add(new Color(137, 123, 91, 255));
            color_data.Add(new Color(54, 163, 150, 255));
            color_data.Add(new Color(178, 45, 51, 255));

            int ran_num = 0;
            foreach (var pair in GamePlay.Instance._list_of_flow_pairs)
            {
                ran_num = ScreenManager.ran.Next(0, string_data.Count);
                pair.Value.flow_color = string_data[ran_num];
                pair.Value.back_color = color_data[ran_num];

                string_data.RemoveAt(ran_num);
                color_data.RemoveAt(ran_num);
            }
        }

        /// <summary>
        /// copyArray scans in row-major order, so (row, col) is the first cell holding index, and
        /// the first other matching cell found here becomes the pair's second end. For example, 2
        /// at (0,2) and (2,2) yields FlowPair(0,2,2,2,2). A number that appears only once gets no
        /// pair and is not added to alredypaired.
        /// </summary>
        static void FindPair(int row, int col, int[,] level_matrix, int index)
        {
            if (alredypaired.Contains(index))
                return;

            for (int i = 0; i < GamePlay.Instance.rows; i++)
            {
                for (int j = 0; j < GamePlay.Instance.cols; j++)
                {
                    if (level_matrix[i, j] == index)
                    {
                        if ((i != row) || (j != col))
                        {
                            GamePlay.Instance.game_matrix[i, j] = "Fixed_" + index;

                            GamePlay.Instance._list_of_flow_pairs.Add(index + "", new FlowPair(row, col, i, j, index));

                            alredypaired.Add(index);
                            return;
                        }

                    }
                }
            }
        }
    }
}
