// Stand-in for the tween library's callback interface (TweenEngine), written from its callers:
// Timeline.setCallback takes one and calls it when the timeline completes.
namespace TweenEngine
{
    public interface TweenCallback
    {
        void onEvent(object source);
    }
}
