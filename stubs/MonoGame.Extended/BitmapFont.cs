// Stand-in for MonoGame.Extended's BitmapFont (not served by any registry here): a font loaded from an
// .xnb whose payload names a SpriteFont asset, measured and drawn with that SpriteFont.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace MonoGame.Extended.BitmapFonts
{
    public class BitmapFont
    {
        public BitmapFont(SpriteFont spriteFont)
        {
            SpriteFont = spriteFont;
        }

        public SpriteFont SpriteFont { get; private set; }

        public Size2 MeasureString(string text)
        {
            Vector2 size = SpriteFont.MeasureString(text);
            return new Size2(size.X, size.Y);
        }
    }

    /// <summary>
    /// Reads the .xnb payload: one string, the name of the SpriteFont asset to draw with.
    /// </summary>
    public class BitmapFontReader : ContentTypeReader<BitmapFont>
    {
        protected override BitmapFont Read(ContentReader input, BitmapFont existingInstance)
        {
            string spriteFontName = input.ReadString();
            return new BitmapFont(input.ContentManager.Load<SpriteFont>(spriteFontName));
        }
    }

    public static class BitmapFontExtensions
    {
        public static void DrawString(this SpriteBatch spriteBatch, BitmapFont font, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, float scale, SpriteEffects effect, float layerDepth)
        {
            spriteBatch.DrawString(font.SpriteFont, text, position, color, rotation, origin, scale, effect, layerDepth);
        }

        public static void DrawString(this SpriteBatch spriteBatch, BitmapFont font, string text, Vector2 position, Color color,
            float rotation, Vector2 origin, Vector2 scale, SpriteEffects effect, float layerDepth)
        {
            spriteBatch.DrawString(font.SpriteFont, text, position, color, rotation, origin, scale, effect, layerDepth);
        }
    }
}
