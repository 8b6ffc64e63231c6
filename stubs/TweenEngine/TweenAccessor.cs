// Stand-in for the tween library's accessor interface (TweenEngine), written from its callers
// in src/TweenAccesors: an accessor reads and writes the tweened values of one target type.
namespace TweenEngine
{
    public interface TweenAccessor
    {
        /// <summary>Copies the current values of tweenType into returnValues; returns how many.</summary>
        int getValues(object target, int tweenType, float[] returnValues);

        void setValues(object target, int tweenType, float[] newValues);
    }
}
