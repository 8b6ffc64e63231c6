using TweenEngine;

namespace TweenAccesors
{
    /// <summary>Completion flag for a button's press timeline; CustomButton polls and clears it.</summary>
    public class OnComplete : TweenCallback
    {
        public bool Is_Complete;

        public void onEvent(object source)
        {
            Is_Complete = true;
        }
    }
}
