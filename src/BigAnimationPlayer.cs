using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace PlatformHack
{
    /// <summary>
    /// Controls playback of an Animation. The animation itself is kept in a
    /// separate, shared Animation object: in a typical game, many instances of
    /// the same enemy character might be on the screen at once, all playing the
    /// same walk animation. Rather than loading many duplicate copies of the
    /// animation data, each AnimationPlayer instance just points to a single
    /// shared Animation data structure. However, while the animation data is
    /// shared, the AnimationPlayer keeps its own playback state, so multiple
    /// enemies can be running the same animation but be at different
    /// positions within it. This is why AnimationPlayer is a struct rather
    /// than a class: we have to allocate one for each on-screen enemy, so it is
    /// important that the memory overhead per instance is kept to a minimum.
    /// </summary>
    public struct BigAnimationPlayer
    {
        private BigAnimation animation;

        private int frameIndex;

        private float time;

        public BigAnimation Animation
        {
            get { return animation; }
        }

        public int FrameIndex
        {
            get { return frameIndex; }
        }

        public Vector2 Origin
        {
            get { return new Vector2(Animation.FrameWidth / 2.0f, Animation.FrameHeight / 2.0f); }
        }

        public void PlayAnimation(BigAnimation animation)
        {
            // If this animation is already running, do not restart it.
            if (Animation == animation)
                return;
            this.animation = animation;
            this.frameIndex = 0;
            this.time = 0.0f;
        }

        /// <summary>
        /// Advances the time position and draws the current frame of the animation.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects)
        {
            if (Animation != null)
            {
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;
                while (time > Animation.FrameTime)
                {
                    time -= Animation.FrameTime;

                    // Advance the frame index; looping or clamping as appropriate.
                    if (Animation.IsLooping)
                    {
                        frameIndex = (frameIndex + 1) % Animation.FrameCount;
                    }
                    else
                    {
                        frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
                    }
                }

                // Draw the current frame.
                spriteBatch.Draw(Animation.textures[frameIndex], position, null, Color.White,
                    0.0f, Origin, 1.0f, spriteEffects, 0.0f);

            }
        }

        /// <summary>
        /// Advances the time position and draws the current frame of the animation.
        /// </summary>
        public void DrawTint(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects, Color c)
        {
            if (Animation != null)
            {
                time += (float)gameTime.ElapsedGameTime.TotalSeconds;
                while (time > Animation.FrameTime)
                {
                    time -= Animation.FrameTime;

                    // Advance the frame index; looping or clamping as appropriate.
                    if (Animation.IsLooping)
                    {
                        frameIndex = (frameIndex + 1) % Animation.FrameCount;
                    }
                    else
                    {
                        frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
                    }
                }

                // Draw the current frame.
                spriteBatch.Draw(Animation.textures[frameIndex], position, null, c,
                    0.0f, Origin, 1.0f, spriteEffects, 0.0f);

            }
        }

        /// <summary>
        /// Advances the time position of the animation without drawing it.
        /// </summary>
        public void UpdateFrameNoDraw(GameTime gameTime)
        {
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            while (time > Animation.FrameTime)
            {
                time -= Animation.FrameTime;

                // Advance the frame index; looping or clamping as appropriate.
                if (Animation.IsLooping)
                {
                    frameIndex = (frameIndex + 1) % Animation.FrameCount;
                }
                else
                {
                    frameIndex = Math.Min(frameIndex + 1, Animation.FrameCount - 1);
                }
            }
        }

        /// <summary>
        /// Returns the collision rectangle for the current frame.
        /// </summary>
        public Rectangle getCollisionRectangle(int FrameIndex, bool flip)
        {
            return Animation.getCollisionRectangle(frameIndex, flip);
        }

        public Color[] getColorData(int FrameIndex, bool flip)
        {
            return Animation.getColorData(frameIndex, flip);
        }
    }
}
