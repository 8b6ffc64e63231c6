// Stand-in for the tween library's easing equations (TweenEngine), written from their callers:
// only the curves the game uses, as the usual Penner formulas over t in [0, 1].
using System;

namespace TweenEngine
{
    public class TweenEquation
    {
        private readonly Func<float, float> curve;

        public TweenEquation(Func<float, float> curve)
        {
            this.curve = curve;
        }

        public float compute(float t)
        {
            return curve(t);
        }
    }

    public static class TweenEquations
    {
        private const float Back = 1.70158f;

        public static readonly TweenEquation easeNone = new TweenEquation(t => t);
        public static readonly TweenEquation easeInBack = new TweenEquation(t => t * t * ((Back + 1) * t - Back));
        public static readonly TweenEquation easeOutBack = new TweenEquation(t =>
        {
            t -= 1;
            return t * t * ((Back + 1) * t + Back) + 1;
        });
        public static readonly TweenEquation easeInSine = new TweenEquation(t => 1 - (float)Math.Cos(t * Math.PI / 2));
    }
}
