// Stand-in for the tween library's common tween/timeline base (TweenEngine), written from the
// callers' use of Delay, repeat and start: it counts down the delay, runs the iterations (the
// callers' repeat delays are all 0), and passes on any time left over so a child can end mid-frame.
namespace TweenEngine
{
    public abstract class BaseTween
    {
        internal float delay;
        internal int repeatCount;
        internal bool yoyo;
        internal bool finished;
        internal TweenCallback callback;

        private bool started;
        private bool inIteration;
        private int iteration;
        private float waited;

        /// <summary>Advances by seconds; returns the seconds left over once finished, or -1 while running.</summary>
        internal float step(float seconds)
        {
            while (true)
            {
                if (!inIteration)
                {
                    float wait = (iteration == 0 ? delay : 0) - waited;
                    if (seconds < wait)
                    {
                        waited += seconds;
                        return -1;
                    }
                    seconds -= wait;
                    waited = 0;
                    inIteration = true;
                    beginIteration(yoyo && iteration % 2 == 1);
                }
                seconds = runIteration(seconds);
                if (seconds < 0)
                    return -1;
                inIteration = false;
                if (iteration >= repeatCount)
                {
                    finished = true;
                    return seconds;
                }
                iteration++;
            }
        }

        /// <summary>Makes a finished child run again when its timeline repeats.</summary>
        internal void reset()
        {
            finished = false;
            inIteration = false;
            iteration = 0;
            waited = 0;
        }

        internal void startIn(TweenManager manager)
        {
            // A second start of the same object is ignored.
            if (started)
                return;
            started = true;
            manager.add(this);
        }

        internal void complete()
        {
            if (callback != null)
                callback.onEvent(this);
        }

        internal abstract void beginIteration(bool reversed);

        /// <summary>Returns the seconds left over when the iteration ends, or -1.</summary>
        internal abstract float runIteration(float seconds);

        internal abstract bool containsTarget(object target);
    }
}
