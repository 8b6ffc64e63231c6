/*
 * Animates one reward star, using either of two drivers that share the same counters. Reset clears
 * the state and Start arms it. After that, each call to UpdateForGame or Movement counts up to the
 * star's delay, makes the star appear, and, once its scale equals the target, switches to the
 * finishing effect. UpdateForGame runs the tweens itself on the given tween manager. Movement
 * hands them to ScreenManager.UpdateStar and adds a particle burst and a numbered sound. Draw
 * shows the back effect, and the burst when one exists, under the star once isAnimation is set.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using TweenEngine;

namespace Shared
{
    class Star : StaticThing
    {

        /// <summary>
        /// False while the star is counting down or growing. It becomes true once the star reaches
        /// its final scale, after which the counting stops and Draw also shows the back effect.
        /// </summary>
        bool isAnimation = false;
        /// <summary>
        /// Calls counted since Start. For example, with maxDelay 10 the star appears on the tenth
        /// call. With maxDelay 0 the appear step never runs, and the star only finishes if its
        /// scale already equals the target.
        /// </summary>
        int delay = 0;

        private TweenAccesors.TweenTexture2D _star;
        private TweenAccesors.TweenTexture2D _backAnimation;

        int maxDelay = 0;

        bool isUpdate = false;

        int _starNum;

        Vector2 _FinalScale = new Vector2(0, 0);

        /// <summary>
        /// Shared by every star and reset by any star's Reset. It is increased before the sound
        /// name is built, so the n-th star to finish plays "star_0n": the second plays "star_02".
        /// </summary>
        static int sound_num = 0;

        #region bursting animation
        /// <summary>
        /// Created only in Movement. It stays null when UpdateForGame drives the star, and Draw
        /// checks for that.
        /// </summary>
        private BurstAnimation bursts;
        #endregion

        public Star(Vector2 inInitial, float rotation, int _delay, Vector2 _finalScale, int _starNumber)
        {
            this.maxDelay = _delay;

            this._FinalScale = _finalScale;

            // The star starts at zero scale with the given rotation. The back effect starts at the
            // star's position at full target scale.
            this._star = new TweenAccesors.TweenTexture2D(Flow.GamePlay.Instance.particle, inInitial, Vector2(0, 0), rotation, Color.White);

            this._backAnimation = new TweenAccesors.TweenTexture2D(Flow.GamePlay.Instance.particle, _star.getPosition(), _FinalScale, 0, Color.White);

            this.isUpdate = false;

            this._starNum = _starNumber;

       }

        public void Reset()
        {
            sound_num = 0;

            this.isAnimation = false;

            this.isUpdate = false;

            this.delay = 0;

            // After this, neither sprite is visible: the star has zero scale and the back effect
            // is fully transparent.
            this._star.setScale(0, 0);

            this._backAnimation.setScale(_FinalScale.X, _FinalScale.Y);

            this._backAnimation.setTransparency(0.0f);

        }

        public Vector2 getScale()
        {
            return this._star.getScale();
        }

        public void Start()
        {
            this.isUpdate = true;
        }

        public void Shrink(ScreenManager _screenManager)
        {
            Tween.to(this._star, TweenAccesors.SpriteAccessor.SCALE, 0.5f).target(0, 0).ease(TweenEquations.easeNone).Delay(0).start(_screenManager.tweenManager);
        }

        public void Evolve(ScreenManager _screenManager)
        {
            // The target is a fixed 0.53, not _FinalScale.
            Tween.to(this._star, TweenAccesors.SpriteAccessor.SCALE, 0.5f).target(0.53f,0.53f).ease(TweenEquations.easeNone).Delay(0).start(_screenManager.tweenManager);
        }

        public void UpdateForGame(ScreenManager _screenManager)
        {
            if (isUpdate)
            {
                if (!isAnimation)
                {
                    if (this.delay < this.maxDelay)
                    {

                        delay++;

                        if (this.delay == this.maxDelay)
                        {

                            // The star jumps to scale 1 with rotation 360. Over 0.25 seconds it
                            // then scales to _FinalScale while its rotation returns to 0.
                            _star.setScale(1, 1);

                            _star.setRotation(360);

                            Timeline.createParallel().beginParallel()
                                .push(Tween.to(this._star, TweenAccesors.SpriteAccessor.SCALE, 0.25f).target(this._FinalScale.X, this._FinalScale.Y).ease(TweenEquations.easeNone))
                                .push(Tween.to(this._star, TweenAccesors.SpriteAccessor.ROTATION, 0.25f).target(0).ease(TweenEquations.easeNone))
                            .end().Delay(0).start(_screenManager.tweenManager);
                        }
                    }
                    else
                    {
                        // The finishing step waits for exact equality with _FinalScale, so it
                        // depends on the tween ending exactly on its target.
                        if (this._star.getScale() == this._FinalScale)
                        {
                            this.delay = 0;
                            this.isAnimation = true;

                            _backAnimation.setScale(_FinalScale.X, _FinalScale.Y);
                            _backAnimation.setTransparency(1);

                            // The back effect is made opaque at the star's final scale, then grows
                            // to 1 over half a second while its second tweened value goes to 0.
                            Timeline.createParallel().beginParallel()
                                .push(Tween.to(this._backAnimation, TweenAccesors.SpriteAccessor.SCALE, 0.5f).target(1f, 1f).ease(TweenEquations.easeNone))
                                .push(Tween.to(this._backAnimation, TweenAccesors.SpriteAccessor.ROTATION_WITH_SCALING_DOWN, 0.5f).target(0, 0).ease(TweenEquations.easeNone))
                            .end().Delay(0).start(_screenManager.tweenManager);
                        }
                    }

                }
            }

        }

        public void Movement()
        {

            if (isUpdate)
            {
                if (isAnimation)
                {
                    // Once finished, Movement keeps advancing only the burst; UpdateForGame has no
                    // matching step.
                    bursts.Update(-1);
                }
                else
                {
                    if (this.delay < this.maxDelay)
                    {

                        delay++;

                        if (this.delay == this.maxDelay)
                        {
                            ScreenManager._instance.UpdateStar(_star, _FinalScale, false);
                        }
                    }
                    else
                    {
                        if (this._star.getScale() == this._FinalScale)
                        {
                            this.delay = 0;
                            this.isAnimation = true;

                            // Here the back effect's target scale is 2.5, not the 1 used by
                            // UpdateForGame.
                            ScreenManager._instance.UpdateStar(this._backAnimation, new Vector2(2.5f, 2.5f), true);

                            bursts = new BurstAnimation(this._star.getPosition(), Color.White, 50, 1, 0.005f, 17);
                            sound_num++;
                            AudioManager.PlaySound("star_0" + sound_num);
                        }
                    }

                }
            }
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 _extra)
        {

            if (this.isAnimation)
            {
                // Both sprites rotate and scale around the star image's centre. _extra is added to
                // both positions, so callers can offset the stars without changing their tweens.
                spriteBatch.Draw(_backAnimation._image, _backAnimation.getPosition() + _extra, null
                    , _backAnimation.getColor(), _backAnimation.getRotation(), Vector2(_star._image.Width / 2, _star._image.Height / 2), _backAnimation.getScale(), SpriteEffects.None, 0.0f);
                if (bursts != null)
                {
                    bursts.Draw(spriteBatch);
                }
            }
            spriteBatch.Draw(_star._image, _star.getPosition() + _extra, null
                    , _star.getColor(), _star.getRotation(), Vector2(_star._image.Width / 2, _star._image.Height / 2), _star.getScale(), SpriteEffects.None, 0.0f);
        }

    }
}
