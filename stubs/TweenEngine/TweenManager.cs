// Stand-in for the tween library's manager (TweenEngine), written from its callers: it runs
// the started tweens and timelines each frame and drops them when they finish or are killed.
using System.Collections.Generic;

namespace TweenEngine
{
    public class TweenManager
    {
        private readonly List<BaseTween> running = new List<BaseTween>();

        internal void add(BaseTween tween)
        {
            running.Add(tween);
        }

        /// <summary>Advances every running tween by seconds (called once per frame).</summary>
        public void update(float seconds)
        {
            // A copy, since finished tweens are removed meanwhile.
            foreach (BaseTween tween in running.ToArray())
            {
                if (tween.step(seconds) >= 0)
                {
                    running.Remove(tween);
                    tween.complete();
                }
            }
        }

        /// <summary>Kills every tween on target; a timeline holding one is killed whole, without its callback.</summary>
        public void killTarget(object target)
        {
            for (int i = running.Count - 1; i >= 0; i--)
            {
                if (running[i].containsTarget(target))
                {
                    running.RemoveAt(i);
                }
            }
        }
    }
}
