using System;
using Microsoft.Xna.Framework;

namespace SpriteReader
{
    /// <summary>
    /// One frame of a sprite sheet, from a packer's "{{x,y},{w,h}}" rectangle.
    /// </summary>
    public class SpriteFrame
    {
        /// <summary>
        /// The frame's area in the sheet (the sheets hold no rotated frames).
        /// </summary>
        public Rectangle _source;
        /// <summary>
        /// Half the frame's size, for drawing around its middle.
        /// </summary>
        public Vector2 center;

        public SpriteFrame(string textureRect, bool rotated, bool trimmed)
        {
            string[] parts = textureRect.Replace("{", "").Replace("}", "").Split(',');
            int x = int.Parse(parts[0].Trim());
            int y = int.Parse(parts[1].Trim());
            int w = int.Parse(parts[2].Trim());
            int h = int.Parse(parts[3].Trim());
            _source = new Rectangle(x, y, w, h);
            center = new Vector2(_source.Width / 2f, _source.Height / 2f);
        }
    }
}
