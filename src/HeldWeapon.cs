/*
 * Draws the weapon a player is holding, posed by per-animation curves over the animation's
 * progress. PlayAnimation is the entry point: when the animation, weapon type, loop flag or facing
 * differs from the last call, it resets the countdown timer, loads the weapon's textures and
 * centre origin, and rebuilds the rotation and X/Y offset curves, which are keyed from 0 to 100
 * percent. Each Draw call advances that timer and turns the elapsed fraction into a percentage. It
 * then evaluates the curves for an angle in degrees and a pixel offset from a point above the
 * player, and draws the normal or firing texture mirrored for facing. PlayAnimation must run
 * before Draw, since Draw needs the player, the curves and the timing it sets up.
 */
using System;

namespace PlatformHack
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Graphics;

    internal class HeldWeapon
    {
        /// <summary>
        /// The weapon currently shown; null until the first PlayAnimation, and compared by wepType
        /// to skip redundant reloads.
        /// </summary>
        private WeaponData wep;
        public PlayerAnimType animType;
        private bool animLoop;

        private Texture2D TestPixel;
        /// <summary>
        /// Time left in the current cycle; it counts down each Draw and is either refilled to
        /// animTime when looping or clamped at zero.
        /// </summary>
        private TimeSpan AnimTimer;
        /// <summary>
        /// Full length of the current animation in seconds, set by setAnimTimers and used as the
        /// divisor when computing progress.
        /// </summary>
        private float animTime;
        /// <summary>
        /// Aim vector read only when a Shoot animation rebuilds its rotation curve; screen Y grows
        /// downward, so a negative Y means aiming up.
        /// </summary>
        public Vector2 shootDirection;
        public Player p;

        public bool left;
        /// <summary>
        /// Pivot for rotation and placement, the centre of wepTexture; it keeps its old value when
        /// the new weapon has no texture.
        /// </summary>
        private Vector2 origin;

        /// <summary>
        /// Curves are keyed on percent of animation progress (0 to 100); rotation values are
        /// degrees and translation values are pixels.
        /// </summary>
        private Curve rotateCurveValue;
        private Curve transformXCurveValue;
        private Curve transformYCurveValue;
        private Texture2D wepTextureValue;
        private Texture2D shootTextureValue;

        public Curve rotateCurve
        {
            get { return rotateCurveValue; }
            set { rotateCurveValue = value; }
        }

        public Curve transformXCurve
        {
            get { return transformXCurveValue; }
            set { transformXCurveValue = value; }
        }

        public Curve transformYCurve
        {
            get { return transformYCurveValue; }
            set { transformYCurveValue = value; }
        }

        public Texture2D wepTexture
        {
            get { return wepTextureValue; }
            set { wepTextureValue = value; }
        }

        public Texture2D shootTexture
        {
            get { return shootTextureValue; }
            set { shootTextureValue = value; }
        }

        public virtual Vector2 Position
        {
            get
            {
                // Anchors the weapon 70 pixels above the player's position; the swing offsets from
                // getSwingTranslation are added on top of this.
                return p.Position + new Vector2(0, -70);
            }
        }

        public virtual Rectangle BoundingRectangle
        {
            get
            {
                // Uses the unswung anchor and wepTexture's size, so the box ignores the current
                // curve offset and rotation, and wepTexture must be set.
                int left = (int) Math.Round(Position.X-origin.X);
                int top = (int) Math.Round(Position.Y-origin.Y);

                return new Rectangle(left, top, this.wepTexture.Width, this.wepTexture.Height);
            }
        }

        public HeldWeapon()
        {
        }

        public void PlayAnimation(Player p, PlayerAnimType anim, WeaponData wep, bool animLoop, bool left)
        {
            // Skips the reset when nothing that drives the pose changed, so calling this every
            // frame does not restart the timer; only the player reference and facing are
            // refreshed. shootDirection is not compared, so a new aim alone does not rebuild the
            // Shoot curve, though setRotateCurve(float) can set an angle directly.
            if (this.wep != null && animType == anim && this.wep.wepType == wep.wepType &&
                this.animLoop == animLoop && this.left == left)
            {
this.p = p;
                this.left = left;

                return;


            }
            // The fields must be stored before setAnimTimers and LoadContent run, because those
            // read animType, wep and p.
            this.p = p;
            this.wep = wep;
            animType = anim;
            this.animLoop = animLoop;
            this.left = left;
            
            

            setAnimTimers();

            
            this.LoadContent();
        }

        private void LoadContent()
        {
            TestPixel = p.Level.game.TextureLoader.WhitePixelTexture;
            LoadWeaponTexture();

            if (this.wepTexture != null)
            {
                // Integer division is used here, so a 33x12 texture gets origin (16, 6).
                origin = new Vector2(this.wepTexture.Width/2, this.wepTexture.Height/2);
            }
            
            // Curves are built last because the Shoot case reads wep.wepType.
            SetCurves();
        }

        private void LoadWeaponTexture()
        {
            // Ranged types get both a held and a firing texture, while melee types set only
            // wepTexture and leave shootTexture as it was. A null wep replaces nothing.
            if (this.wep != null)
            {
                switch (this.wep.wepType)
                {
                    case WeaponTypes.auto:
                        this.wepTexture = LoadWepTexture("Rifle");
                        this.shootTexture = LoadWepTexture("RifleHeld");
                        break;
                    case WeaponTypes.shotgun:
                        this.wepTexture = LoadWepTexture("Shotgun");
                        this.shootTexture = LoadWepTexture("ShotgunHeld");
                        break;
                    case WeaponTypes.pistol:
                        this.wepTexture = LoadWepTexture("Pistol");
                        this.shootTexture = LoadWepTexture("PistolHeld");
                        break;
                    case WeaponTypes.axe:
                        this.wepTexture = LoadWepTexture("Axe");
                        break;
                    case WeaponTypes.sword:
                        this.wepTexture = LoadWepTexture("Sword");
                        break;
                    case WeaponTypes.chainsaw:
                        this.wepTexture = LoadWepTexture("Chainsaw");
                        break;
                    default:
                        this.wepTexture = null;
                        break;


                }
            }
        }

        private Texture2D LoadWepTexture(string name)
        {
            // Looks up name in the game's TextureLoader.WepTextureDic and returns that entry's
            // WepTexture1, so every name used above must exist there.
            return p.Level.game.TextureLoader.WepTextureDic[name].WepTexture1;
        }

        private void setAnimTimers()
        {
            // Animation types not listed here, such as None, keep the previous animTime. Attack
            // and Shoot last as long as the weapon's swingTime.
            switch (animType)
            {
                case PlayerAnimType.Celebrate:

                    animTime = 1.1f;
                    break;

                case PlayerAnimType.Die:

                    animTime = 1.2f;
                    break;

                case PlayerAnimType.Idle:

                    animTime = 0.1f;
                    break;

                case PlayerAnimType.Jump:

                    animTime = 1.1f;
                    break;

                case PlayerAnimType.Run:

                    animTime = 1f;
                    break;

                case PlayerAnimType.Hit:

                    animTime = 0.1f;
                    break;
                case PlayerAnimType.Attack:

                    animTime = wep.swingTime;
                    break;
                case PlayerAnimType.Shoot:

                    animTime = wep.swingTime;
                    break;
            }

            AnimTimer = TimeSpan.FromSeconds(animTime);
        }


        private void SetCurves()
        {
            setRotateCurve();
            setTransformCurve();
        }

        private void setRotateCurve()
        {
            // Cases that assign a Helper.getCurve result replace this fresh curve; Shoot with a
            // non-ranged weapon leaves it without keys.
            rotateCurve = new Curve();

            switch (this.animType)
            {


                case PlayerAnimType.Celebrate:

                    // The weapon tilts to 45 degrees by 65 percent and to 75 degrees by 95
                    // percent, then snaps back to 0 at the end.
                    rotateCurve.Keys.Add(new CurveKey(0, 0));
                    rotateCurve.Keys.Add(new CurveKey(65, 45));
                    rotateCurve.Keys.Add(new CurveKey(95, 75));
                    rotateCurve.Keys.Add(new CurveKey(100, 0));

                    break;

                case PlayerAnimType.Die:

                    rotateCurve = Helper.getCurve(new[] {0f, 0, 45, 45, 40, 35, 20, 10, 0, 0, 0, 0, 0}, false);

                    break;

                case PlayerAnimType.Idle:

                    rotateCurve.Keys.Add(new CurveKey(0, -45));
                    rotateCurve.Keys.Add(new CurveKey(100, -45));

                    break;

                case PlayerAnimType.Jump:

                    rotateCurve = Helper.getCurve(new[] {-10f}, false);

                    break;

                case PlayerAnimType.Run:

                    rotateCurve = Helper.getCurve(new[] {10f}, false);

                    break;

                case PlayerAnimType.Hit:

                    rotateCurve.Keys.Add(new CurveKey(0, -25));
                    rotateCurve.Keys.Add(new CurveKey(100, -25));

                    break;
                case PlayerAnimType.Shoot:

                    if (wep.wepType == WeaponTypes.shotgun || wep.wepType == WeaponTypes.auto ||
                        wep.wepType == WeaponTypes.pistol)
                    {
                        // Converts the aim to degrees and negates it so that upward aim is
                        // positive. For example, aim (-1, -1) gives atan2 of -135 degrees, which
                        // is negated to 135; that is over 90, so it becomes 45. Aim (1, -1) gives
                        // 45 directly.
                        float rot = (float)Math.Atan2(this.shootDirection.Y, this.shootDirection.X);

                        rot = (float)((180 / Math.PI) * rot * -1);
                        if (rot > 90)
                            rot -= 90;

                        rotateCurve = Helper.getCurve(new[]{rot }, false);

                    }

                    break;


            }
        }

        private void setTransformCurve()
        {
            // Fresh curves are assigned up front, so Shoot and any unlisted animation get empty
            // curves rather than those of the previous animation.
            transformXCurve = new Curve();
            transformYCurve = new Curve();
            switch (this.animType)
            {


                case PlayerAnimType.Celebrate:

                    transformXCurve.Keys.Add(new CurveKey(0, 0));
                    transformXCurve.Keys.Add(new CurveKey(100, 0));

                    transformYCurve.Keys.Add(new CurveKey(0, 0));
                    transformYCurve.Keys.Add(new CurveKey(50, 0));
                    // Negative Y moves up on screen, so the weapon rises 40 pixels between 50 and
                    // 75 percent and drops back at the end.
                    transformYCurve.Keys.Add(new CurveKey(75, -40));
                    transformYCurve.Keys.Add(new CurveKey(95, -40));
                    transformYCurve.Keys.Add(new CurveKey(100, 0));
                    break;

                case PlayerAnimType.Die:

                    transformXCurve = Helper.getCurve(new[]{-14f, -14f, 8, 4, 4, -4, -4, -4, -4, -4, -4, -4, -4, -4}, false);
                    transformYCurve = Helper.getCurve(new[] { 15f, 15f, 6, -5, -5, 26, 46, 54, 54, 54, 54, 54, 54, 54 }, false);
                    

                    break;

                case PlayerAnimType.Idle:

                    // Idle holds a fixed offset of 20 pixels forward and 14 pixels down for the
                    // whole cycle.
                    transformXCurve.Keys.Add(new CurveKey(0, 20));
                    transformXCurve.Keys.Add(new CurveKey(100, 20));

                    transformYCurve.Keys.Add(new CurveKey(0, 14));
                    transformYCurve.Keys.Add(new CurveKey(100, 14));
                    break;

                case PlayerAnimType.Jump:

                    transformXCurve = Helper.getCurve(new[] { 0f }, false);
                    transformYCurve = Helper.getCurve(new[] { 23f }, false);
                    break;

                case PlayerAnimType.Run:

                    transformXCurve = Helper.getCurve(new[] { 0f }, false);
                    transformYCurve = Helper.getCurve(new[] { 15f }, false);
                    break;

                case PlayerAnimType.Hit:
                    transformXCurve.Keys.Add(new CurveKey(0, 0));
                    transformXCurve.Keys.Add(new CurveKey(100, 0));

                    transformYCurve.Keys.Add(new CurveKey(0, 0));
                    transformYCurve.Keys.Add(new CurveKey(100, 0));
                    break;
                case PlayerAnimType.Shoot:

                    if (wep.wepType == WeaponTypes.shotgun || wep.wepType == WeaponTypes.auto ||
                        wep.wepType == WeaponTypes.pistol)
                    {
                    }

                    break;

            }
        }

        private float getSwingRotation()
        {
            // Progress in percent is elapsed time over total time: with animTime 0.5 and 0.125
            // seconds left, (0.5 - 0.125) / 0.5 * 100 = 75. The curve value in degrees is then
            // converted to radians for SpriteBatch.
            float animationdone = ((animTime - (float)AnimTimer.TotalSeconds) / animTime)*100;
            float currentSwing = rotateCurve.Evaluate(animationdone);

            return (float)(currentSwing * (Math.PI / 180.0));
        }

        private Vector2 getSwingTranslation()
        {
            float animationdone = ((animTime - (float)AnimTimer.TotalSeconds) / animTime) * 100;
            // Offsets are rounded to whole pixels. X is mirrored when facing left, while Y is
            // applied the same way for both facings. For example, Idle with Position (100, 230)
            // gives (120, 244) facing right and (80, 244) facing left.
            int x = (int)Math.Round(transformXCurve.Evaluate(animationdone));
            int y = (int) Math.Round(transformYCurve.Evaluate(animationdone));

            if (left)
            {
                
                return new Vector2(Position.X - x, Position.Y + y);
            }

            return new Vector2(Position.X + x, Position.Y + y);


        }

        public void setRotateCurve(float r)
        {
            // Replaces the rotation curve with a single constant angle in degrees, for callers
            // that set the aim directly.
            rotateCurve = Helper.getCurve(new[]{r}, false);
        }
        public virtual void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The timer is advanced before drawing, so even the first Draw shows a little
            // progress.
            AnimTimer -= gameTime.ElapsedGameTime;
            
            if (AnimTimer <= TimeSpan.Zero)
            {
                // A looping animation restarts at full length and discards any overshoot. A
                // one-shot clamps at zero, so progress stays at 100 and the last pose holds.
                if (animLoop)
                {
                    AnimTimer = TimeSpan.FromSeconds(animTime);
                }
                else
                {
                    AnimTimer = TimeSpan.Zero;
                }
            }
                
            
            

            // Attack and None draw nothing here.
            if ((this.wepTexture != null || this.shootTexture != null) &&
                this.animType != PlayerAnimType.Attack && this.animType != PlayerAnimType.None)
            {
                
                SpriteEffects flip;
                float swingRotation;
                Vector2 t;
                    
                
                // Facing left draws the art unflipped and uses the curve angle as it is. Facing
                // right mirrors the sprite and negates the angle so the swing is mirrored too.
                if (left)
                {
                    flip = SpriteEffects.None;
                    swingRotation = getSwingRotation();
                    t = getSwingTranslation();
                }
                else
                {
                    flip = SpriteEffects.FlipHorizontally;
                    swingRotation = getSwingRotation() * -1;
                    t = getSwingTranslation();
                    
                }
                    

                



                // Shoot uses the firing texture and all other animations use the held texture;
                // both pivot on the origin computed from wepTexture.
                if (this.animType == PlayerAnimType.Shoot)
                {
                    spriteBatch.Draw(this.shootTexture, t, null, Color.White,
                    swingRotation, origin, 1.0f, flip, 0.0f);
                }
                else
                {
                    spriteBatch.Draw(this.wepTexture, t, null, Color.White,
                        swingRotation, origin, 1.0f, flip, 0.0f);
                }
                
                


            }
            
            
        }
    }
}
