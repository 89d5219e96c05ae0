/*
 * A thrown spell that flies in a straight line at a constant velocity fixed when its content
 * loads. It spins one full turn per second and is drawn at double size. On contact it knocks the
 * player back along its direction of travel, deals the weapon's damage and removes itself from the
 * level. LoadContent must run before Update, Hit or Draw, because it sets the texture and the
 * velocity they use.
 */
using System;

//include in the project namespace
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;


namespace PlatformHack
{
    public class MummySpell : Thrown
    {


        public MummySpell(Level level, Vector2 position, Vector2 direction, float speed, bool isPlayers, float dist, WeaponData wepData, int bounce)
            : base(level, position, direction, speed, isPlayers, dist, wepData, bounce)
        {
        }

        public override void LoadContent()
        {
            texture = this.Level.game.TextureLoader.RangedWeaponTextures.ThrownSpellTexture;
            // The origin is the centre of the texture, so the sprite spins in place around its
            // middle.
            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            colorArray = new Color[texture.Width * texture.Height];
            // Velocity is computed once, as direction times speed, so later changes to either
            // field do not change the spell's path.
            vel = this.direction * this.speed;

        }

        public override void Update(GameTime gameTime)
        {
            // 2π radians times the elapsed seconds gives one full rotation per second, whatever
            // the frame rate.
            this.rotation += (float)(2 * Math.PI * gameTime.ElapsedGameTime.TotalSeconds);
            this.basePosition += vel * (float)gameTime.ElapsedGameTime.TotalSeconds;
            
        }

        /// <summary>
        /// Details what happens when the spell hits the player
        /// </summary>
        /// <param name="gameTime">current gametime</param>
        public override void Hit(GameTime gameTime)
        {

            // The knockback is the travel velocity times 200; for example, a velocity of (150, 0)
            // launches the player with (30000, 0).
            Level.player.Launch(vel * 200, 0.25f);
            Level.player.Hit(gameTime, wepData.damage, true);
            // The spell is despawned only after both the knockback and the damage have been
            // applied to the player.
            Level.DespawnThrown(this, false);

        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Position, null, Color, rotation, origin, 2.0f, SpriteEffects.None, 0.0f);
        }
    }
}
