/*
 * Lets the tween engine read and write a TweenTexture2D's properties by tween type number:
 * getValues fills the buffer and returns how many slots it used, and setValues writes the same
 * slots back.
 */
using TweenEngine;

namespace TweenAccesors
{
    /// <summary>Tween types of a TweenTexture2D under the names Coin uses.</summary>
    public static class TweenType
    {
        /// <summary>
        /// Aliases, so TweenType.Position and SpriteAccessor.POSITION name the same tween.
        /// </summary>
        public const int Position = SpriteAccessor.POSITION;
        public const int Scale = SpriteAccessor.SCALE;
    }

    /// <summary>
    /// Tween types of a TweenTexture2D: position (x, y), scale (x, y), rotation and
    /// transparency (ROTATION_WITH_SCALING_DOWN, one value from 0 to 1).
    /// </summary>
    public class SpriteAccessor : TweenAccessor
    {
        public const int POSITION = 1;
        public const int SCALE = 3;
        public const int ROTATION = 4;
        public const int ROTATION_WITH_SCALING_DOWN = 5;

        public int getValues(object target, int tweenType, float[] returnValues)
        {
            TweenTexture2D sprite = (TweenTexture2D)target;
            switch (tweenType)
            {
                // Position and scale use two slots, X then Y.
                case POSITION:
                    returnValues[0] = sprite.getPosition().X;
                    returnValues[1] = sprite.getPosition().Y;
                    return 2;
                case SCALE:
                    returnValues[0] = sprite.getScale().X;
                    returnValues[1] = sprite.getScale().Y;
                    return 2;
                // ROTATION tweens the extra rotation and leaves the angle the texture was built
                // with untouched.
                case ROTATION:
                    returnValues[0] = sprite.getRotation();
                    return 1;
                // Any type not matched above, ROTATION_WITH_SCALING_DOWN included, reads
                // transparency as one value.
                default:
                    returnValues[0] = sprite.getTransparency();
                    return 1;
            }
        }

        public void setValues(object target, int tweenType, float[] newValues)
        {
            TweenTexture2D sprite = (TweenTexture2D)target;
            switch (tweenType)
            {
                case POSITION:
                    sprite.setPosition(newValues[0], newValues[1]);
                    break;
                case SCALE:
                    sprite.setScale(newValues[0], newValues[1]);
                    break;
                case ROTATION:
                    sprite.setRotation(newValues[0]);
                    break;
                // Mirrors getValues: unmatched types write newValues[0] to transparency, so the
                // read and write slots stay paired for every type.
                default:
                    sprite.setTransparency(newValues[0]);
                    break;
            }
        }
    }
}
