/*
 * Lets the tween engine move a TweenObject's Location, one axis or both, by tween type number,
 * with getValues and setValues using the same slots for each type.
 */
using TweenEngine;

namespace TweenAccesors
{
    public enum GameAccessor
    {
        // 0 and 1 are Location.X and Location.Y alone.
        ScaleXY = 2
    }

    /// <summary>
    /// Tween types of a TweenObject: 0 = Location.X, 1 = Location.Y, ScaleXY = both (a scale
    /// kept in X and Y).
    /// </summary>
    public class Vector2Accessor : TweenAccessor
    {
        public int getValues(object target, int tweenType, float[] returnValues)
        {
            TweenObject tween = (TweenObject)target;
            switch (tweenType)
            {
                case 0:
                    returnValues[0] = tween.Location.X;
                    return 1;
                case 1:
                    returnValues[0] = tween.Location.Y;
                    return 1;
                // Type 2 (ScaleXY) and any other unmatched number read both axes, X in slot 0 and
                // Y in slot 1, and report 2 slots.
                default:
                    returnValues[0] = tween.Location.X;
                    returnValues[1] = tween.Location.Y;
                    return 2;
            }
        }

        public void setValues(object target, int tweenType, float[] newValues)
        {
            TweenObject tween = (TweenObject)target;
            switch (tweenType)
            {
                case 0:
                    tween.Location.X = newValues[0];
                    break;
                // A tween of type 1 changes only Y and X keeps whatever it held, so separate
                // tweens can drive each axis.
                case 1:
                    tween.Location.Y = newValues[0];
                    break;
                default:
                    tween.Location.X = newValues[0];
                    tween.Location.Y = newValues[1];
                    break;
            }
        }
    }
}
