/*
 * Lists the player animation states; None comes last, with value eight.
 */
namespace PlatformHack
{
    public enum PlayerAnimType
    {
        Idle,
        Run,
        Jump,
        Celebrate,
        Die,
        Hit,
        Attack,
        Shoot,
        None,
    }
}
