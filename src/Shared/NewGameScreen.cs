/*
 * A single shared overlay that dims the screen and draws a fixed panel announcing two added games,
 * each with an icon, a label and a play icon. The header, footer, title and white panel are
 * centred on Device_Width; everything else sits at hard-coded pixel positions. Update adds no
 * input handling beyond the base class.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input.Touch;

namespace Shared
{
    class NewGameScreen : GameScreen
    {
        private static NewGameScreen _instance;
        /// <summary>
        /// Created on first access; because the constructor is public, other code can still create
        /// separate instances.
        /// </summary>
        public static NewGameScreen Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NewGameScreen();
                }
                return _instance;
            }            
        }
        public NewGameScreen()
        {
        }

        public override void LoadContent()
        {
            base.LoadContent();
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            spriteBatch.Draw(screenManager.blank, Rectangle(0, 0, Device_Width, Device_Height), Color.Black * 0.7f);
            Texture2D sprite_sheet = GamesSelectScreen.Instance.sprite_sheet;
            // Header and footer are both 60-pixel strips cut from the setting_page sprite: the
            // header from its source Y, the footer from 317 pixels further down. Both use the same
            // ColorUpdate tint.
            spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width - ScreenManager._sprites["setting_page"]._source.Width) / 2, 200), Rectangle(ScreenManager._sprites["setting_page"]._source.X, ScreenManager._sprites["setting_page"]._source.Y, ScreenManager._sprites["setting_page"]._source.Width, 60), ColorUpdate(241, 182, 107, 255));
            // The title is drawn at half scale, so its measured width is halved before centring: x
            // = (Device_Width - 0.5 * width) / 2.
            spriteBatch.DrawString(GameScreen.gameFont, "New Games Added", new Vector2((Device_Width - 0.5f * GameScreen.gameFont.MeasureString("New Games Added").X) / 2f, 200 + 18), Color.White, 0.0f, new Vector2(0.0f, 0.0f), 0.5f, SpriteEffects.None, 0.0f);
            // White body 440 pixels wide, centred, covering y 260 to 500, where the footer strip
            // begins.
            spriteBatch.Draw(screenManager.blank, Rectangle((Device_Width - 440) / 2, 260, 440, 240), ColorUpdate(255, 254, 249, 255));
            // The close icon and both game rows use fixed coordinates that do not follow
            // Device_Width.
            spriteBatch.Draw(sprite_sheet, new Rectangle(409, 210, 45, 45), ScreenManager._sprites["close"]._source, Color.White);
            spriteBatch.Draw(sprite_sheet, new Vector2(40, 282), ScreenManager._sprites["game_8"]._source, Color.White);
            spriteBatch.DrawString(GameScreen.gameFont,"Break the blocks", new Vector2(140, 310), Color.Gray, 0.0f, new Vector2(0.0f, 0.0f), 0.4f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(sprite_sheet, new Vector2(340, 305), ScreenManager._sprites["play"]._source, Color.White);
            spriteBatch.Draw(sprite_sheet, new Rectangle(42, 402, 70, 70), ScreenManager._sprites["game_9"]._source, Color.White);
            spriteBatch.DrawString(GameScreen.gameFont, "Connect", new Vector2(170, 420), Color.Gray, 0.0f, new Vector2(0.0f, 0.0f), 0.4f, SpriteEffects.None, 0.0f);
            spriteBatch.Draw(sprite_sheet, new Vector2(290, 413), ScreenManager._sprites["play"]._source, Color.White);
            spriteBatch.Draw(sprite_sheet, new Vector2((Device_Width - ScreenManager._sprites["setting_page"]._source.Width) / 2, 500), Rectangle(ScreenManager._sprites["setting_page"]._source.X, ScreenManager._sprites["setting_page"]._source.Y + 317, ScreenManager._sprites["setting_page"]._source.Width, 60), ColorUpdate(241, 182, 107, 255));
            base.Draw(gameTime);
        }
    }
}
