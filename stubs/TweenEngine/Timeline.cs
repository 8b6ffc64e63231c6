// Stand-in for the tween library's Timeline (TweenEngine), written from its callers: a group
// of tweens run one after another (sequence) or together (parallel); groups may nest.
using System;
using System.Collections.Generic;

namespace TweenEngine
{
    public class Timeline : BaseTween
    {
        private readonly bool parallel;
        private readonly List<BaseTween> children = new List<BaseTween>();
        private Timeline parent;
        // The group that push adds to while building (this one, or an open nested group).
        private Timeline current;
        private int index;

        private Timeline(bool parallel)
        {
            this.parallel = parallel;
            current = this;
        }

        public static Timeline createSequence()
        {
            return new Timeline(false);
        }

        public static Timeline createParallel()
        {
            return new Timeline(true);
        }

        public Timeline beginSequence()
        {
            return begin(new Timeline(false));
        }

        public Timeline beginParallel()
        {
            return begin(new Timeline(true));
        }

        public Timeline push(Tween tween)
        {
            current.children.Add(tween);
            return this;
        }

        /// <summary>Closes the group opened last.</summary>
        public Timeline end()
        {
            current = current.parent;
            return this;
        }

        public Timeline Delay(float seconds)
        {
            delay += seconds;
            return this;
        }

        public Timeline repeat(int count, float delay)
        {
            repeatCount = count;
            return this;
        }

        public Timeline start(TweenManager manager)
        {
            startIn(manager);
            return this;
        }

        /// <summary>Called when the timeline completes (not when it is killed).</summary>
        public Timeline setCallback(TweenCallback callback)
        {
            this.callback = callback;
            return this;
        }

        private Timeline begin(Timeline group)
        {
            group.parent = current;
            current.children.Add(group);
            current = group;
            return this;
        }

        internal override void beginIteration(bool reversed)
        {
            index = 0;
            foreach (BaseTween child in children)
                child.reset();
        }

        internal override float runIteration(float seconds)
        {
            if (!parallel)
            {
                // Each child gets the time the one before it left over.
                for (; index < children.Count; index++)
                {
                    seconds = children[index].step(seconds);
                    if (seconds < 0)
                        return -1;
                }
                return seconds;
            }

            bool done = true;
            float left = seconds;
            foreach (BaseTween child in children)
            {
                if (child.finished)
                    continue;
                float childLeft = child.step(seconds);
                if (childLeft < 0)
                    done = false;
                else
                    left = Math.Min(left, childLeft);
            }
            return done ? left : -1;
        }

        internal override bool containsTarget(object target)
        {
            foreach (BaseTween child in children)
            {
                if (child.containsTarget(target))
                    return true;
            }
            return false;
        }
    }
}
