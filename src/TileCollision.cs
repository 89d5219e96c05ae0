using System.Linq;

namespace PlatformHack
{
    /// <summary>
    /// Controls the collision detection and response behavior of a tile.
    /// </summary>
    public enum TileCollision
    {
        /// <summary>
        /// A passable tile is one which does not hinder player motion at all.
        /// </summary>
        Passable = 0,

        /// <summary>
        /// An impassable tile is one which does not allow the player to move through
        /// it at all. It is completely solid.
        /// </summary>
        Impassable = 1,

        /// <summary>
        /// A platform tile is one which behaves like a passable tile except when the
        /// player is above it. A player can jump up through a platform as well as move
        /// past it to the left and right. A player cannot fall through a platform, 
        /// because this is actually "solid" ground.
        /// </summary>
        Platform = 2,

        /// <summary>
        /// A ladder tile is useful for vertical climbing motions. A player cannot
        /// force his way into a ladder and cannot move past it to the left or right,
        /// but a player can move onto the ladder by fully positioning himself above
        /// it. Once a player is above the ladder, he is free to move up on the ladder,
        /// even below its top tile. Once on a ladder, the player is free to move away
        /// from it in all directions, unless it is above a solid tile.
        /// </summary>
        Ladder = 3,

        /// <summary>
        /// A spike tile reacts to the player's actual bounding box, rather than just
        /// the bouding-tile that that collision is in. Player's are allowed to pass 
        /// through the spike-bounding-tile, but cannot pass/land upon the spike tile 
        /// itself. (Can kill the enemies.)
        /// </summary>
        Spike = 4,

        /// <summary>
        /// Acting just like a platform, only if the player happens to be hovering 
        /// over (by a small margin of error) the surface of a spring-tile, the player
        /// will be sent shooting (in the direction the tile is facing). And first
        /// impressions:
        /// 0 is straigh north,
        /// 1 is NE, 2 is E, 3 is SE, 4 south, 5 SW, 6 W, 7 NW and 8 no movement.
        /// Shoot value can be added to move it along the range faster.
        /// Position is represented by bp.
        /// </summary>
        Spring = 5,

        /// <summary>
        /// Flight paths do not collide with the world.
        /// </summary>
        FlightPath = 6
    }
}
