/*
 * Runs the player's grappling hook. While the button is held, the hook flies out from a point 25
 * pixels above the player. When the line from that point meets level geometry above it and more
 * than 50 pixels to the side, the hook attaches and a precomputed pendulum path takes over the
 * player position. DoGrapple is called each frame with the player's position, velocity and launch
 * force passed by reference, and returns true only while swinging. Releasing the button after a
 * swing hands the last swing velocity back as Force1Vector. All grapple state lives in the one
 * public GrappleStruct.
 */
#region Using Statements
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
#endregion

namespace PlatformHack
{
    public class Grapple
    {
        /// <summary>
        /// Mode 0 means the hook is held or flying; mode 1 means it is attached and swinging.
        /// </summary>
        public GrappleStruct playerGrappleStruct;
        /// <summary>
        /// Gravity used by the pendulum simulation in setGrappleSwingCurve.
        /// </summary>
        private const float GravityAcceleration = 3500.0f;

        public Grapple(float ropeLen, float fireSpeed)
        {
            playerGrappleStruct = new GrappleStruct();
            playerGrappleStruct.mode = 0;
            playerGrappleStruct.RopeLength = ropeLen;
            playerGrappleStruct.fireSpeed = fireSpeed;
        }

        public bool DoGrapple(bool grapplePushed, GameTime gameTime, ref Vector2 position, ref Vector2 Force1Vector,
            ref Vector2 velocity, Level level, SpriteEffects flip)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;
            bool result = false;

            // The hook acts only once FireTimer has run down to zero or below.
            playerGrappleStruct.FireTimer -= gameTime.ElapsedGameTime;

            if (grapplePushed && playerGrappleStruct.FireTimer <= TimeSpan.Zero)
            {
                if (playerGrappleStruct.mode == 0)
                {
                    // A zero FireVector marks a fresh shot; the direction is chosen once and kept
                    // until release. With no aim input, the hook goes diagonally up: to the right
                    // when the sprite is flipped horizontally and to the left otherwise.
                    if (playerGrappleStruct.FireVector.X == 0 && playerGrappleStruct.FireVector.Y == 0)
                    {
                        if (playerGrappleStruct.aimVector.X == 0 && playerGrappleStruct.aimVector.Y == 0)
                        {
                            if (flip == SpriteEffects.FlipHorizontally)
                                playerGrappleStruct.FireVector = new Vector2(1, -1);
                            else
                                playerGrappleStruct.FireVector = new Vector2(-1, -1);
                        }
                        else
                        {
                            playerGrappleStruct.FireVector = new Vector2(playerGrappleStruct.aimVector.X, playerGrappleStruct.aimVector.Y);
                        }
                    }

                    // if distance is less than the rope length
                    if (Collision.getDistance(position, playerGrappleStruct.position) <= playerGrappleStruct.RopeLength)
                    {
                        // Adding velocity * elapsed carries the hook along with the player while
                        // it advances at fireSpeed.
                        playerGrappleStruct.position += playerGrappleStruct.FireVector *
                            (elapsed * playerGrappleStruct.fireSpeed) + (velocity * elapsed);
                    }
                    else
                    {
                        // Past the rope length, the hook is pinned at full reach. FireVector is
                        // not normalized, so (1,-1) with rope length 300 puts the hook at offset
                        // (300,-300) from the hand point, about 424 pixels away.
                        playerGrappleStruct.position = position + new Vector2(0, -25) + playerGrappleStruct.FireVector *
                            playerGrappleStruct.RopeLength;
                    }

                    // GrappleCollision may switch to mode 1. Because the next check is a separate
                    // if, the swing starts in the same call.
                    GrappleCollision(level, position, velocity);
                    result = false;
                }

                if (playerGrappleStruct.mode == 1)
                {
                    playerGrappleStruct.GrappleTimer = playerGrappleStruct.GrappleTimer + gameTime.ElapsedGameTime;

                    // The last X key time bounds the swing path at about 20 seconds; taking the
                    // timer modulo that value makes the path loop.
                    float grappleTimeLimit = playerGrappleStruct.swingCurve.XCurve.Keys[playerGrappleStruct.swingCurve.XCurve.Keys.Count - 1].Position;

                    float xCurve = playerGrappleStruct.swingCurve.XCurve.Evaluate((float)playerGrappleStruct.GrappleTimer.TotalSeconds % grappleTimeLimit);
                    float yCurve = playerGrappleStruct.swingCurve.YCurve.Evaluate((float)playerGrappleStruct.GrappleTimer.TotalSeconds % grappleTimeLimit);

                    // The step since the last frame becomes the launch velocity: moving 5 pixels
                    // in 1/60 s gives 5 * 60 * 20 = 6000.
                    playerGrappleStruct.launchVector = setSwingVelocity(new Vector2(xCurve, yCurve), position,
                        (float)gameTime.ElapsedGameTime.TotalSeconds);

                    playerGrappleStruct.LaunchTimer = TimeSpan.FromSeconds(1);
                    playerGrappleStruct.launchCurve = setLaunchCurveStruct(playerGrappleStruct.launchVector);

                    position.X = xCurve;
                    position.Y = yCurve;
                    result = true;
                }
            }
            else
            {
                // Letting go mid-swing applies the last launch velocity through Force1Vector. The
                // hook then returns to the hand point, and FireVector is cleared so the next press
                // picks a new direction.
                if (playerGrappleStruct.mode == 1)
                {
                    playerGrappleStruct.mode = 0;
                    Force1Vector = playerGrappleStruct.launchVector;
                }
                playerGrappleStruct.position = position + new Vector2(0, -25);
                playerGrappleStruct.FireVector = new Vector2(0, 0);
                result = false;
            }

            return result;
        }

        public void resetGrapple(Vector2 position)
        {
            playerGrappleStruct.mode = 0;
            playerGrappleStruct.position = position + new Vector2(0, -25);
            playerGrappleStruct.FireVector = new Vector2(0, 0);
        }

        /// <summary>
        /// Simulates a pendulum hanging from the anchor in steps of 0.1 s for 20 s and stores each
        /// point as X and Y curve keys. Angles are measured with Y pointing up, so hanging straight
        /// down is -π/2. At that angle sin(angle + π/2) is zero, and gravity gives no angular
        /// acceleration.
        /// </summary>
        private SwingCurveStruct setGrappleSwingCurve(Vector2 origin, Vector2 playerPosition, Vector2 initVelocity)
        {
            float ropeLen = (float)Math.Sqrt(Math.Pow(origin.X - playerPosition.X, 2) + Math.Pow(origin.Y - playerPosition.Y, 2));

            // set Angle of rope
            Vector2 ropeAngle = playerPosition - origin;
            ropeAngle.Normalize();
            ropeAngle = new Vector2(ropeAngle.X, ropeAngle.Y * -1);
            float Angle = (float)Math.Atan2(ropeAngle.Y, ropeAngle.X);

            // get initial velocity
            float initVel = getInitVelocity(ropeLen, origin, playerPosition, initVelocity);

            float accel = 0.0f;
            float currentVel = initVel;
            float currentAngle = Angle;

            SwingCurveStruct curveStruct = new SwingCurveStruct();
            curveStruct.XCurve = new Curve();
            curveStruct.YCurve = new Curve();

            // Setting up start curve position
            curveStruct = addCurvePosition(curveStruct, 0.0f, origin, ropeLen, currentAngle);

            for (float time = 0.0f; time < 20f; time += 0.1f)
            {
                accel = -(GravityAcceleration / ropeLen) *
                        (float)Math.Sin(currentAngle + ((float)Math.PI / 2));

                // Velocity is updated before the angle, so each step moves with the new velocity.
                currentVel += accel * 0.1f;

                currentAngle += currentVel * 0.1f;

                curveStruct = addCurvePosition(curveStruct, time + 0.1f, origin, ropeLen, currentAngle);
            }

            return curveStruct;
        }

        /// <summary>
        /// Turns the player's speed into an initial angular velocity with the law of cosines, on a
        /// triangle with two sides of rope length and the speed as the third: rope 100 and speed
        /// 100 give a cosine of 0.5, about 1.047. Speeds above twice the rope length make Acos
        /// return NaN, which becomes 0. Positive values swing toward +X, so leftward motion negates
        /// the result.
        /// </summary>
        private float getInitVelocity(float length, Vector2 origin, Vector2 playerPosition, Vector2 initVelocity)
        {
            float vec = (float)Math.Sqrt(initVelocity.X * initVelocity.X + initVelocity.Y * initVelocity.Y);

            float cosSide = (((length * length) + (length * length)) - (vec * vec)) / (2f * (length * length));
            float cosAngle = (float)Math.Acos(cosSide);
            if (float.IsNaN(cosAngle))
                cosAngle = 0;

            //check X direction
            if (initVelocity.X < 0)
                cosAngle *= -1;

            return cosAngle;
        }

        private SwingCurveStruct addCurvePosition(SwingCurveStruct curveStruct, float time, Vector2 origin, float length, float radians)
        {
            Vector2 position = getCurvePosition(origin, length, radians);

            curveStruct.XCurve.Keys.Add(new CurveKey(time, position.X));
            curveStruct.YCurve.Keys.Add(new CurveKey(time, position.Y));

            return curveStruct;
        }

        private Vector2 getCurvePosition(Vector2 origin, float length, float radians)
        {
            // Negating the sine term converts back to screen coordinates, where Y grows downward.
            return new Vector2((float)(origin.X + (length * Math.Cos(radians))),
                               (float)(origin.Y + ((length * (float)Math.Sin(radians)) * -1)));
        }

        private Vector2 setSwingVelocity(Vector2 position1, Vector2 position2, float timeDiff)
        {
            return ((position1 - position2) * (float)(1.0 / timeDiff)) * 20;
        }

        /// <summary>
        /// The launch force halves over the first four entries and the other nine stay zero: an X
        /// of 800 gives 800, 400, 200, 100, then zeros.
        /// </summary>
        public static SwingCurveStruct setLaunchCurveStruct(Vector2 launchVector)
        {
            SwingCurveStruct curveStruct = new SwingCurveStruct();
            float[] floatArray = new float[13];

            floatArray[0] = launchVector.X;
            floatArray[1] = launchVector.X / 2.0f;
            floatArray[2] = launchVector.X / 4.0f;
            floatArray[3] = launchVector.X / 8.0f;
            curveStruct.XCurve = Collision.getCurve(floatArray, true);

            floatArray = new float[13];
            floatArray[0] = launchVector.Y;
            floatArray[1] = launchVector.Y / 2.0f;
            floatArray[2] = launchVector.Y / 4.0f;
            floatArray[3] = launchVector.Y / 8.0f;
            curveStruct.YCurve = Collision.getCurve(floatArray, true);

            return curveStruct;
        }

        private void GrappleCollision(Level level, Vector2 position, Vector2 velocity)
        {
            Vector2 lineCollisionArea;

            // The line runs from the hand point to the hook. The hook attaches only when the hit
            // point is above the hand and more than 50 pixels to the side; otherwise it keeps
            // flying.
            if (Collision.getLineCollision(new Vector2(position.X, position.Y - 25),
                                          playerGrappleStruct.position, level, out lineCollisionArea))
            {
                // stop the grapple and set mode to grapple
                if (position.Y - 25 > lineCollisionArea.Y && Math.Abs(position.X - lineCollisionArea.X) > 50)
                {
                    playerGrappleStruct.position = lineCollisionArea;
                    playerGrappleStruct.mode = 1;
                    playerGrappleStruct.swingCurve = setGrappleSwingCurve(playerGrappleStruct.position,
                        new Vector2(position.X, position.Y - 25), velocity);

                    playerGrappleStruct.GrappleTimer = TimeSpan.FromSeconds(0);

                    level.game.gameAudio.playSound("PlayerGrapple");
                }
            }

            return;
        }
    }
}
