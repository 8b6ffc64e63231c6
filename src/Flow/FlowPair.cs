/*
 * Tracks one colored flow on the puzzle grid: its two endpoint cells, the path a drag draws
 * between them, and how both are drawn. Drag is called for each touched cell. It starts a path at
 * either endpoint, extends it one 4-neighbour step at a time through AddRowColToList and
 * CheckForAdjacent, backtracks by trimming, and cuts into another flow through
 * RemoveOtherFlowList. Each cell claimed or released is written to the shared
 * GamePlay.Instance.game_matrix, so every FlowPair reads and edits the same grid and can shorten
 * another pair's path. Update and DrawLines together move a highlight along the path one cell at a
 * time, and StartScaleAnim pulses the endpoint sprites.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using TweenEngine;
using TweenAccesors;
using Shared;
namespace Flow
{
    class FlowPair : StaticThing
    {
        /// <summary>
        /// Grid coordinates of the two endpoint cells. Drag only starts a path from one of these,
        /// and the other one becomes final_row/final_col.
        /// </summary>
        public int first_row;
        public int first_col;
        public int second_row;
        public int second_col;
        public string flow_color;
        public Color back_color;
        /// <summary>
        /// Static, so it counts constructions through the five-argument constructor across all
        /// instances. The parameterless constructor does not add to it.
        /// </summary>
        public static int color_count=0;
        /// <summary>
        /// Direction letter (R, L, D or U) of the latest step, set by CheckForAdjacent, or empty
        /// for the starting cell. It is stored in the next cell that gets appended.
        /// </summary>
        public string in_direction;
        /// <summary>
        /// Its string form is written into game_matrix for every non-F cell this flow claims.
        /// RemoveOtherFlowList uses such matrix strings as keys into _list_of_flow_pairs.
        /// </summary>
        public int flow_index;
        /// <summary>
        /// The endpoint opposite the one the current path started from. Once the path's last cell
        /// equals it, Drag stops extending and only allows trimming.
        /// </summary>
        public int final_row;
        public int final_col;
        /// <summary>
        /// Rotating suffixes for the draw and undraw sound names; each wraps back to 1.
        /// </summary>
        public int sound_index;
        public int undraw_index;
        /// <summary>
        /// Ordered path of cells, beginning with the endpoint touched first; consecutive entries
        /// are 4-neighbours because only CheckForAdjacent admits new cells after the first.
        /// </summary>
        public List<LineBetweenTwoBlocks> _list_of_line=new List<LineBetweenTwoBlocks>();
        /// <summary>
        /// Only Location.X is read, as the scale of the endpoint sprites in Draw.
        /// </summary>
        TweenObject scale_anim = new TweenObject();
        /// <summary>
        /// Index of the path cell drawn brighter; -1 means no cell yet, and a value equal to the
        /// path length means it has run past the end.
        /// </summary>
        int show_light;//light travel effect for completion
        /// <summary>
        /// Toggles 0 and 1 so the highlight advances on every second Update call.
        /// </summary>
        int delay;
        /// <summary>
        /// Set by Update once the highlight has run past the last cell; nothing in this class
        /// resets it.
        /// </summary>
        public bool complete;
        /// <summary>
        /// The counters start at 1 and are incremented before use, so the first draw sound is draw2
        /// and the first undraw sound undraw2; show_light -1 starts the highlight before the first
        /// cell.
        /// </summary>
        public FlowPair(int f_r,int f_c,int s_r,int s_c,int _flow_index)
        {
            first_row = f_r;
            first_col = f_c;
            second_row = s_r;
            second_col = s_c;
            color_count++;
            flow_index = _flow_index;
            sound_index = 1;
            undraw_index = 1;
            show_light = -1;
            delay = 0;
        }

        /// <summary>
        /// Leaves every field at its default, so show_light and both sound counters start at 0 and
        /// the first sounds are draw1 and undraw1.
        /// </summary>
        public FlowPair()
        {
        }

        //update--------------------

        public void Update()
        {
            // With a 3-cell path, show_light goes from -1 to 0, 1, 2, 3 on calls 2, 4, 6 and 8,
            // and complete becomes true on call 10 while show_light stays at 3.
            if (delay < 1)//delay for effect speed
            {
                delay++;
            }
            else
            {
                delay = 0;
                if (show_light < _list_of_line.Count)
                {
                    show_light++;
                }
                else
                {
                    complete = true;
                }
            }
        }

        public int GetListCount()
        {
            return _list_of_line.Count;
        }

        //helpers**************************************

        public bool IsFlowSelected(int temp_row,int temp_col)//for sound purpose
        {
            // With no path yet, only the two endpoints count. Once a path exists, the unreached
            // target endpoint is checked on its own because it is not in the list.
            if (_list_of_line.Count == 0)
            {
                if (temp_row == first_row && temp_col == first_col)
                {
                    return true;
                }
                else if (temp_row == second_row && temp_col == second_col)
                {
                    return true;
                }
            }
            else
            {
                if (temp_row == final_row && temp_col == final_col)
                {
                    return true;
                }
                for (int i = 0; i < _list_of_line.Count; i++)
                {
                    if (temp_row == _list_of_line[i].row && temp_col == _list_of_line[i].col)
                    {
                        return true;
                    }
                }
            }
            return false;
        }//end of selected

        //-----------Scale--------------
        public void SetScale()
        {
            // Puts the endpoint sprites back at the plain block scale without animation.
            scale_anim.Location = new Vector2(GamePlay.Instance._block_scale, 0);//default to start
        }

        public void StartScaleAnim()
        {
            // Killing tweens already running on scale_anim stops an earlier pulse from overlapping
            // this one.
            ScreenManager._instance.tweenManager.killTarget(scale_anim);
            scale_anim.Location = new Vector2(GamePlay.Instance._block_scale, 0);
            // Three linear 0.1 s steps. With a block scale of 1.0, X goes to 0.95, then 1.05, then
            // back to 1.0, 0.3 s in all.
            Timeline.createSequence().beginSequence()
                .push(Tween.to(scale_anim, (int)GameAccessor.ScaleXY, 0.1f).target(GamePlay.Instance._block_scale-0.05f, GamePlay.Instance._block_scale-0.05f).ease(TweenEquations.easeNone))
                .push(Tween.to(scale_anim, (int)GameAccessor.ScaleXY, 0.1f).target(GamePlay.Instance._block_scale+0.05f, GamePlay.Instance._block_scale+0.05f).ease(TweenEquations.easeNone))
                .push(Tween.to(scale_anim, (int)GameAccessor.ScaleXY, 0.1f).target(GamePlay.Instance._block_scale, GamePlay.Instance._block_scale).ease(TweenEquations.easeNone))
            .end().start(ScreenManager._instance.tweenManager);
        }
        //add block--------
        public void Drag(int temp_row, int temp_col)
        {
            // Only the pair (-1, -1) is rejected. A cell with just one coordinate at -1 passes, so
            // callers must send in-range indices or both -1.
            if (temp_row != -1 || temp_col != -1)
            {
                //not intersected by other blocks and line  and same flow
                if (_list_of_line.Count == 0)  //for starting
                {
                    // A path begins only on an endpoint. The other endpoint becomes the target,
                    // and the touched cell is appended with an empty direction.
                    if (temp_row == first_row && temp_col == first_col)
                    {
                        final_row = second_row;
                        final_col = second_col;
                        in_direction = "";
                        CheckForCompletionAfterAddingRowCol(temp_row, temp_col, true);
                    }
                    else if (temp_row == second_row && temp_col == second_col)
                    {
                        final_row = first_row;
                        final_col = first_col;
                        in_direction = "";
                        CheckForCompletionAfterAddingRowCol(temp_row, temp_col, true);
                    }
                }
                else //compare updated last block to old for completion
                    if (_list_of_line[_list_of_line.Count - 1].row == final_row && _list_of_line[_list_of_line.Count - 1].col == final_col)
                    {
                        TrimToCellIfInList(temp_row, temp_col);
                    }
                    else
                    {
                        // A cell may be entered if it is blank, already marked with this flow's
                        // index, or one of this flow's endpoints. Anything else is handed to
                        // RemoveOtherFlowList.
                        if (GamePlay.Instance.game_matrix[temp_row, temp_col] == "Blank" || GamePlay.Instance.game_matrix[temp_row, temp_col] == flow_index.ToString()
                                || (temp_row == second_row && temp_col == second_col) || (temp_row == first_row && temp_col == first_col))
                        {
                            AddRowColToList(temp_row, temp_col);
                            //completion detection
                            if (temp_row == final_row && temp_col == final_col)
                            {
                                // The target was touched but not appended, for example because it
                                // was not adjacent to the path's end. The path is then dropped and
                                // restarted from the touched endpoint, and the former start
                                // becomes the target.
                                if (_list_of_line[_list_of_line.Count - 1].row != final_row
                                        || _list_of_line[_list_of_line.Count - 1].col != final_col)
                                {
                                    // Trimming back to the first cell frees the dropped cells.
                                    TrimToCellIfInList(_list_of_line[0].row, _list_of_line[0].col);
                                    // Clear also removes the starting cell, which the trim above
                                    // keeps, and it does not touch game_matrix.
                                    _list_of_line.Clear();
                                    if (temp_row == first_row && temp_col == first_col)
                                    {
                                        final_row = second_row;
                                        final_col = second_col;
                                        in_direction = "";
                                        CheckForCompletionAfterAddingRowCol(temp_row, temp_col, true);
                                    }
                                    else if (temp_row == second_row && temp_col == second_col)
                                    {
                                        final_row = first_row;
                                        final_col = first_col;
                                        in_direction = "";
                                        CheckForCompletionAfterAddingRowCol(temp_row, temp_col, true);
                                    }
                                }
                            }
                        }
                        else //other block
                        {
                            RemoveOtherFlowList(temp_row, temp_col);//remove other flow loop
                        }
                    }
                }
            }
        /// <summary>
        /// Touching a cell already in the path backtracks to it. Otherwise the cell is appended
        /// only if it is a 4-neighbour of the last cell, so a touch that skips cells or moves
        /// diagonally is ignored.
        /// </summary>
        private void AddRowColToList(int temp_row, int temp_col)
        {
            if (TrimToCellIfInList(temp_row, temp_col) == false)
            {
                if (CheckForAdjacent(temp_row, temp_col))
                {
                    CheckForCompletionAfterAddingRowCol(temp_row, temp_col);
                }
            }
        }
        /// <summary>
        /// Cuts another flow at the touched cell, then tries to extend this flow into it. The
        /// matrix value at the cell is used as the key of the owning pair; a value starting with F
        /// makes the method do nothing at all.
        /// </summary>
        private void RemoveOtherFlowList(int temp_row, int temp_col)
        {
            string other_flow_key = GamePlay.Instance.game_matrix[temp_row, temp_col];
            if (other_flow_key[0].ToString() != "F")
            {
                // Finds the cell's index i in the other path, then removes that cell and every
                // later one, blanking each freed matrix entry unless it starts with F. For
                // example, a 6-cell path hit at index 2 keeps cells 0 and 1.
                for (int i = 0; i < GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count; i++)
                {
                    if ((GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line[i].row == temp_row) && (GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line[i].col == temp_col)
                            && (i < GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count))
                    {
                        // other list
                        while (GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count > i)
                        {
                            if (GamePlay.Instance.game_matrix[GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line[GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count - 1].row,
                                 GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line[GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count - 1].col][0].ToString() != "F")
                            {
                                GamePlay.Instance.game_matrix[GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line[GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count - 1].row,
                                     GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line[GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count - 1].col] = "Blank";
                            }
                            GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.RemoveAt(GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count - 1);
                        }
                        // Clearing piece_name makes the other flow's new last cell draw as an end
                        // cap in DrawLines.
                        if (GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count > 0)
                            GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line[GamePlay.Instance._list_of_flow_pairs[other_flow_key]._list_of_line.Count - 1].piece_name = null;
                    }
                }
                AddRowColToList(temp_row, temp_col);
            }
        }

        /// <summary>
        /// Drops a path that holds only its starting cell; longer paths and game_matrix are left
        /// untouched.
        /// </summary>
        public void RemoveSingleElement()
        {
            if (_list_of_line.Count == 1)
            {
                _list_of_line.RemoveAt(0);
            }

        }

        /// <summary>
        /// Returns true whenever the cell is already in the path, even as its last cell, so
        /// AddRowColToList never appends a duplicate. Only when the cell sits earlier are the later
        /// cells removed, freed in game_matrix, the percentage recalculated and an undraw sound
        /// played.
        /// </summary>
        private bool TrimToCellIfInList(int temp_row, int temp_col)
        {
            for (int i = 0; i < _list_of_line.Count; i++)
            {
                if (_list_of_line[i].row == temp_row && _list_of_line[i].col == temp_col)
                {
                    if (i < _list_of_line.Count - 1)//if in has
                    {// remove ending
                        while (_list_of_line.Count > i + 1)
                        {
                            if (GamePlay.Instance.game_matrix[_list_of_line[_list_of_line.Count - 1].row, _list_of_line[_list_of_line.Count - 1].col][0].ToString() != "F")
                            {
                                GamePlay.Instance.game_matrix[_list_of_line[_list_of_line.Count - 1].row, _list_of_line[_list_of_line.Count - 1].col] = "Blank";
                            }
                            _list_of_line.RemoveAt(_list_of_line.Count - 1);
                        }
                        if (_list_of_line.Count > 0)
                            _list_of_line[_list_of_line.Count - 1].piece_name = null;
                        GamePlay.Instance.Calculate_Percentage();
                        // Cycles 2, 3, 4, 1, 2, and so on, so successive undraws play undraw2,
                        // undraw3, undraw4, then undraw1.
                        if (undraw_index < 4)
                        {
                            undraw_index++;
                        }
                        else
                        {
                            undraw_index = 1;
                        }
                        AudioManager.PlaySound("undraw" + undraw_index.ToString());

                    }
                    return true;

                }
            }
            return false;
        }
        /// <summary>
        /// Tests right, left, down and up from the last cell. On a match it records the step letter
        /// in in_direction and as the last cell's out_direction, then calls SetPiece on that cell;
        /// for example, last (2,3) and touched (2,4) gives "R". A diagonal, distant or identical
        /// cell returns false and changes nothing.
        /// </summary>
        private bool CheckForAdjacent(int temp_row, int temp_col)
        {
            int _last_row = _list_of_line[_list_of_line.Count - 1].row;
            int _last_col = _list_of_line[_list_of_line.Count - 1].col;

            if ((_last_col + 1) < GamePlay.Instance.cols && _last_row == temp_row)
            {
                if ((_last_col + 1) == temp_col)
                {
                    in_direction = "R";
                    _list_of_line[_list_of_line.Count - 1].out_direction = in_direction;
                    _list_of_line[_list_of_line.Count - 1].SetPiece();
                    return true;
                }
            }
            if ((_last_col - 1) >= 0 && _last_row == temp_row)
            {
                if ((_last_col - 1) == temp_col)
                {
                    in_direction = "L";
                    _list_of_line[_list_of_line.Count - 1].out_direction = in_direction;
                    _list_of_line[_list_of_line.Count - 1].SetPiece();
                    return true;
                }
            }
            if ((_last_row + 1) < GamePlay.Instance.rows && _last_col == temp_col)
            {
                if ((_last_row + 1) == temp_row)
                {
                    in_direction = "D";
                    _list_of_line[_list_of_line.Count - 1].out_direction = in_direction;
                    _list_of_line[_list_of_line.Count - 1].SetPiece();
                    return true;
                }
            }
            if ((_last_row - 1) >= 0 && _last_col == temp_col)
            {
                if ((_last_row - 1) == temp_row)
                {
                    in_direction = "U";
                    _list_of_line[_list_of_line.Count - 1].out_direction = in_direction;
                    _list_of_line[_list_of_line.Count - 1].SetPiece();
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Appends the cell as the new path end, carrying the current in_direction, and claims it
        /// in game_matrix unless its entry starts with F. Reaching the target plays close_loop; any
        /// other cell plays the next draw sound, which cycles up to draw20 and then back to draw1.
        /// CheckLevelCompleted runs after every append, including the first endpoint.
        /// </summary>
        private void CheckForCompletionAfterAddingRowCol(int temp_row, int temp_col, bool is_start_point = false)
        {
            if (temp_row == final_row && temp_col == final_col)
            {
                AudioManager.PlaySound("close_loop");
            }
            else
            {
                if (sound_index < 20)
                {
                    sound_index++;
                }
                else
                {
                    sound_index = 1;
                }
                AudioManager.PlaySound("draw" + sound_index.ToString());
            }

            if (GamePlay.Instance.game_matrix[temp_row, temp_col][0].ToString() != "F")
            {
                GamePlay.Instance.game_matrix[temp_row, temp_col] = flow_index.ToString();
            }

            _list_of_line.Add(new LineBetweenTwoBlocks(temp_row, temp_col, in_direction));
            GamePlay.Instance.CheckLevelCompleted();
        }
        /// <summary>
        /// True only when the path ends on the target endpoint; an empty path is never connected.
        /// </summary>
        public bool Is_Flow_End_Connected()
        {
            if (_list_of_line.Count > 0 && _list_of_line[_list_of_line.Count-1].row == final_row && _list_of_line[_list_of_line.Count-1].col == final_col)
            {
                return true;
            }
            return false;
        }

        //Drawing
        public void Draw(SpriteBatch spriteBatch)
        {
            // Draws both endpoint sprites centred in their cells, scaled by scale_anim, then the
            // path on top. With leftGap 20, grid_size 80 and column 2, the centre x is 20 + 160 +
            // 40 = 220.
            var tex = GamePlay.Instance._texblocks;
            var leftGap = GamePlay.Instance.leftGap;
            var grid_size = GamePlay.Instance.grid_size;
            var upperGap = GamePlay.Instance.upper_gap;

            string _name = "";
            _name = "HoleBegin" + flow_color;
            spriteBatch.Draw(tex, new Vector2(leftGap + (first_col * grid_size) + grid_size / 2, upperGap
            + (first_row * grid_size) + grid_size / 2), ScreenManager._sprites[_name]._source, Color.White, 0f, ScreenManager._sprites[_name].center, scale_anim.Location.X, SpriteEffects.None, 0f);
            spriteBatch.Draw(tex, new Vector2(leftGap + (second_col * grid_size) + grid_size / 2, upperGap
             + (second_row * grid_size) + grid_size / 2), ScreenManager._sprites[_name]._source, Color.White, 0f, ScreenManager._sprites[_name].center, scale_anim.Location.X, SpriteEffects.None, 0f);
            DrawLines(spriteBatch);
           
        }
        private void DrawLines(SpriteBatch spriteBatch)
        {
            var tex = GamePlay.Instance._texblocks;
            var leftGap = GamePlay.Instance.leftGap;
            var grid_size = GamePlay.Instance.grid_size;
            var upperGap = GamePlay.Instance.upper_gap;
            var blockScale = GamePlay.Instance._block_scale;
            string _name = "";

            // Each cell gets a translucent fill inset 1 pixel on every side. The cell at
            // show_light uses 0.5 alpha and the rest 0.4, which is the moving highlight that
            // Update drives.
            for (int i = 0; i < _list_of_line.Count; i++)
            {
                if (show_light == i)
                {
                    spriteBatch.Draw(ScreenManager._instance.blank,
                        new Rectangle((int)(leftGap + (_list_of_line[i].col * grid_size)) + 1, (int)(upperGap + (_list_of_line[i].row * grid_size)) + 1, (int)grid_size - 2, (int)grid_size - 2), back_color * 0.5f);
                }
                else
                {
                    spriteBatch.Draw(ScreenManager._instance.blank,
                        new Rectangle((int)(leftGap + (_list_of_line[i].col * grid_size)) + 1, (int)(upperGap + (_list_of_line[i].row * grid_size)) + 1, (int)grid_size - 2, (int)grid_size - 2), back_color * 0.4f);
                }
                // A cell with a piece_name draws that sprite suffixed with the color; all three
                // branches draw it the same way. A cell without one but with an in_direction draws
                // the EndC cap for that direction, and the starting cell, with an empty direction,
                // gets only the fill.
                if (_list_of_line[i].piece_name != null)
                {
                    if (_list_of_line[i].piece_name[0].ToString() == "S")
                    {
                        _name = _list_of_line[i].piece_name + flow_color;
                        spriteBatch.Draw(tex, new Vector2(leftGap + (_list_of_line[i].col * grid_size) + grid_size / 2,
                                        upperGap + (_list_of_line[i].row * grid_size) + grid_size / 2), ScreenManager._sprites[_name]._source,
                                 Color.White, 0f, ScreenManager._sprites[_name].center, blockScale,
                                        SpriteEffects.None, 0f);
                    }
                    else if (_list_of_line[i].piece_name[0].ToString() == "E")
                    {
                        _name = _list_of_line[i].piece_name + flow_color;
                        spriteBatch.Draw(tex, new Vector2(leftGap + (_list_of_line[i].col * grid_size) + grid_size / 2,
                                        upperGap + (_list_of_line[i].row * grid_size) + grid_size / 2), ScreenManager._sprites[_name]._source,
                                  Color.White, 0f, ScreenManager._sprites[_name].center, blockScale,
                                        SpriteEffects.None, 0f);
                    }
                    else
                    {
                        _name = _list_of_line[i].piece_name + flow_color;
                        spriteBatch.Draw(tex, new Vector2(leftGap + (_list_of_line[i].col * grid_size) + grid_size / 2,
                                    upperGap + (_list_of_line[i].row * grid_size) + grid_size / 2), ScreenManager._sprites[_name]._source,
                                    Color.White, 0f, ScreenManager._sprites[_name].center, blockScale,
                            SpriteEffects.None, 0f);
                    }
                }
                else if (_list_of_line[i].in_direction != "")
                {
                    _name = "EndC" + _list_of_line[i].in_direction + flow_color;
                    spriteBatch.Draw(tex, new Vector2(leftGap + (_list_of_line[i].col * grid_size) + grid_size / 2,
                      upperGap + (_list_of_line[i].row * grid_size) + grid_size / 2), ScreenManager._sprites[_name]._source,
                    Color.White, 0f, ScreenManager._sprites[_name].center, blockScale,
                     SpriteEffects.None, 0f);
                }
            }
        }
    }
}
