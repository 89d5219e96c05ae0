/*
 * Shows a scripted conversation as a popup: the constructor shows the first GameScriptItem, each
 * select press moves to the next, and after the last one, or on cancel, the screen closes. Closing
 * goes through ExitScreen(PlayerIndex). That method either returns the game to play and spawns a
 * scripted level exit for nextLvl, or, when nextLvl is 999, pushes an end-game choice box whose
 * two answers call KissHer or KillHer. Draw lays out a fixed 800x300 panel with the speaker's
 * portrait on the left or right, depending on the current item's isLeft flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;

namespace PlatformHack
{
    /// <summary>
    /// Used for script conversations, along with the MessageBoxScreen screen
    /// </summary>
    class ScriptWindowScreen : GameScreen
    {
        /// <summary>
        /// Conversation lines, shown in list order; only the message and isLeft of each item are
        /// read.
        /// </summary>
        List<GameScriptItem> script;
        /// <summary>
        /// Text of the item currently shown. It stays null if the script is empty, since the
        /// constructor only fills it when there is at least one item.
        /// </summary>
        string displayText;
        Texture2D LeftPic;
        Texture2D RightPic;
        /// <summary>
        /// Copied from the current item. True draws LeftPic with the text to its right; false draws
        /// RightPic with the text to its left.
        /// </summary>
        bool isLeft;

        #region Events

        /// <summary>
        /// Passed to spawnScriptedLevelExit when the conversation ends; the value 999 opens the
        /// end-game choice instead.
        /// </summary>
        int nextLvl;

        /// <summary>
        /// Event raised when the menu entry is selected.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Accepted;

        /// <summary>
        /// Event raised when the menu entry is canceled.
        /// </summary>
        public event EventHandler<PlayerIndexEventArgs> Cancelled;

        #endregion

        /// <summary>
        /// Index of the next item to show, so once anything is shown it is one past the item in
        /// displayText. The field initializer sets it to 0 before the constructor body runs.
        /// </summary>
        int  messageCount = 0;
        public ScriptWindowScreen(List<GameScriptItem> script, Texture2D LeftPic, Texture2D RightPic, PlatformerGame game, int nextLvl)
            : this(script, LeftPic, RightPic, false, game, nextLvl)
        {
            
        }

        /// <summary>
        /// Shows the first item at once and sets messageCount to 1, so the first select press moves
        /// to the second item. With an empty script nothing is shown, and the first select closes
        /// the screen.
        /// </summary>
        public ScriptWindowScreen(List<GameScriptItem> script, Texture2D LeftPic, Texture2D RightPic, bool includeUsageText, PlatformerGame game, int nextLvl)
        {
            this.script = script;
            this.LeftPic = LeftPic;
            this.RightPic = RightPic;
            this.nextLvl = nextLvl;
            if (messageCount < script.Count)
            {
                displayText = script[messageCount].message;
                isLeft = script[messageCount].isLeft;
                messageCount++;
            }
            IsPopup = true;
            TransitionOnTime = TimeSpan.FromSeconds(0.2);
            TransitionOffTime = TimeSpan.FromSeconds(0.2);

            
            
            this.game = game;
        }

        public override void LoadContent()
        {
            ContentManager content = ScreenManager.Game.Content;
            
        }

        /// <summary>
        /// Accepted fires on every select press, not only the last one, before the next line is
        /// loaded. With three items the screen shows item 0, then 1, then 2, and the third press
        /// exits. Cancel skips the rest but still goes through ExitScreen(PlayerIndex), so skipping
        /// triggers the same level exit or end-game choice as finishing.
        /// </summary>
        public override void HandleInput(InputState input)
        {
            PlayerIndex playerIndex;
            if (input.IsMenuSelect(ControllingPlayer, out playerIndex))
            {
                if (Accepted != null)
                    Accepted(this, new PlayerIndexEventArgs(playerIndex));
                if (messageCount < script.Count)
                {
                    displayText = script[messageCount].message;
                    isLeft = script[messageCount].isLeft;
                    messageCount++;
                }
                else
                {
                    ExitScreen(playerIndex);
                }
            }
            else if (input.IsMenuCancel(ControllingPlayer, out playerIndex))
            {
                if (Cancelled != null)
                    Cancelled(this, new PlayerIndexEventArgs(playerIndex));
                ExitScreen(playerIndex);
            }
        }

        /// <summary>
        /// Runs the end-of-conversation action, then removes this screen through the base
        /// ExitScreen. When game is null, only the screen is closed.
        /// </summary>
        public void ExitScreen(PlayerIndex playerIndex)
        {
            if (game != null)
            {
                if (nextLvl == 999)
                {
                    // The end-game box is added on top before this screen exits; its Accepted goes
                    // to KissHer and its Cancelled goes to KillHer.
                    EndGameMessageBoxScreen confirmEndGameMessageBox = new EndGameMessageBoxScreen(game.thisSaveGameData.charName + " - How do you end it?");
                    confirmEndGameMessageBox.Accepted += KissHer;
                    confirmEndGameMessageBox.Cancelled += KillHer;
                    ScreenManager.AddScreen(confirmEndGameMessageBox, playerIndex);
                }
                else
                {
                    game.gameState = GameState.Play;
                    // Resets the game's menu close timer from MenuCloseTime before the level
                    // spawns the exit for nextLvl.
                    game.MenuCloseTimer = TimeSpan.FromSeconds(game.MenuCloseTime);
                    game.currentLevel.spawnScriptedLevelExit(nextLvl);
                }
            }
            ExitScreen();
        }

        /// <summary>
        /// Accept handler of the end-game box: returns to play and has the current level run
        /// EndGameKissHer.
        /// </summary>
        public void KissHer(object sender, PlayerIndexEventArgs e)
        {
            game.gameState = GameState.Play;
            game.currentLevel.EndGameKissHer();
        }

        /// <summary>
        /// Cancel handler of the end-game box: returns to play and has the current level run
        /// EndGameKillHer.
        /// </summary>
        public void KillHer(object sender, PlayerIndexEventArgs e)
        {
            game.gameState = GameState.Play;
            game.currentLevel.EndGameKillHer();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch spriteBatch = ScreenManager.SpriteBatch;
            SpriteFont font = ScreenManager.Font;
            Viewport viewport = ScreenManager.GraphicsDevice.Viewport;
            Vector2 viewPortSize = new Vector2(viewport.Width, viewport.Height);

            Vector2 textSize = font.MeasureString(displayText);
            Vector2 textPosition = (viewPortSize - textSize) / 2;

            // The panel is 800x300 and centred on the viewport; for a 1280x720 viewport its
            // top-left is (240, 210). Every other rectangle is an offset from it.
            Rectangle outerRec = new Rectangle(viewport.Bounds.Center.X - 400, viewport.Bounds.Center.Y - 150, 800, 300);
            // Text area for a left portrait: it starts 200 px in, just right of the 200 px
            // portrait drawn at the panel's left edge.
            Rectangle innerRec = new Rectangle(outerRec.X + 200, outerRec.Y + 50, 550, 250);
            Rectangle leftPicRec = new Rectangle(outerRec.X, outerRec.Y + 50, 200, 200);
            // Text area for a right portrait: it runs from X+50 to X+600, which is where the right
            // portrait begins.
            Rectangle leftmsgRec = new Rectangle(outerRec.X + 50, outerRec.Y + 50, 550, 250);
            Rectangle rightPicRec = new Rectangle(outerRec.X + 600, outerRec.Y + 50, 200, 200);

            Rectangle backgroundDim = new Rectangle((int)textPosition.X - 32, (int)textPosition.Y - 16, (int)textSize.X + 64, (int)textSize.Y + 32

                );
            Color UseColor = new Color(255, 255, 255, (int)TransitionAlpha);
            Color UseColor2 = new Color(127, 127, 127, 127);
            spriteBatch.Begin();
            spriteBatch.Draw(game.TextureLoader.HUDTextures.ScriptPopupBG, outerRec, Color.White);

            Vector2 origin = new Vector2(LeftPic.Width / 2, LeftPic.Height / 2);
            if (isLeft)
            {
                spriteBatch.Draw(LeftPic, leftPicRec, null, Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0f);
                viewPortSize = new Vector2(innerRec.Width, innerRec.Height);
                textPosition = new Vector2(innerRec.X, innerRec.Y);

                // Wraps the line to the text area's width, drawn in black over the panel
                // background.
                DrawPrimitives.DrawStringWordWrap(spriteBatch, font, displayText, textPosition, Color.Black, innerRec.Width
                    );
                DrawButtons(spriteBatch, outerRec);
            }
            else
            {
                spriteBatch.Draw(RightPic, rightPicRec, null, Color.White, 0, new Vector2(0, 0), SpriteEffects.None, 0f);
                viewPortSize = new Vector2(leftmsgRec.Width, leftmsgRec.Height);
                textPosition = new Vector2(leftmsgRec.X, leftmsgRec.Y);

                DrawPrimitives.DrawStringWordWrap(spriteBatch, font, displayText, textPosition, Color.Black, leftmsgRec.Width);
                DrawButtons(spriteBatch, outerRec);
            }
            spriteBatch.End();
        }

        /// <summary>
        /// Draws the A/Continue and B/Skip hints in a row 200 px below the panel top. These match
        /// the select and cancel handling in HandleInput.
        /// </summary>
        private void DrawButtons(SpriteBatch spriteBatch, Rectangle outerRec)
        {
            spriteBatch.Draw(ScreenManager.AButton, new Vector2(outerRec.X + 250, outerRec.Y + 200), Color.White);
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Continue", new Vector2(outerRec.X + 300, outerRec.Y + 200), Color.Black, Color.White, new Vector2(0, 0), 1f);
            spriteBatch.Draw(ScreenManager.BButton, new Vector2(outerRec.X + 450, outerRec.Y + 200), Color.White);
            DrawPrimitives.DrawShadowedString(spriteBatch, ScreenManager.MediumGothic, "Skip", new Vector2(outerRec.X + 500, outerRec.Y + 200), Color.Black, Color.White, new Vector2(0, 0), 1f);
        }
    }
}
