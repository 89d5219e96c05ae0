/*
 * Base for every screen the screen manager stacks: it keeps a fade position running from 1 (fully
 * off) to 0 (fully on), and each update derives a ScreenState from it. Update checks whether the
 * screen is exiting, covered or uncovered, and moves the fade in the matching direction through
 * UpdateTransition. When an exiting screen finishes fading, it removes itself through
 * ScreenManager. ExitScreen either removes the screen at once or sets IsExiting, so that later
 * updates fade it out first; subclasses must keep calling the base Update for any fade to advance.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Audio;
#endregion


namespace PlatformHack
{   
    public abstract class GameScreen
    {
        /// <summary>
        /// Not assigned here; subclasses such as MenuScreen set it in their constructor, and
        /// ExitScreen reads it when the screen is a PauseMenuScreen.
        /// </summary>
        public PlatformerGame game;
        #region Properties

        private bool isPopup = false;
        public bool IsPopup
        {
            get { return isPopup; }
            protected set { isPopup = value; }
        }


        private TimeSpan transitionOnTime = TimeSpan.Zero;
        public TimeSpan TransitionOnTime
        {
            get { return transitionOnTime; }
            protected set { transitionOnTime = value; }
        }


        private TimeSpan transitionOffTime = TimeSpan.Zero;
        public TimeSpan TransitionOffTime
        {
            get { return transitionOffTime; }
            protected set { transitionOffTime = value; }
        }

       
        /// <summary>
        /// Starts at 1, so a new screen begins fully off and fades in; 0 means fully on.
        /// </summary>
        float transitionPosition = 1;
        public float TransitionPosition
        {
            get { return transitionPosition; }
            protected set { transitionPosition = value; }
        }

        public byte TransitionAlpha
        {
            // Turns the fade position into an opacity: position 0 gives 255, 1 gives 0, and 0.5
            // gives 255 - 127.5, truncated to 127.
            get { return (byte)(255 - TransitionPosition * 255); }
        }

        private ScreenState screenState = ScreenState.TransitionOn;
        public ScreenState ScreenState
        {
            get { return screenState; }
            protected set { screenState = value; }
        }

        
        private bool isExiting = false;
        public bool IsExiting
        {
            get { return isExiting; }
            protected internal set { isExiting = value; }
        }

        
        private bool otherScreenHasFocus;

        public bool IsActive
        {
            get
            {
                // A screen that is still fading in already counts as active, so it takes input and
                // shows its selection before the fade ends.
                return !otherScreenHasFocus &&
                       (screenState == ScreenState.TransitionOn ||
                        screenState == ScreenState.Active);
            }
        }
        
        private ScreenManager screenManager;
        public ScreenManager ScreenManager
        {
            get { return screenManager; }
            internal set { screenManager = value; }
        }

        private PlayerIndex? controllingPlayer;
        public PlayerIndex? ControllingPlayer
        {
            get { return controllingPlayer; }
            internal set { controllingPlayer = value; }
        }

        #endregion

        #region Abstract Methods

        public virtual void LoadContent() { }

        public virtual void UnloadContent() { }

        public virtual void Update(GameTime gameTime, bool otherScreenHasFocus,
                                                      bool coveredByOtherScreen)
        {
            this.otherScreenHasFocus = otherScreenHasFocus;

            if (isExiting)
            {
                screenState = ScreenState.TransitionOff;

                // UpdateTransition returns false only once the position has reached 1, so removal
                // happens after the fade-out has fully run.
                if (!UpdateTransition(gameTime, transitionOffTime, 1))
                    ScreenManager.RemoveScreen(this);
            }
            else if (coveredByOtherScreen)
            {
                // A covered screen fades toward off and settles in Hidden; it is not removed.
                if (UpdateTransition(gameTime, transitionOffTime, 1))
                    screenState = ScreenState.TransitionOff;
                else
                    screenState = ScreenState.Hidden;
            }
            else
            {
                if (UpdateTransition(gameTime, transitionOnTime, -1))
                    screenState = ScreenState.TransitionOn;
                else
                    screenState = ScreenState.Active;
            }
        }

        bool UpdateTransition(GameTime gameTime, TimeSpan time, int direction)
        {
            float transitionDelta;

            // A zero duration covers the whole range in one step, so a screen with no transition
            // time changes state on its first update.
            if (time == TimeSpan.Zero)
                transitionDelta = 1;
            else
                transitionDelta = (float)(gameTime.ElapsedGameTime.TotalMilliseconds /
                                          time.TotalMilliseconds);

            // Each frame moves the position by the fraction of the fade it covers: with 0.5
            // seconds and a 16.7 ms frame that is about 0.033, so a fade takes about 30 frames.
            transitionPosition += transitionDelta * direction;

            if (((direction < 0) && (transitionPosition <= 0)) ||
                ((direction > 0) && (transitionPosition >= 1)))
            {
                // Clamping drops any overshoot, so the next fade starts exactly from 0 or 1.
                transitionPosition = MathHelper.Clamp(transitionPosition, 0, 1);
                return false;
            }

            return true;
        }

        public virtual void HandleInput(InputState input) { }

        public virtual void Draw(GameTime gameTime) { }

        #endregion

        #region Public Methods
        /// <summary>
        /// called when the screen is exited; for menus mostly
        /// </summary>
        public void ExitScreen()
        {
            // Closing a pause menu also puts the game back into Play and restarts the menu close
            // timer from MenuCloseTime.
            if (this is PauseMenuScreen)
            {
                game.gameState = GameState.Play;
                game.MenuCloseTimer = TimeSpan.FromSeconds(game.MenuCloseTime);
            }
            if (TransitionOffTime == TimeSpan.Zero)
            {
                ScreenManager.RemoveScreen(this);
            }
            else
            {
                // Update sees this flag, forces TransitionOff, and removes the screen once the
                // fade ends.
                isExiting = true;
            }
        }

        public void ExitAllScreens()
        {
            GameScreen[] screens = ScreenManager.GetScreens();
            foreach (GameScreen screen in screens)
            {
                // Gameplay and loading screens stay; every other screen, including the one calling
                // this, is removed.
                if (!(screen is GameplayScreen) &&
                    !(screen is LoadingScreen))
                {
                    screenManager.RemoveScreen(screen);
                }
            }
        }
        #endregion
    }
}
