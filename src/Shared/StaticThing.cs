/*
 * Gives game objects helpers that fill one shared static Rectangle or Vector2 and return it. Both
 * are structs, so each caller receives its own copy, which stays valid after the next call
 * overwrites the shared field.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;

namespace Shared
{
    #region class StaticThing : Basic functionality of the Game

    /// <summary>
    /// This class will be based for all Static object of the Game
    /// </summary>
    public class StaticThing
    {
        static Rectangle rect = new Rectangle(0, 0, 0, 0);
        static Vector2 vect = new Vector2(0, 0);

        public Rectangle Rectangle(int x, int y, int width, int height)
        {
            rect.X = x;
            rect.Y = y;
            rect.Width = width;
            rect.Height = height;

            return rect;

        }


        public Vector2 Vector2(float x, float y)
        {
            vect.X = x;
            vect.Y = y;

            return vect;
        }

 
    }
    #endregion
}
