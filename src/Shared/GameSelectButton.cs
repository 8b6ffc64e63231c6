/*
 * Draws a game-selection card from the select screen's sprite sheet. It draws a 420 by 191
 * background, a top strip and a 20 by 20 icon offset from the given position, all tinted with
 * color, and then each entry in _shapes.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Collections.Generic;

namespace Shared
{
    class GameSelectButton : StaticThing
    {
        public Color color;

        public string Game_Name;
        public int Total_Levels;

        public ShapeDraw shape1;
        public ShapeDraw shape2;

        public List<ShapeDraw> _shapes;

        public GameSelectButton()
        {
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 extra_position)
        {
            Texture2D sprite_sheet = GamesSelectScreen.Instance.sprite_sheet;

            // The position is cast to int for the rectangles, so fractional offsets are truncated.
            spriteBatch.Draw(sprite_sheet, Rectangle((int)extra_position.X, (int)extra_position.Y, 420, 191), ScreenManager._sprites["select_game"]._source, color);
            spriteBatch.Draw(sprite_sheet, Vector2(extra_position.X + 15, extra_position.Y + 12), ScreenManager._sprites["select_game_top"]._source, color);
            spriteBatch.Draw(sprite_sheet, Rectangle((int)extra_position.X + 90, (int)extra_position.Y + 17, 20, 20), ScreenManager._sprites["select_game_top2"]._source, color);

            // _shapes must be assigned before Draw runs, because the loop reads its Count.
            for (int i = 0; i < _shapes.Count; i++)
            {
                _shapes[i].Draw(spriteBatch, sprite_sheet, extra_position);
            }
        }
    }

    class ShapeDraw
    {
        public Vector2 position;

        public void Draw(SpriteBatch spriteBatch, Texture2D sprite_sheet, Vector2 extra)
        {
        }
    }
}
