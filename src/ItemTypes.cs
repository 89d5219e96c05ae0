/*
 * Names the kinds of item, numbered from zero in declaration order.
 */
namespace PlatformHack
{
    public enum ItemTypes
    {
        JumpBoots,
        StickyBoots,
        GrappleHook,
        HealthPotion,
        ManaPotion,
        SwordPowerup,
        GunPowerup,
        Treasure,
    }
}
