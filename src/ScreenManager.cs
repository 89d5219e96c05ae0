/*
 * A game component that owns a stack of GameScreen objects and the shared fonts, textures and
 * SpriteBatch they draw with. Each frame Update reads input once and walks the stack from top to
 * bottom, giving input only to the topmost screen that is active or transitioning on and telling
 * lower screens whether a full screen covers them; Draw then paints the visible screens from
 * bottom to top. Screens join through AddScreen and leave through RemoveScreen, which load or
 * unload their content once the graphics device is ready.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    public class ScreenManager : DrawableGameComponent
    {
        #region Fields

        /// <summary>
        /// Master stack in draw order: index 0 is the bottom screen and the last entry is the top.
        /// </summary>
        private List<GameScreen> screens = new List<GameScreen>();
        /// <summary>
        /// Kept between frames to avoid allocating; emptied and refilled at the start of every
        /// Update.
        /// </summary>
        private List<GameScreen> screensToUpdate = new List<GameScreen>();

        private InputState input = new InputState();

        private SpriteBatch spriteBatch;
        public SpriteFont font;
        public SpriteFont HugeSteampunk;
        public SpriteFont LargeSteampunk;
        public SpriteFont MediumGothic;
        public SpriteFont SmallGothic;


        private Texture2D blankTexture;
        public Texture2D whitePixel;

        public Texture2D AButton;
        public Texture2D BButton;
        public Texture2D XButton;

        public PlatformerGame game;
        /// <summary>
        /// True only after base initialization; before that, content for added screens is loaded by
        /// LoadContent instead of AddScreen.
        /// </summary>
        private bool isInitialized;
      

        private bool traceEnabled;

        #endregion

        #region Properties


        /// <summary>
        /// A default SpriteBatch shared by all the screens. This saves
        /// each screen having to bother creating their own local instance.
        /// </summary>
        public SpriteBatch SpriteBatch
        {
            get { return spriteBatch; }
        }


        /// <summary>
        /// A default font shared by all the screens. This saves
        /// each screen having to bother loading their own local copy.
        /// </summary>
        public SpriteFont Font
        {
            get { return font; }
        }


        public bool TraceEnabled
        {
            get { return traceEnabled; }
            set { traceEnabled = value; }
        }


        #endregion

        #region Initialization

        public ScreenManager(PlatformerGame game)
            : base(game)
        {
          

            this.game = game;
        }


        /// <summary>
        /// Initializes the screen manager component.
        /// </summary>
        public override void Initialize()
        {
            // DrawableGameComponent.Initialize calls LoadContent, so screens already in the list
            // load their content there before the flag is set.
            base.Initialize();

            isInitialized = true;
        }


        /// <summary>
        /// Load your graphics content.
        /// </summary>
        protected override void LoadContent()
        {
            // Load content belonging to the screen manager.
            ContentManager content = Game.Content;

            spriteBatch = new SpriteBatch(GraphicsDevice);
            font = content.Load<SpriteFont>("Fonts/SteampunkLarge");
            HugeSteampunk = content.Load<SpriteFont>("Fonts/SteampunkHuge");
            LargeSteampunk = content.Load<SpriteFont>("Fonts/SteampunkLarge");
            MediumGothic = content.Load<SpriteFont>("Fonts/HudMid");
            SmallGothic = content.Load<SpriteFont>("Fonts/Hud");
            blankTexture = content.Load<Texture2D>("Menu/blank");
            whitePixel = content.Load<Texture2D>("Test/WhitePixel");
           
            AButton = content.Load<Texture2D>("Menu/AButtonBig");
            BButton = content.Load<Texture2D>("Menu/BButtonBig");
            XButton = content.Load<Texture2D>("Menu/XButtonBig");

            // Tell each of the screens to load their content.
            foreach (GameScreen screen in screens)
            {
                screen.LoadContent();
            }
        }


        /// <summary>
        /// Unload your graphics content.
        /// </summary>
        protected override void UnloadContent()
        {
            // Tell each of the screens to unload their content.
            foreach (GameScreen screen in screens)
            {
                screen.UnloadContent();
            }
        }


        #endregion

        #region Update and Draw


        /// <summary>
        /// Allows each screen to run logic.
        /// </summary>
        public override void Update(GameTime gameTime)
        {
          
            // Read the keyboard and gamepad.
            input.Update();

            // Make a copy of the master screen list, to avoid confusion if
            // the process of updating one screen adds or removes others.
            screensToUpdate.Clear();

            foreach (GameScreen screen in screens)
                screensToUpdate.Add(screen);

            // When the game window is not active this starts true, so no screen receives input
            // this frame.
            bool otherScreenHasFocus = !Game.IsActive;
            bool coveredByOtherScreen = false;

            // Loop as long as there are screens waiting to be updated.
            while (screensToUpdate.Count > 0)
            {
                // Pop the topmost screen off the waiting list.
                GameScreen screen = screensToUpdate[screensToUpdate.Count - 1];

                screensToUpdate.RemoveAt(screensToUpdate.Count - 1);

                // Update the screen.
                screen.Update(gameTime, otherScreenHasFocus, coveredByOtherScreen);

                // Only screens that are active or transitioning on can take input or cover others;
                // a screen transitioning off does neither. With gameplay below a pause popup, the
                // popup updates first and takes input, but as a popup it leaves
                // coveredByOtherScreen false, so gameplay updates uncovered and without focus.
                if (screen.ScreenState == ScreenState.TransitionOn ||
                    screen.ScreenState == ScreenState.Active)
                {
                    // If this is the first active screen we came across,
                    // give it a chance to handle input.
                    if (!otherScreenHasFocus)
                    {
                        screen.HandleInput(input);

                        otherScreenHasFocus = true;
                    }

                    // If this is an active non-popup, inform any subsequent
                    // screens that they are covered by it.
                    if (!screen.IsPopup)
                        coveredByOtherScreen = true;
                }
            }

        }


        /// <summary>
        /// Tells each screen to draw itself.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
          

            // Later entries draw over earlier ones; Hidden screens are skipped here but still
            // updated.
            foreach (GameScreen screen in screens)
            {
                if (screen.ScreenState == ScreenState.Hidden)
                    continue;

                screen.Draw(gameTime);
                
            }
        }


        #endregion

        #region Public Methods


        /// <summary>
        /// Adds a new screen to the screen manager.
        /// </summary>
        public void AddScreen(GameScreen screen, PlayerIndex? controllingPlayer)
        {
            screen.ControllingPlayer = controllingPlayer;
            screen.ScreenManager = this;
            // Reset so a screen object added again after exiting is not still marked as exiting.
            screen.IsExiting = false;

            // If we have a graphics device, tell the screen to load content.
            if (isInitialized)
            {
                // Screens added before Initialize instead get their content from this component's
                // LoadContent.
                screen.LoadContent();
            }

            screens.Add(screen);

          
        }


        /// <summary>
        /// Removes a screen from the screen manager. You should normally
        /// use GameScreen.ExitScreen instead of calling this directly, so
        /// the screen can gradually transition off rather than just being
        /// instantly removed.
        /// </summary>
        public void RemoveScreen(GameScreen screen)
        {
            // If we have a graphics device, tell the screen to unload content.
            if (isInitialized)
            {
                screen.UnloadContent();
            }

            screens.Remove(screen);
            // Also dropped from the working copy, so a screen removed during Update is not updated
            // later in the same pass.
            screensToUpdate.Remove(screen);
        }


        /// <summary>
        /// Expose an array holding all the screens. We return a copy rather
        /// than the real master list, because screens should only ever be added
        /// or removed using the AddScreen and RemoveScreen methods.
        /// </summary>
        public GameScreen[] GetScreens()
        {
            return screens.ToArray();
        }


        /// <summary>
        /// Helper draws a translucent black fullscreen sprite, used for fading
        /// screens in and out, and for darkening the background behind popups.
        /// </summary>
        public void FadeBackBufferToBlack(int alpha)
        {
            // Opens and closes its own Begin and End on the shared SpriteBatch, so it must not be
            // called while that batch is already between Begin and End; alpha is cast to byte, so
            // 0 to 255 runs from clear to opaque black, e.g. 128 is about half dark.
            Viewport viewport = GraphicsDevice.Viewport;

            spriteBatch.Begin();

            spriteBatch.Draw(blankTexture,
                             new Rectangle(0, 0, viewport.Width, viewport.Height),
                             new Color(0, 0, 0, alpha));
            spriteBatch.End();
        }

        #endregion
    }
}
