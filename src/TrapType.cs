/*
 * Names six trap kinds, implicitly valued 0 to 5 in declaration order.
 */
namespace PlatformHack
{
    public enum TrapType
    {
        /// <summary>
        /// Value 0, unlike TileCollision.Spike, which is 4.
        /// </summary>
        Spike,
        MovingBlock,
        Projectile,
        Flame,
        SpinningBlades,
        FallingRock,
    }
}
