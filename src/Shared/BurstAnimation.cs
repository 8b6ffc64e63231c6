/*
 * Spawns a one-shot burst of 40 particles from one point and lets them age away. The constructor
 * fills the particle list once, each Update advances every particle and drops those whose TTL has
 * run out, and Draw renders whatever is left. Nothing refills the list, so once it is empty the
 * burst is over.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;

namespace Shared
{
    public class BurstAnimation : StaticThing
    {
        public Vector2 position;
        public List<Particle> _particles;
        private int maxTTL = 50;
        public Color color;
        public float scale;
        private int maxDelay;
        private int texture_index;

        public BurstAnimation(Vector2 position, Color _color, int maxTTL, int Delay, float scale = 0.01f, int _texture = 17)
        {
            this.position = position;
            _particles = new List<Particle>();
            this.maxTTL = maxTTL;
            color = _color;
            this.scale = scale;
            maxDelay = Delay;
            texture_index = _texture;

            // The list is filled only here, so 40 is the total number of particles the burst will
            // ever have.
            while (_particles.Count < 40)
            {
                _particles.Add(GenerateNewParticle());
            }
        }

        public void Update(int remove = -1)
        {
            for (int i = 0; i < _particles.Count; i++)
            {
                _particles[i].Update();
                if (_particles[i].TTL <= 0)
                {
                    // RemoveAt shifts the next particle down into slot i; the i-- makes the loop
                    // revisit that slot so it still gets updated this frame.
                    _particles.RemoveAt(i);
                    i--;
                }
            }
        }

        private Particle GenerateNewParticle()
        {
            // NextDouble's range of 0 to 1 is mapped to -1 to 1, so horizontal speed reaches up to
            // 4 and vertical speed up to 14 in either direction.
            Vector2 velocity = Vector2(4f * (float)(ScreenManager.ran.NextDouble() * 2 - 1), 14f * (float)(ScreenManager.ran.NextDouble() * 2 - 1));
            float angle = 0f;
            float anglarVelocity = 0f;
            // Next(20) returns 0 to 19, so with the default scale of 0.01 particle scales run from
            // 0 to 0.19, and some particles may have a scale of zero.
            float scales = scale * ScreenManager.ran.Next(20);
            // Lifetime is 10 to the given maxTTL - 1 updates, because Next's upper bound is
            // exclusive.
            int ttl = ScreenManager.ran.Next(10, this.maxTTL);


            return new Particle(Flow.GamePlay.Instance.particle, position, velocity, angle, anglarVelocity, color, scales, ttl);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            for (int i = 0; i < _particles.Count; i++)
            {
                _particles[i].Draw(spriteBatch, Vector2(0, 0));
            }
        }

        public Color ReturnColor(int index)
        {
            return Color.White;
        }
    }
}
