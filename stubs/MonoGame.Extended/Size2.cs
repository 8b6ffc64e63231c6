// Stand-in for MonoGame.Extended (not served by any registry here): the size BitmapFont.MeasureString returns.
using Microsoft.Xna.Framework;

namespace MonoGame.Extended
{
    public struct Size2
    {
        public float Width;
        public float Height;

        public Size2(float width, float height)
        {
            Width = width;
            Height = height;
        }

        public static implicit operator Vector2(Size2 size)
        {
            return new Vector2(size.Width, size.Height);
        }
    }
}
