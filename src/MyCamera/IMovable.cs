/*
 * Lets an object expose a readable and writable 2D position.
 */
using Microsoft.Xna.Framework;

namespace MyCamera
{
    public interface IMovable
    {
        Vector2 Position { get; set; }
    }
}
