/*
 * Builds a level list menu in which every level entry shares one handler. That handler reads the
 * level number from the chosen entry's own label, starts a loading screen for gameplay and hands
 * the number to the game. A Back entry leaves through the base menu's cancel handling.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace PlatformHack
{
    internal class LoadLevelScreen : MenuScreen
    {
        public LoadLevelScreen(PlatformerGame game) : base("Select Level", game)
        {
            //Create entries for each level
            MenuEntry level1          = new MenuEntry("1 - Into the Woods");
            MenuEntry level2          = new MenuEntry("2 - Bandit Forest I");
            MenuEntry level3          = new MenuEntry("3 - Bandit Forest II");
            MenuEntry level4          = new MenuEntry("4 - Bandit Lord");
            MenuEntry level5          = new MenuEntry("5 - Arachnid Forest I");
            MenuEntry level6          = new MenuEntry("6 - Arachnid Forest II");
            MenuEntry level7      = new MenuEntry("7 - Learn to Swing");
            MenuEntry level8       = new MenuEntry("8 - Deeper into the Web");
            MenuEntry level9         = new MenuEntry("9 - Queen of Spiders");
            MenuEntry back            = new MenuEntry("Back");
            //Add methods to be called on entry of level.
            level1.Selected          += TestLevelSelected;
            level2.Selected          += TestLevelSelected;
            level3.Selected          += TestLevelSelected;
            level4.Selected          += TestLevelSelected;
            level5.Selected          += TestLevelSelected;
            level6.Selected          += TestLevelSelected;
            level7.Selected     += TestLevelSelected;
            level8.Selected  += TestLevelSelected;
            level9.Selected    += TestLevelSelected;
            // Back reuses the base menu's cancel handler, so choosing it acts like pressing
            // cancel.
            back.Selected += OnCancel;
            //End of button creations

            //Add buttons to menu
            this.MenuEntries.Add(back);
            // Back is added before the levels, so it sits at the top of the list above level 1.
            this.MenuEntries.Add(level1);
            this.MenuEntries.Add(level2);
            this.MenuEntries.Add(level3);
            this.MenuEntries.Add(level4);
            this.MenuEntries.Add(level5);
            this.MenuEntries.Add(level6);
            this.MenuEntries.Add(level7);
            this.MenuEntries.Add(level8);
            this.MenuEntries.Add(level9);
        }

        private void TestLevelSelected(object sender, PlayerIndexEventArgs e)
        {
            MenuEntry menuEntry = (MenuEntry)sender;

            LoadingScreen.Load(ScreenManager, true, e.PlayerIndex, game, new GameplayScreen(game));
            // Stores the index of the player who made the choice on the game input before the
            // level number is handed over.
            game.gameInput.gamePlayerIndex = e.PlayerIndex;
            // The level number is the label's first character, so each label must begin with a
            // single digit. "9 - Queen of Spiders" gives 9, a label starting "10" would give 1,
            // and a label starting with a non-digit makes Int32.Parse throw.
            game.TestGame(Int32.Parse(menuEntry.Text.Substring(0, 1)));
        }

        // Confirm Exit
        /// <summary>
        /// Event handler for when the Exit Game menu entry is selected.
        /// </summary>
        private void ConfirmExitMessageBoxAccepted(object sender, PlayerIndexEventArgs e)
        {
            ScreenManager.Game.Exit();
        }
        // End Confirm Exit
    }
}
