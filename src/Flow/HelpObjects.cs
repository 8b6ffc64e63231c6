/*
 * Shows a tutorial hand that slides across the screen. Each Update call builds a fresh tween
 * texture at a start point and passes it, with a target, to ScreenManager.UpdateHand, which drives
 * the movement. Draw paints the hand at the tween's current position, its colour faded by the
 * tween's transparency. Draw needs an Update call first, since _hand is only assigned there.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

using Shared;
using TweenAccesors;
using TweenEngine;

namespace Flow
{
    class HelpObjects: StaticThing
    {
        /// <summary>
        /// One of "Right", "Left", "Up" or "Down"; any other value leaves Update doing nothing.
        /// </summary>
        string _direction;

        TweenTexture2D _hand;

        public HelpObjects(string direction)
        {
            _direction = direction;
        }

        /// <summary>
        /// Each direction starts the hand at a fixed point and targets a spot 200 pixels away along
        /// one axis; "Right", for example, moves from (140, 400) to (340, 400). A repeat call
        /// restarts the motion from the start point.
        /// </summary>
        public void Update()
        {
            Vector2 temp_Position;
            switch (_direction)
            {
                case "Right":
                    _hand= new TweenTexture2D(GamesSelectScreen.Instance.sprite_sheet, Vector2(140, 400), Vector2(1, 1), 0, Color.White, "assets_16");
                    temp_Position = _hand.getPosition() +Vector2(200,0);
                    ScreenManager._instance.UpdateHand(_hand, temp_Position, false);
                    break;
                case "Left":
                    _hand = new TweenTexture2D(GamesSelectScreen.Instance.sprite_sheet, Vector2(340, 400), Vector2(1, 1), 0, Color.White, "assets_16");
                    temp_Position = _hand.getPosition() - Vector2(200, 0);
                    ScreenManager._instance.UpdateHand(_hand, temp_Position, false);
                    break;
                case "Up":
                    _hand = new TweenTexture2D(GamesSelectScreen.Instance.sprite_sheet, Vector2(240, 500), Vector2(1, 1), 0, Color.White, "assets_16");
                    temp_Position = _hand.getPosition() - Vector2(0, 200);
                    ScreenManager._instance.UpdateHand(_hand, temp_Position, false);
                    break;
                case "Down":
                    _hand = new TweenTexture2D(GamesSelectScreen.Instance.sprite_sheet, Vector2(240, 300), Vector2(1, 1), 0, Color.White, "assets_16");
                    temp_Position = _hand.getPosition() + Vector2(0, 200);
                    ScreenManager._instance.UpdateHand(_hand, temp_Position, false);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Works like the direction version, but with a caller-supplied path and the "hand" sprite
        /// instead of "assets_16".
        /// </summary>
        public void Update(Vector2 start, Vector2 final)
        {
            _hand = new TweenTexture2D(GamesSelectScreen.Instance.sprite_sheet, start, Vector2(1, 1), 0, Color.White, "hand");
            ScreenManager._instance.UpdateHand(_hand, final, false);
        }

        public string GetDirection()
        {
            return _direction;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(_hand._image, _hand.getPosition(), _hand.getSource(), _hand.getColor() *       _hand.getTransparency(), 0, Vector2(0, 0), 1, SpriteEffects.None, 0);
        }
    }
}
