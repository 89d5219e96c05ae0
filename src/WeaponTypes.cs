/*
 * Names the weapon kinds; none is minus one, so pistol is zero and flamethrower is eleven.
 */
namespace PlatformHack
{
    public enum WeaponTypes
    {
        none = -1,
        pistol,
        auto,
        shotgun,
        cannon,
        fist,
        crowbar,
        sword,
        axe,
        chainsaw,
        grenade,
        rocket,
        flamethrower,
    }
}
