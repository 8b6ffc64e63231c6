/*
 * Animates a burst of coin sprites from the screen centre to the counter at (346, 41) and counts
 * the displayed total up as each one arrives. Initialize must run first: it sets the counter,
 * creates one sprite per off_set coins and starts staggered tweens on the screen manager's tween
 * manager. Update removes sprites that have reached the target and credits off_set coins for each.
 * Draw shows the dimmed overlay, counter and sprites only while any sprite is still flying.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using TweenEngine;
using TweenAccesors;

namespace Shared
{
    public class Coin : StaticThing
    {

        /// <summary>
        /// Sprites still in flight; the animation is over when this is empty.
        /// </summary>
        public List<TweenTexture2D> _coins = new List<TweenTexture2D>();
        /// <summary>
        /// Value shown on the counter: it starts at TotalCoins minus the awarded coins and rises by
        /// coin_offset per arrival.
        /// </summary>
        public int coinCount;

        float rotate;
        /// <summary>
        /// How many coins one flying sprite stands for.
        /// </summary>
        int coin_offset;
        Vector2 final;

        public Coin()
        {

        }

        /// <summary>
        /// Example: 50 coins with off_set 10 gives 5 sprites. The counter starts at TotalCoins - 50
        /// and reaches TotalCoins after all five arrive.
        /// </summary>
        public void Initialize(int number_of_coins, ScreenManager screenManager, int off_set)
        {
            coin_offset = off_set;
            coinCount = screenManager.TotalCoins - number_of_coins;
            final = Vector2(346, 41);
            _coins.Clear();



            // Integer division sets the sprite count.
            for (int i = 0; i < number_of_coins / coin_offset; i++)
            {
                _coins.Add(new TweenTexture2D(screenManager.coin, Vector2(screenManager.device_width / 2, screenManager.device_height / 2), Vector2(0.5f, 0.5f), 0, Color.White));
            }

            float delay = 0;

            for (int i = 0; i < _coins.Count; i++)
            {
                // Scale grows to 0.6 over 0.5 s and then shrinks to 0.4 over 1 s. In parallel,
                // position moves to the target over 1.5 s with easeInBack, so both finish
                // together.
                Timeline.createParallel()
                    .beginParallel()
                    .beginSequence()
                    .push(Tween.to(_coins[i], TweenType.Scale, .5f).target(0.6f, 0.6f).ease(TweenEquations.easeNone))
                    .push(Tween.to(_coins[i], TweenType.Scale, 1f).target(0.4f, 0.4f).ease(TweenEquations.easeNone))
                    .end()
                    .push(Tween.to(_coins[i], TweenType.Position, 1.5f).target(final.X, final.Y).ease(TweenEquations.easeInBack))
                    .end()
                    .Delay(delay)
                    .start(screenManager.tweenManager);

                // Each coin starts 0.2 s after the previous one, so the fifth starts 0.8 s after
                // the first.
                delay += 0.2f;
            }
        }

        public void Update(ScreenManager screenManager)
        {
            if (_coins.Count > 0)
            {
                for (int i = 0; i < _coins.Count; i++)
                {
                    // Exact equality, so a coin only counts once its tween has landed exactly on
                    // the target.
                    if (_coins[i].getPosition() == final)
                    {
                        coinCount += coin_offset;
                        screenManager.tweenManager.killTarget(_coins[i]);
                        _coins.RemoveAt(i);
                        // Steps back so the sprite shifted into slot i by RemoveAt is not skipped.
                        i--;
                    }
                }
                rotate += 1;
                rotate %= 360;
            }
        }

        public void Draw(SpriteBatch spriteBatch, SpriteFont Bitmap_Font, ScreenManager screenManager)
        {
            if (_coins.Count > 0)
            {
                // Darkens the whole screen to 30% while coins fly.
                spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, screenManager.device_width, screenManager.device_height), Color.Black * 0.7f);
                spriteBatch.Draw(screenManager.coin_back, Vector2(400, 40), null, Color.Gray, 0, Vector2(133, 40), 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(screenManager.coin, Vector2(346, 41), null, Color.White, 0, Vector2(43, 53), 0.4f, SpriteEffects.None, 0);
                spriteBatch.Draw(screenManager.add_button, Vector2(438, 40), null, Color.White, 0, Vector2(28, 30), 0.5f, SpriteEffects.None, 0);
                // Centred within an 80-pixel area starting at x 350, measured from the width of
                // TotalCoins rather than coinCount, so the text does not move while the count
                // rises.
                spriteBatch.DrawString(Bitmap_Font, coinCount + "", Vector2(350 + (80 - 0.45f * Bitmap_Font.MeasureString(screenManager.TotalCoins + "").X) / 2, 25), Color.White, 0, Vector2(0, 0), 0.45f, SpriteEffects.None, 0);

                for (int i = 0; i < _coins.Count; i++)
                {
                    // Each sprite is drawn around its centre with its tweened colour and scale.
                    spriteBatch.Draw(_coins[i]._image, _coins[i].getPosition(), null, _coins[i].getColor(), 0, Vector2(_coins[i]._image.Width / 2, _coins[i]._image.Height / 2), _coins[i].getScale(), SpriteEffects.None, 0);
                }
            }
        }
    }
}
