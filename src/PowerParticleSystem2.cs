/*
 * Sets the tuning ranges for a short burst of small BlueDot particles, which the base
 * OriginVectorParticleSystem reads when it spawns and animates an effect.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack
{
    public class PowerParticleSystem2 : OriginVectorParticleSystem 
    {
        public PowerParticleSystem2(Level lev, int howManyEffects) : base(lev, howManyEffects) 
        { 
         
        }

        protected override void InitializeConstants()
        {
            textureFilename = "BlueDot";

            col = Color.White;

            minInitialSpeed = 20;
            maxInitialSpeed = 100;

            minAcceleration = 00.0f;
            maxAcceleration = 00.0f;

            // Each particle lives between 0.1 and 0.5 seconds, so the burst fades almost at once.
            minLifetime = 0.10f;
            maxLifetime = 0.50f;

            minScale = 0.5f;
            maxScale = 1.0f;

            // One effect's particle count ranges from 10 to 250.
            minNumParticles = 10;
            maxNumParticles = 250;

            minRotationSpeed = 5.0f;
            maxRotationSpeed = 10.0f;
        }  
    }
}
