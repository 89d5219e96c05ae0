/*
 * Options menu that shows each game setting as a "Label: value" entry and cycles that setting when
 * its entry is chosen. The constructor creates the entries with empty text, fills them from
 * game.gameOption, wires each Selected event to its handler, and adds them in display order with
 * Back last. Every handler advances its enum in game.gameOption, wraps it past its last value,
 * then rewrites all the entry text; the volume and music handlers also apply the change.
 */
using Microsoft.Xna.Framework;

namespace PlatformHack
{
    class OptionsMenuScreen : MenuScreen
    {
        enum Toggle
        {
            On,
            Off
        }

        static Toggle soundToggle = Toggle.On;
        static Toggle musicToggle = Toggle.Off;
        static Toggle hintToggle = Toggle.On;

        

        MenuEntry soundOptionMenuEntry;
        MenuEntry soundVolumeOptionMenuEntry;
        MenuEntry musicOptionMenuEntry;
        MenuEntry musicVolumeOptionMenuEntry;
        MenuEntry hintOptionMenuEntry;

        public OptionsMenuScreen(PlatformerGame game)
            : base("Options",game)
        {
            // Text starts empty because SetMenuEntryText fills every label from the current
            // options just below.
            soundOptionMenuEntry = new MenuEntry(string.Empty);
            soundVolumeOptionMenuEntry = new MenuEntry(string.Empty);
            musicOptionMenuEntry = new MenuEntry(string.Empty);
            musicVolumeOptionMenuEntry = new MenuEntry(string.Empty);
            hintOptionMenuEntry = new MenuEntry(string.Empty);
            
            

            SetMenuEntryText();

            MenuEntry back = new MenuEntry("Back");
            
            soundOptionMenuEntry.Selected += SoundMenuEntrySelected;
            soundVolumeOptionMenuEntry.Selected += SoundVolumeEntrySelected;
            musicOptionMenuEntry.Selected += MusicMenuEntrySelected;
            musicVolumeOptionMenuEntry.Selected += MusicVolumeEntrySelected;
            hintOptionMenuEntry.Selected += HintMenuEntrySelected;

            back.Selected += MenuBack;

            // The order of these calls is the order shown on screen.
            MenuEntries.Add(soundOptionMenuEntry);
            MenuEntries.Add(soundVolumeOptionMenuEntry);
            MenuEntries.Add(musicOptionMenuEntry);
            MenuEntries.Add(musicVolumeOptionMenuEntry);
            MenuEntries.Add(hintOptionMenuEntry);
            MenuEntries.Add(back);
        }

        /// <summary>
        /// Rebuilds all five labels from game.gameOption, so each handler calls it after changing a
        /// value to keep the display current.
        /// </summary>
        private void SetMenuEntryText()
        {
            soundOptionMenuEntry.Text = "Sound: " + game.gameOption.soundOption;
            soundVolumeOptionMenuEntry.Text = "Sound Volume: " + game.gameOption.soundVolumeOption;
            musicOptionMenuEntry.Text = "Music: " + game.gameOption.musicOption;
            musicVolumeOptionMenuEntry.Text = "Music Volume: " + game.gameOption.musicVolumeOption;
            hintOptionMenuEntry.Text = "Hints: " + game.gameOption.hintOptions;
            
        }

       
        /// <summary>
        /// Event handler for when the Sound menu entry is selected.
        /// </summary>
        void SoundMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // Incrementing the enum moves it to its next value, and anything beyond Off wraps back
            // to On, so the entry cycles endlessly.
            game.gameOption.soundOption++;
            if (game.gameOption.soundOption > GameOptions.SoundOptions.Off) game.gameOption.soundOption = GameOptions.SoundOptions.On;
            SetMenuEntryText();
        }

        void SoundVolumeEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            // For example, from High the increment goes past High and wraps to Low. The new level
            // is applied through setSoundVolume after the text is updated.
            game.gameOption.soundVolumeOption++;
            if (game.gameOption.soundVolumeOption > GameOptions.VolumeOptions.High) game.gameOption.soundVolumeOption = GameOptions.VolumeOptions.Low;
            SetMenuEntryText();
            game.gameOption.setSoundVolume();
        }

        void MusicMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {

            game.gameOption.musicOption++;
            if (game.gameOption.musicOption > GameOptions.MusicOptions.Off) game.gameOption.musicOption = GameOptions.MusicOptions.On;

            // toggleMusic is called after musicOption has already changed to its new value.
            game.gameAudio.toggleMusic();

            SetMenuEntryText();
        }

        void MusicVolumeEntrySelected(object sender, PlayerIndexEventArgs e)
        {
            game.gameOption.musicVolumeOption++;
            if (game.gameOption.musicVolumeOption > GameOptions.VolumeOptions.High) game.gameOption.musicVolumeOption = GameOptions.VolumeOptions.Low;
            SetMenuEntryText();
            game.gameOption.setMusicVolume();

        }

        

        void HintMenuEntrySelected(object sender, PlayerIndexEventArgs e)
        {


            game.gameOption.hintOptions++;
            if (game.gameOption.hintOptions > GameOptions.HintOptions.Off) game.gameOption.hintOptions = GameOptions.HintOptions.On;
            SetMenuEntryText();
        }
    }
}
