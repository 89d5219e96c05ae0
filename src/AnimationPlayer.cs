using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    public struct AnimationPlayer
    {
        List<Color[]> colorArrayList; //color array of sprite non flipped
        List<Color[]> colorArrayListFlip;

        private Animation animation;        
        public Animation Animation
        {
            get { return animation; }
        }

        private int frameIndex;                
        public int FrameIndex
        {
            get { return frameIndex; }
            set { frameIndex = value; }
        }

        public Vector2 Origin
        {
            get { return new Vector2(Animation.FrameWidth / 2.0f, Animation.FrameHeight); }
        }

        private float time;

        public void PlayAnimation(Animation animation)
        {
            // If this animation is already running, do not restart it.
            if (Animation == animation)
                return;

            // Start the new animation.
            this.animation = animation;
            this.frameIndex = 0;
            this.time = 0.0f;
        }
        
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects)
        {
            if (Animation != null)
            {
                // Process passing time.
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;
                while (time > Animation.FrameTime)
                {
                    time -= Animation.FrameTime;

                    // Advance the frame index.
                    if (Animation.IsLooping)
                    {
                        frameIndex = (frameIndex + 1) % Animation.FrameCount;
                    }
                    else
                    {
                        frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
                    }
                }

                // Calculate the source rectangle of the current frame.
                Rectangle source = new Rectangle(FrameIndex * Animation.Texture.Height, 0, Animation.Texture.Height, Animation.Texture.Height);
                // Draw the current frame.
                spriteBatch.Draw(Animation.Texture, position, source, Color.White, 0.0f, Origin, 1.0f, spriteEffects, 0.0f);
            }
        }

        //generates a Rectangle for collision on the player
        public Rectangle getCollisionRectangle(int FrameIndex, bool flip)
        {
            return this.Animation.getCollisionRectangle(this.frameIndex, flip);            
        }

        //assembles a Color[] of the raw RGBA pixel data for a given frame of the animation, so we can check for on/off pixels for collisions
        public Color[] getColorData(int FrameIndex, bool flip)
        {
            return this.Animation.getColorData(this.frameIndex, flip);
        }
    }
}
