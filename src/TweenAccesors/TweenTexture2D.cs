using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Shared;

namespace TweenAccesors
{
    /// <summary>
    /// A texture (or a named frame of a sprite sheet) with the position, scale, rotation,
    /// colour and transparency that SpriteAccessor tweens. Only drawing reads the texture or the
    /// frame, so either may still be missing when it is built.
    /// </summary>
    public class TweenTexture2D
    {
        public Texture2D _image;
        /// <summary>Frame name in ScreenManager._sprites; empty means the whole texture.</summary>
        public string _imageName;

        private Vector2 position;
        private Vector2 scale;
        // The fixed angle it was built with, and the tweened rotation on top of it.
        private float angle;
        private float rotation;
        private Color color;
        private float transparency = 1;

        public TweenTexture2D(Texture2D image, Vector2 position, Vector2 scale, float rotation, Color color, string name = "")
        {
            _image = image;
            this.position = position;
            this.scale = scale;
            angle = rotation;
            this.color = color;
            _imageName = name;
        }

        public void SetImagename(string name)
        {
            _imageName = name;
        }

        public Vector2 getPosition()
        {
            return position;
        }

        public void setPosition(float x, float y)
        {
            position = new Vector2(x, y);
        }

        public Vector2 getScale()
        {
            return scale;
        }

        public void setScale(float x, float y)
        {
            scale = new Vector2(x, y);
        }

        public float getAngle()
        {
            return angle;
        }

        public float getRotation()
        {
            return rotation;
        }

        public void setRotation(float value)
        {
            rotation = value;
        }

        /// <summary>The colour faded by the transparency (Star fades its back star through it).</summary>
        public Color getColor()
        {
            return color * transparency;
        }

        public float getTransparency()
        {
            return transparency;
        }

        public void setTransparency(float value)
        {
            transparency = value;
        }

        /// <summary>The frame's rectangle in the sheet, or null (whole texture) without a name.</summary>
        public Rectangle? getSource()
        {
            if (string.IsNullOrEmpty(_imageName))
                return null;
            return ScreenManager._sprites[_imageName]._source;
        }

        public Vector2 getCenter()
        {
            if (string.IsNullOrEmpty(_imageName))
                return new Vector2(_image.Width / 2, _image.Height / 2);
            return ScreenManager._sprites[_imageName].center;
        }
    }
}
