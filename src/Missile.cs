/*
 * A thrown projectile that turns toward the player a little each frame. It blows up when its
 * three-second timer runs out. On a hit it knocks the player back, deals the weapon's damage and
 * despawns with an explosion.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    /// <summary>
    /// A homing missile that steers towards the player and explodes.
    /// </summary>
    public class Missile : Thrown
    {
        private TimeSpan ExplodeTimer;
        public Missile(Level level, Vector2 position, Vector2 direction, float speed, bool isPlayers, float dist, WeaponData wepData, int bounce)
            : base(level, position, direction, speed, isPlayers, dist, wepData, bounce)
        {
            ExplodeTimer = TimeSpan.FromSeconds(3);
        }

        public override void LoadContent()
        {
            texture = this.Level.game.TextureLoader.RangedWeaponTextures.MissileTexture;
            origin = new Vector2(texture.Width / 2f, texture.Height / 2f);
            colorArray = new Color[texture.Width * texture.Height];
            vel = direction * speed;
        }


        public override void Update(GameTime gameTime)
        {
            // The timer counts down by frame time; once it is below zero, the explosion sound and
            // particles play and the missile is despawned.
            ExplodeTimer -= gameTime.ElapsedGameTime;
            
            if (ExplodeTimer < TimeSpan.Zero)
            {
                this.Level.game.gameAudio.playSound("Explode");
                this.Level.Particles.spawnExplosion(basePosition, 1);
                this.Level.DespawnThrown(this, false);
            }

            // Both vectors are unit length, so each frame vel moves 10% of the way toward the
            // player's direction. When the turn is sharp the blend is shorter than 1. For example,
            // vel (1,0) and target (-1,0) give (0.8,0), so that step is slower until the next
            // frame normalizes it again.
            Vector2 PlayerDirection = this.Level.player.Position - basePosition;
            PlayerDirection.Normalize();
            vel.Normalize();
            vel.X = MathHelper.Lerp(vel.X, PlayerDirection.X, 0.10f);
            vel.Y = MathHelper.Lerp(vel.Y, PlayerDirection.Y, 0.10f);
            // Points the texture along the current heading.
            rotation = (float) Math.Atan2( vel.Y, vel.X);
            
            basePosition += vel * speed * (float)gameTime.ElapsedGameTime.TotalSeconds;
       
        }

        public override void Hit(GameTime gameTime)
        {
                this.Level.game.gameAudio.playSound("Explode"); 
                // vel has length 1 or less here, so the knockback is at most 200 along the
                // missile's heading, passed to Launch with 0.25.
                this.Level.player.Launch(vel*200f, .25f);
                this.Level.player.Hit(gameTime, wepData.damage, true);
                this.Level.Particles.spawnExplosion(basePosition, 1);
                this.Level.DespawnThrown(this, false);
        }

        public override void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
                spriteBatch.Draw(
                    texture,
                    Position,
                    null,
                    Color,
                    rotation,
                    origin,
                    1f,
                    SpriteEffects.None,
                    0f);
        }
    }
}
