/*
 * Shows a store overlay of seven rows spaced 90 pixels apart, six coin packs and one ad removal,
 * and maps taps onto them. LoadContent must run first, because Update and Draw index the six
 * textures directly. Update reads tap gestures and either closes the screen through the button at
 * (400, 23) or records the tapped row in clicked_button_number and triggers the shared
 * clicked_button. Draw then uses that index to draw the chosen price button at clicked_button's
 * current scale. The last row is hit-tested and drawn only while is_enable_ads is true.
 */
using Flow;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;
using MonoGame.Extended.BitmapFonts;
using static Shared.AdManager;
using static Shared.ScreenManager;

namespace Shared
{
    class BuyCoinsScreen : GameScreen
    {
        private static BuyCoinsScreen _instance;
        /// <summary>
        /// Both loops treat the last entry as the ad removal row because they compare against
        /// Length - 1, and the order must match coinText and prices in Draw index for index.
        /// </summary>
        private string[] product_ids = new string[] { "250_coins", "600_coins", "1000_coins", "1500_coins_remove_ads", "2000_coins_remove_ads", "3000_coins_remove_ads", "remove_ads" };
        /// <summary>
        /// By use: 0 is centred at the top, 1 is the close button, 2 is a coin row background, 3 is
        /// the price button, 4 is the ad removal row background, and 5 is an overlay drawn on rows
        /// 3 to 5.
        /// </summary>
        private Texture2D[] _texture = new Texture2D[6];
        public static BuyCoinsScreen Instance
        {
            get
            {
                // The instance is created on first read and reused, so loaded textures and the
                // selected row carry over between visits except for what ReInitialize resets.
                if (_instance == null)
                {
                    _instance = new BuyCoinsScreen();
                }
                return _instance;
            }
        }

        public BuyCoinsScreen()
        {
            myGestureType = GestureType.Tap;
        }

        public override void Initialize()
        {
            // One button object is shared by every row; a tap swaps its image and starts its click
            // on the chosen row instead of each row having its own button.
            clicked_button = new CustomButton("", 0);
            base.Initialize();
        }

        public override void ReInitialize()
        {
            // -1 matches no row index, so on re-entry every price button is drawn at normal scale.
            clicked_button_number = -1;
            base.ReInitialize();
        }

        public override void LoadContent()
        {
            for (int i = 0; i < this._texture.Length; i++)
            {
                this._texture[i] = LoadAsset<Texture2D>("BuyContent\\" + i.ToString());
            }
            base.LoadContent();
        }
        public override void Update(GameTime gameTime)
        {
            // Updated every frame before input is read so its click scale animation keeps
            // advancing.
            clicked_button.Update();
            while (TouchPanel.IsGestureAvailable)
            {
                gesture = TouchPanel.ReadGesture();
                if (gesture.GestureType == GestureType.Tap)
                {
                    // The hit area is texture 1's size at the same spot where Draw places it.
                    if (screenManager.checkPoints(Vector2(400, 23), _texture[1].Width, _texture[1].Height))
                    {
                        // This break leaves the gesture loop, so any remaining queued gestures
                        // wait for the next frame.
                        screenManager.swapScreen();
                        break;
                    }
                    else
                    {
                        for (int i = 0; i < product_ids.Length; i++)
                        {
                            // Row i's price button starts at (305, 113 + 90i), the same place Draw
                            // puts it; for example, row 2 starts at y 293. The breaks below exit
                            // only this for loop, so the next gesture is still read.
                            if (screenManager.checkPoints(Vector2(305, 113 + i * 90), _texture[3].Width, _texture[3].Height))
                            {
                                // While ads are already disabled, a tap on the ad removal row does
                                // nothing, matching Draw, which hides that row.
                                if (i == product_ids.Length - 1)
                                {
                                    if (is_enable_ads)
                                    {
                                        screenManager.Click();
                                        clicked_button_number = i;
                                        clicked_button.SetImage(product_ids[i], 1);
                                        // The code passed is 100 plus the row, for example 103 for
                                        // 1500_coins_remove_ads.
                                        clicked_button.Click(100 + i, false, true);
                                        break;
                                    }
                                }
                                else
                                {
                                    screenManager.Click();
                                    clicked_button_number = i;
                                    clicked_button.SetImage(product_ids[i], 1);
                                    clicked_button.Click(100 + i, false, true);
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            base.Update(gameTime);
        }

        void ReturnFromStoreCallback(string productId, string receipt, bool iserror)
        {
        }

        public override void Draw(GameTime gameTime)
        {
            // The whole screen is dimmed with 70% black, and the top 100 pixels are dimmed again
            // as a header band; the overlap leaves 0.3 × 0.3 of the background, about 91% dark.
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, 100), Color.Black * 0.7f);
            spriteBatch.Draw(_texture[0], Vector2((Device_Width - _texture[0].Width) / 2, 30), Color.White);
            spriteBatch.Draw(_texture[1], Vector2(400, 23), Color.White);
            // These arrays are read in parallel with product_ids, so a reorder must be made in all
            // three.
            string[] coinText = new string[] { "250", "600", "1000", "1500", "2000", "3000", "Remove Ads" };
            string[] prices = new string[] { "0.99", "1.99", "2.99", "3.99", "4.99", "5.99", "1.99" };
            for (int i = 0; i < coinText.Length; i++)
            {
                if (i == coinText.Length - 1)
                {
                    if (is_enable_ads)
                    {
                        spriteBatch.Draw(_texture[4], Vector2((Device_Width - _texture[4].Width) / 2, 105 + i * 90), Color.White);
                        // The label x is 110 plus 0.4 times half the gap between 100 and the
                        // unscaled text width; a width of 60 gives 110 + 0.4 × 40 / 2 = 118. Coin
                        // rows use 125 as the base instead.
                        spriteBatch.DrawString(GameScreen.gameFont, coinText[i], Vector2(110 + 0.4f * (100 - GameScreen.gameFont.MeasureString(coinText[i] ?? "").X) / 2, 130 + i * 90), ColorUpdate(133, 88, 65, 255), 0, Vector2(0, 0), 0.4f, SpriteEffects.None, 0);
                        if (clicked_button_number == i)
                        {
                            // The origin is the texture centre and the position is shifted by half
                            // its size, so the clicked_button scale pulses around the button
                            // centre while the unscaled top-left stays at (305, 113 + 90i).
                            spriteBatch.Draw(_texture[3], Vector2(305 + _texture[3].Width / 2, 113 + i * 90 + _texture[3].Height / 2), null, Color.White, 0f, Vector2(_texture[3].Width / 2, _texture[3].Height / 2), clicked_button.GetScale(), SpriteEffects.None, 0);
                            // The price is centred 6 pixels above the button centre and scaled
                            // with the button so it pulses along with it.
                            spriteBatch.DrawString(ScreenManager.shop_font, "$" + prices[i], Vector2(305 + _texture[3].Width / 2, 107 + i * 90 + _texture[3].Height / 2), Color.White, 0f, Vector2(ScreenManager.shop_font.MeasureString("$" + prices[i]).Width / 2, ScreenManager.shop_font.MeasureString("$" + prices[i]).Height / 2), 0.55f * clicked_button.GetScale(), SpriteEffects.None, 0);
                        }
                        else
                        {
                            spriteBatch.Draw(_texture[3], Vector2(305 + _texture[3].Width / 2, 113 + i * 90 + _texture[3].Height / 2), null, Color.White, 0f, Vector2(_texture[3].Width / 2, _texture[3].Height / 2), 1f, SpriteEffects.None, 0);
                            spriteBatch.DrawString(ScreenManager.shop_font, "$" + prices[i], Vector2(305 + _texture[3].Width / 2, 107 + i * 90 + _texture[3].Height / 2), Color.White, 0f, Vector2(ScreenManager.shop_font.MeasureString("$" + prices[i]).Width / 2, ScreenManager.shop_font.MeasureString("$" + prices[i]).Height / 2), 0.55f, SpriteEffects.None, 0);
                        }
                    }
                }
                else
                {
                    spriteBatch.Draw(_texture[2], Vector2((Device_Width - _texture[2].Width) / 2, 105 + i * 90), Color.White);
                    // Rows 3 to 5 are the packs whose ids end in remove_ads; texture 5 marks them
                    // only while ads are still enabled.
                    if (i > 2 && is_enable_ads)
                    {
                        spriteBatch.Draw(_texture[5], Vector2(228, 117 + i * 90), Color.White);
                    }
                    spriteBatch.DrawString(GameScreen.gameFont, coinText[i] ?? "", Vector2(125 + 0.4f * (100 - GameScreen.gameFont.MeasureString(coinText[i] ?? "").X) / 2, 130 + i * 90), ColorUpdate(133, 88, 65, 255), 0, Vector2(0, 0), 0.4f, SpriteEffects.None, 0);
                    if (i == clicked_button_number)
                    {
                        spriteBatch.Draw(_texture[3], Vector2(305 + _texture[3].Width / 2, 113 + i * 90 + _texture[3].Height / 2), null, Color.White, 0f, Vector2(_texture[3].Width / 2, _texture[3].Height / 2), clicked_button.GetScale(), SpriteEffects.None, 0);
                        spriteBatch.DrawString(ScreenManager.shop_font, "$" + prices[i], Vector2(305 + _texture[3].Width / 2, 107 + i * 90 + _texture[3].Height / 2), Color.White, 0f, Vector2(ScreenManager.shop_font.MeasureString("$" + prices[i]).Width / 2, ScreenManager.shop_font.MeasureString("$" + prices[i]).Height / 2), 0.55f * clicked_button.GetScale(), SpriteEffects.None, 0);
                    }
                    else
                    {
                        spriteBatch.Draw(_texture[3], Vector2(305 + _texture[3].Width / 2, 113 + i * 90 + _texture[3].Height / 2), null, Color.White, 0f, Vector2(_texture[3].Width / 2, _texture[3].Height / 2), 1, SpriteEffects.None, 0);
                        spriteBatch.DrawString(ScreenManager.shop_font, "$" + prices[i], Vector2(305 + _texture[3].Width / 2, 107 + i * 90 + _texture[3].Height / 2), Color.White, 0f, Vector2(ScreenManager.shop_font.MeasureString("$" + prices[i]).Width / 2, ScreenManager.shop_font.MeasureString("$" + prices[i]).Height / 2), 0.55f, SpriteEffects.None, 0);
                    }
                }
            }
            Vector2 size = ScreenManager.shop_font.MeasureString(screenManager.TotalCoins.ToString() ?? "");
            // The coin icon comes from the shared sprite sheet at 35% scale, centred on (20, 55),
            // with the total coin count drawn to its right at 60%.
            spriteBatch.Draw(GamesSelectScreen.Instance.sprite_sheet, Vector2(20, 55), ScreenManager._sprites["coin"]._source, Color.White, 0, ScreenManager._sprites["coin"].center, 0.35f, SpriteEffects.None, 0);
            spriteBatch.DrawString(ScreenManager.shop_font, screenManager.TotalCoins.ToString() ?? "", new Vector2(40, 39), Color.White, 0, Vector2(0, 0), 0.6f, SpriteEffects.None, 0);
            base.Draw(gameTime);
        }
    }
}
