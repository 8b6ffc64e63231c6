/*
 * Represents one grid cell of a drawn flow path and turns the directions the path enters and
 * leaves it into a sprite name. The constructor records where the path came in, and out_direction
 * stays empty until the next cell is known. SetPiece then picks a start, straight or bend piece
 * from both directions, while End picks an end-cap from in_direction alone.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Flow
{
    class LineBetweenTwoBlocks : Shared.StaticThing
    {
        public int row;
        public int col;
        /// <summary>
        /// One of "R", "L", "U" or "D"; an empty string marks the first cell of a path.
        /// </summary>
        public string in_direction;
        /// <summary>
        /// Empty until the path moves on from this cell; SetPiece reads it.
        /// </summary>
        public string out_direction;
        /// <summary>
        /// Set only by SetPiece or End, and left as it was when no case matches.
        /// </summary>
        public string piece_name;

        /// <summary>
        /// Leaves out_direction empty, so piece_name can only be chosen once the path leaves this
        /// cell.
        /// </summary>
        public LineBetweenTwoBlocks(int _row, int _col, string _in)
        {
            this.row = _row;
            this.col = _col;
            this.in_direction = _in;
            this.out_direction = "";
        }

        /// <summary>
        /// Used by object initializers such as the copy in StepBack; every string field stays null
        /// here.
        /// </summary>
        public LineBetweenTwoBlocks() { }

        /// <summary>
        /// Maps the in/out pair to a name, e.g. in "U" and out "U" gives "MovableV". A pair with no
        /// case, such as in "R" and out "L", leaves piece_name unchanged.
        /// </summary>
        public void SetPiece()
        {
            // An empty in_direction means the path starts here, so out_direction alone picks a
            // start piece: out "R" gives "StartCR".
            if (this.in_direction == "")
            {
                switch (this.out_direction)
                {
                    case "R":
                        this.piece_name = "StartCR";
                        break;
                    case "L":
                        this.piece_name = "StartCL";
                        break;
                    case "D":
                        this.piece_name = "StartCD";
                        break;
                    case "U":
                        this.piece_name = "StartCU";
                        break;
                }
            }
            else if (this.in_direction == "R")
            {
                switch (this.out_direction)
                {
                    case "R":
                        this.piece_name = "MovableH";
                        break;
                    case "D":
                        this.piece_name = "MovableLD";
                        break;
                    case "U":
                        this.piece_name = "MovableLU";
                        break;
                }
            }
            else if (this.in_direction == "L")
            {
                switch (this.out_direction)
                {
                    case "L":
                        this.piece_name = "MovableH";
                        break;
                    case "D":
                        this.piece_name = "MovableDR";
                        break;
                    case "U":
                        this.piece_name = "MovableUR";
                        break;
                }
            }
            else if (this.in_direction == "U")
            {
                switch (this.out_direction)
                {
                    case "R":
                        this.piece_name = "MovableDR";
                        break;
                    case "L":
                        this.piece_name = "MovableLD";
                        break;
                    case "U":
                        this.piece_name = "MovableV";
                        break;
                }
            }
            else if (this.in_direction == "D")
            {
                switch (this.out_direction)
                {
                    case "R":
                        this.piece_name = "MovableUR";
                        break;
                    case "L":
                        this.piece_name = "MovableLU";
                        break;
                    case "D":
                        this.piece_name = "MovableV";
                        break;
                }
            }
        }

        /// <summary>
        /// Ignores out_direction, so it fits the last cell of a path; in "D" gives "EndCD", and any
        /// other value leaves piece_name unchanged.
        /// </summary>
        public void End()
        {
            switch (this.in_direction)
            {
                case "R":
                    this.piece_name = "EndCR";
                    break;
                case "L":
                    this.piece_name = "EndCL";
                    break;
                case "D":
                    this.piece_name = "EndCD";
                    break;
                case "U":
                    this.piece_name = "EndCU";
                    break;
            }
        }
    }
}
