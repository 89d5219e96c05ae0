/*
 * Names four screen states, from TransitionOn (0) through Hidden (3).
 */
namespace PlatformHack
{
    public enum ScreenState
    {
        TransitionOn,
        Active,
        TransitionOff,
        Hidden,
    }
}
