/*
 * Draws a spinning shield sprite centred on the level's player and provides a collision circle of
 * matching size. The constructor picks the radius and texture from the skill value and then
 * precomputes a ring of points on that radius. Update advances a rotation angle that Draw uses, so
 * Update has to run between draws for the shield to turn.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;

namespace PlatformHack
{
    public class DefendPower
    {
        public int skill;
        /// <summary>
        /// A new circle is built on every read, so it follows the player's current position rather
        /// than where the shield was created.
        /// </summary>
        public Circle BoundingCircle
        {
            get
            {
                return new Circle(lev.player.Position, radius);
            }
        }
        public Level lev;
        
        TimeSpan particleTimer;
        float particleTime;
        float radians;
        int radius;
        List<Vector2> CirclePoints;

        Texture2D ShieldTexture;

        public DefendPower(Level lev, int skill)
        {
            this.lev = lev;
            this.skill = skill;
            particleTime = .2f;
            particleTimer = TimeSpan.FromSeconds(particleTime);
            getRadius();
            SetCirclePoints();
        }

        /// <summary>
        /// Skill 3 gives radius 200 and skill 2 gives 150. Every other value, including 0 or
        /// negative numbers, falls through to radius 75 with the small texture.
        /// </summary>
        private void getRadius()
        {
            if (skill == 3)
            {
                radius = 200;
                ShieldTexture = lev.game.TextureLoader.particleTextures.ShieldBig;
            }
            else if (skill == 2)
            {
                radius = 150;
                ShieldTexture = lev.game.TextureLoader.particleTextures.ShieldMed;
            }
            else
            {
                radius = 75;
                ShieldTexture = lev.game.TextureLoader.particleTextures.ShieldSmall;
            }
        }
        private void SetCirclePoints()
        {
            CirclePoints = new List<Vector2>();
            // Steps by pi/20 (9 degrees). The sine is negated because screen Y grows downward, so
            // the points run counterclockwise on screen.
            for (float i = 0; i < 2 * Math.PI; i += .5f * (float)Math.PI / 10)
            {
                CirclePoints.Add(new Vector2((float)(radius * Math.Cos(i)), (float)(radius * (Math.Sin(i) * -1.0))));
            }
        }

        public void Update(GameTime gameTime)
        {
            // Advances pi/20 per call rather than per elapsed second, so one full turn takes about
            // forty updates. Once the angle passes 2*pi it snaps back to 0.
            radians += .5f * (float)Math.PI / 10;
            if (radians > 2 * Math.PI)
                radians = 0;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Putting the origin at the texture's centre both centres the shield on the player and
            // makes it rotate about its middle.
            spriteBatch.Draw(ShieldTexture, lev.player.Position, null, Color.White, radians, new Vector2(ShieldTexture.Width / 2, ShieldTexture.Height / 2), 1.0f, SpriteEffects.None, 0.0f);
        }
    }
}
