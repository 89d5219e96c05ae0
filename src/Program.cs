/*
 * Entry point: creates the game, runs its loop until it exits, and disposes it when Run returns.
 */
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    /// <summary>
    /// The main class.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (PlatformerGame game = new PlatformerGame())
            {
                game.Run();
            }
        }
    }
}
