using Microsoft.Xna.Framework;
using TweenEngine;

namespace TweenAccesors
{
    /// <summary>
    /// A plain value holder for tweens (page slide, panel drop, dot pulse); Vector2Accessor
    /// moves its Location.
    /// </summary>
    public class TweenObject
    {
        public Vector2 Location;

        /// <summary>The easing the screen manager's helpers use for this object.</summary>
        public TweenEquation Equation;
    }
}
