/*
 * Distinguishes between a main page state and another page state.
 */
namespace Shared
{
    public enum massageState
    {
        mainPage,
        otherPage,
    }

}
