/*
 * Holds the player's game settings and turns the two volume choices into actual playback levels.
 * The constructor sets defaults and immediately applies both volumes. After either volume option
 * changes, its matching set method has to be called, because the enum fields alone do not affect
 * audio.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace PlatformHack {
    public class GameOptions {
        // The sound effects option setting.
        public enum SoundOptions { On, Off };
        public SoundOptions soundOption;

        // The script option setting.
        public enum ScriptOptions { On, Off };
        /// <summary>
        /// scriptOption is not assigned in the constructor, so it keeps the enum default, which is
        /// On.
        /// </summary>
        public ScriptOptions scriptOption;

        // The music option setting.
        public enum MusicOptions { On, Off };
        public MusicOptions musicOption;

        // The hint option setting.
        public enum HintOptions { On, Off };
        public HintOptions hintOptions;

        // The sound effects volume setting.
        public enum VolumeOptions { Low, Medium, High, Max };
        public VolumeOptions soundVolumeOption;
        /// <summary>
        /// Derived from soundVolumeOption by setSoundVolume; it is not meant to be set directly.
        /// </summary>
        public float soundVolume;

        // The music volume setting.
        public VolumeOptions musicVolumeOption;
        /// <summary>
        /// Derived from musicVolumeOption by setMusicVolume.
        /// </summary>
        public float musicVolume;

        // Weapon Unlock option
        public enum WeaponUnlockOptions { On, Off };
        public WeaponUnlockOptions weaponUnlock;

        // Difficulty option
        public enum DifficultyModeOptions { Easy, Medium, Hard};
        public DifficultyModeOptions difficultyMode;

        public GameOptions() {
            // Set some default values.
            soundOption = SoundOptions.On;
            musicOption = MusicOptions.On;
            soundVolumeOption = VolumeOptions.Medium;
            musicVolumeOption = VolumeOptions.Medium;
            weaponUnlock = WeaponUnlockOptions.Off;
            difficultyMode = DifficultyModeOptions.Medium;
            hintOptions = HintOptions.On;

            // Call this methods to apply the default volume levels.
            setSoundVolume();
            setMusicVolume();
        }

        /// <summary>
        /// Sets sound effects volume.
        /// </summary>
        public void setSoundVolume() {
            // Maps Low to 0.2, Medium to 0.5, High to 0.75 and Max to 1.0.
            switch (soundVolumeOption) {
                case VolumeOptions.Low:
                    soundVolume = 0.2f;
                    break;
                case VolumeOptions.Medium:
                    soundVolume = 0.5f;
                    break;
                case VolumeOptions.High:
                    soundVolume = 0.75f;
                    break;
                case VolumeOptions.Max:
                    soundVolume = 1.0f;
                    break;
            }
            // Writes the global master volume, so this setting applies to every sound effect in
            // the game rather than to a single instance.
            SoundEffect.MasterVolume = soundVolume;
        }

        /// <summary>
        /// Sets music volume.
        /// </summary>
        public void setMusicVolume() {
            switch (musicVolumeOption) {
                case VolumeOptions.Low:
                    musicVolume = 0.2f;
                    break;
                case VolumeOptions.Medium:
                    musicVolume = 0.5f;
                    break;
                case VolumeOptions.High:
                    musicVolume = 0.75f;
                    break;
                case VolumeOptions.Max:
                    musicVolume = 1.0f;
                    break;
            }
            // Sets the media player's global volume, which scales all background music playback.
            MediaPlayer.Volume = musicVolume;
        }
    }
}
