// Stand-in for the tween library's Tween (TweenEngine), written from its callers: moves the
// values an accessor exposes from their current state to the target along an easing curve.
using System;
using System.Collections.Generic;

namespace TweenEngine
{
    public class Tween : BaseTween
    {
        // Most values any accessor reports for one tween type.
        private const int MaxValues = 4;

        private static readonly Dictionary<Type, TweenAccessor> accessors = new Dictionary<Type, TweenAccessor>();

        private readonly object targetObject;
        private readonly int tweenType;
        private readonly float duration;
        private float[] targetValues = new float[0];
        private bool relative;
        private TweenEquation equation = TweenEquations.easeNone;

        private TweenAccessor accessor;
        private float[] startValues;
        private float[] endValues;
        private float[] buffer;
        private float elapsed;
        private bool reversed;

        private Tween(object target, int tweenType, float duration)
        {
            targetObject = target;
            this.tweenType = tweenType;
            this.duration = duration;
        }

        public static Tween to(object target, int tweenType, float duration)
        {
            return new Tween(target, tweenType, duration);
        }

        public static void registerAccessor(Type type, TweenAccessor accessor)
        {
            accessors[type] = accessor;
        }

        /// <summary>Accepted for the callers; this engine has no waypoints.</summary>
        public static void setWaypointsLimit(int limit)
        {
        }

        public Tween target(params float[] values)
        {
            targetValues = values;
            relative = false;
            return this;
        }

        /// <summary>Targets are added to the values read when the tween begins.</summary>
        public Tween targetRelative(params float[] values)
        {
            targetValues = values;
            relative = true;
            return this;
        }

        public Tween ease(TweenEquation equation)
        {
            this.equation = equation;
            return this;
        }

        public Tween Delay(float seconds)
        {
            delay += seconds;
            return this;
        }

        public Tween repeat(int count, float delay)
        {
            repeatCount = count;
            return this;
        }

        /// <summary>Like repeat, but every second run goes back from the target to the start.</summary>
        public Tween repeatYoyo(int count, float delay)
        {
            yoyo = true;
            return repeat(count, delay);
        }

        public Tween start(TweenManager manager)
        {
            startIn(manager);
            return this;
        }

        internal override void beginIteration(bool reversed)
        {
            this.reversed = reversed;
            elapsed = 0;
            if (startValues != null)
                return;

            // Start values are read once, when the first run begins.
            accessor = accessors[targetObject.GetType()];
            buffer = new float[MaxValues];
            int count = accessor.getValues(targetObject, tweenType, buffer);
            startValues = new float[count];
            endValues = new float[count];
            for (int i = 0; i < count; i++)
            {
                startValues[i] = buffer[i];
                float value = i < targetValues.Length ? targetValues[i] : 0;
                endValues[i] = relative ? startValues[i] + value : value;
            }
        }

        internal override float runIteration(float seconds)
        {
            float[] from = reversed ? endValues : startValues;
            float[] to = reversed ? startValues : endValues;
            elapsed += seconds;
            if (elapsed >= duration)
            {
                // The last step writes the exact end values (callers compare with ==).
                Array.Copy(to, buffer, to.Length);
                accessor.setValues(targetObject, tweenType, buffer);
                return elapsed - duration;
            }
            float t = equation.compute(elapsed / duration);
            for (int i = 0; i < from.Length; i++)
                buffer[i] = from[i] + (to[i] - from[i]) * t;
            accessor.setValues(targetObject, tweenType, buffer);
            return -1;
        }

        internal override bool containsTarget(object target)
        {
            return targetObject == target;
        }
    }
}
