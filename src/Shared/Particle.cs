/*
 * Holds one particle's state and advances it by fixed steps on each Update call, with no time
 * scaling, so its speed depends on how often Update runs.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Shared
{
    /// <summary>
    /// One moving, turning texture that lives for TTL updates.
    /// </summary>
    public class Particle
    {
        public Texture2D Texture;
        public Vector2 Position;
        public Vector2 Velocity;
        public float Angle;
        public float AngularVelocity;
        public Color Color;
        public float Size;
        public int TTL;

        public Particle(Texture2D texture, Vector2 position, Vector2 velocity, float angle, float angularVelocity, Color color, float size, int ttl)
        {
            Texture = texture;
            Position = position;
            Velocity = velocity;
            Angle = angle;
            AngularVelocity = angularVelocity;
            Color = color;
            Size = size;
            TTL = ttl;
        }

        public void Update()
        {
            // TTL drops by one on every call with no floor; a particle made with ttl 30 reaches 0
            // after 30 Updates.
            TTL--;
            Position += Velocity;
            Angle += AngularVelocity;
        }

        public void Draw(SpriteBatch spriteBatch, Vector2 offset)
        {
            // Drawing about the texture's middle makes Angle and Size turn and scale it in place
            // around Position.
            Vector2 origin = new Vector2(Texture.Width / 2f, Texture.Height / 2f);
            spriteBatch.Draw(Texture, Position + offset, null, Color, Angle, origin, Size, SpriteEffects.None, 0f);
        }
    }
}
