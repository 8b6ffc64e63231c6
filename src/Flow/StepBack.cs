/*
 * Takes a snapshot of the board and every flow pair so that an earlier state can be restored from
 * it. Each FlowPair and each of its line cells is rebuilt as a new object with its fields copied.
 * Later edits to those fields on the live objects therefore do not reach the snapshot.
 */
using System.Collections.Generic;

namespace Flow
{
    class StepBack
    {
        public string[,] game_matrix;
        public Dictionary<string, FlowPair> _list_of_flow_pairs = new Dictionary<string, FlowPair>();

        /// <summary>
        /// _matrix must have at least rows by cols cells, or indexing throws; dictionary keys are
        /// kept as given.
        /// </summary>
        public StepBack(int rows, int cols, string[,] _matrix, Dictionary<string, FlowPair> flow_pairs)
        {
            

            foreach (KeyValuePair<string, FlowPair> pair in flow_pairs)
            {

                FlowPair temp_pair = new FlowPair();
                temp_pair.final_col = pair.Value.final_col;
                temp_pair.final_row = pair.Value.final_row;
                temp_pair.flow_color = pair.Value.flow_color;
                temp_pair.first_col = pair.Value.first_col;
                temp_pair.first_row = pair.Value.first_row;
                temp_pair.flow_index = pair.Value.flow_index;
                temp_pair.in_direction = pair.Value.in_direction;
                temp_pair.second_col = pair.Value.second_col;
                temp_pair.second_row = pair.Value.second_row;
                temp_pair.sound_index = pair.Value.sound_index;
                temp_pair.undraw_index = pair.Value.undraw_index;
                for (int i = 0; i < pair.Value._list_of_line.Count; i++)
                {
                    // A fresh LineBetweenTwoBlocks per cell copies all five fields, so a later
                    // change to a live cell's piece_name leaves this copy as it was.
                    temp_pair._list_of_line.Add(new LineBetweenTwoBlocks
                        {
                            col = pair.Value._list_of_line[i].col,
                            in_direction = pair.Value._list_of_line[i].in_direction,
                            out_direction = pair.Value._list_of_line[i].out_direction,
                            piece_name = pair.Value._list_of_line[i].piece_name,
                            row = pair.Value._list_of_line[i].row,
                        });
                }
                _list_of_flow_pairs.Add(pair.Key, temp_pair);
            }

            // Cells are copied one by one into a new array; the strings themselves are shared,
            // which is enough since strings are immutable.
            game_matrix = new string[rows, cols];
            for (int i = 0; i < rows; i++)
            {
                for (int j = 0; j < cols; j++)
                {
                    game_matrix[i, j] = _matrix[i, j];
                }
            }
        }
    }
}
