/*
 * Loads every sound effect and song when it is built and then plays them by string key, checking
 * the on/off settings in the GameOptions it was given. The ContentManager is created before either
 * load, and both loads run inside the constructor, so a missing asset throws there. Sound keys map
 * to lists of variants, and playSound picks one at random. Music keys are the names of SongTypes
 * members, and playMusic plays the matching song on repeat through the static MediaPlayer. The
 * volume setters change global levels for all sound effects or for the media player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
  
namespace PlatformHack
{
    public class GameAudio
    {
        /// <summary>
        /// Maps each sound key to one or more variants. SwordWhoosh and BigRobotDie hold two each,
        /// and some keys load the same asset, such as BanditHey under both BanditAttack and
        /// GoblinAttack.
        /// </summary>
        private Dictionary<string, List<SoundEffect>> SoundLibrary;
        /// <summary>
        /// The keys must match SongTypes member names exactly, because getSongName builds the key
        /// with ToString.
        /// </summary>
        private Dictionary<string, Song> musicLibrary;
        private ContentManager content;
        /// <summary>
        /// Holds the music and sound on/off settings that are checked before anything plays.
        /// </summary>
        private GameOptions options;
        /// <summary>
        /// Seeded from the hash of the current time. It is used only to pick among sound variants.
        /// </summary>
        private Random random;
        
        public GameAudio(IServiceProvider serviceProvider, ref GameOptions options)
        {
            this.options = options;

            random = new Random(DateTime.Now.GetHashCode());
            
            // Every asset path below is relative to this "Content" root.
            content = new ContentManager(serviceProvider, "Content");

            musicLibrary = new Dictionary<string, Song>();
            LoadMusic();

            SoundLibrary = new Dictionary<string, List<SoundEffect>>();
            LoadSounds();
        }

        /// <summary>
        /// Each block starts a new list, so no two keys share a list. Dictionary.Add throws on a
        /// repeated key, so every key may appear only once in this method.
        /// </summary>
        private void LoadSounds()
        {
            List<SoundEffect> soundSet = new List<SoundEffect>();
            
            //PLAYER
            soundSet.Add(content.Load<SoundEffect>("Sounds/DieWilhelm"));
            SoundLibrary.Add("PlayerKilled", soundSet);
            
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/PlayerJump"));
            SoundLibrary.Add("PlayerJump", soundSet);
            
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/PlayerHit"));
            SoundLibrary.Add("PlayerHit", soundSet);
            
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/PlayerDodge"));
            SoundLibrary.Add("PlayerDodge", soundSet);
            
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/PlayerGrapple"));
            SoundLibrary.Add("PlayerGrapple", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/PlayerCelebrate1"));
            SoundLibrary.Add("PlayerCelebrate", soundSet);

            //PLAYER OTHER
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/ExitLevel"));
            SoundLibrary.Add("ExitLevel", soundSet);

            //PLAYER ATTACKS
            soundSet = new List<SoundEffect>();
            // Two whoosh variants under one key, so repeated swings alternate at random.
            soundSet.Add(content.Load<SoundEffect>("Sounds/SwordWhoosh1"));
            soundSet.Add(content.Load<SoundEffect>("Sounds/SwordWhoosh2"));
            SoundLibrary.Add("SwordWhoosh", soundSet);
            
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/GunShot"));
            SoundLibrary.Add("GunShot", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/explode"));
            SoundLibrary.Add("Explode", soundSet);

            //ENEMIES
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BanditHey"));
            SoundLibrary.Add("BanditAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BanditHit2"));
            SoundLibrary.Add("BanditHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BirdAttack"));
            SoundLibrary.Add("BirdAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BirdDie"));
            SoundLibrary.Add("BirdHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/NestBreak"));
            SoundLibrary.Add("NestBreak", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/SpiderHiss"));
            SoundLibrary.Add("SpiderAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/SpiderHit"));
            SoundLibrary.Add("SpiderHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BossSpiderHiss"));
            SoundLibrary.Add("BossSpiderAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BossSpiderHit"));
            SoundLibrary.Add("BossSpiderHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/Levelup"));
            SoundLibrary.Add("Levelup", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/OrbPickup"));
            SoundLibrary.Add("OrbPickup", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/KeyPickup"));
            SoundLibrary.Add("KeyPickup", soundSet);

            //BOSS SOUNDS
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/Beam1"));
            SoundLibrary.Add("Beam", soundSet);
            
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/Beam2"));
            SoundLibrary.Add("Beam2", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/Shield1"));
            SoundLibrary.Add("Shield", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BigDragonRoar"));
            SoundLibrary.Add("BigDragonAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DragonRoar1"));
            SoundLibrary.Add("DragonAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DragonHit"));
            SoundLibrary.Add("DragonHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DragonDie"));
            SoundLibrary.Add("DragonDie", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DervishAttack"));
            SoundLibrary.Add("DervishAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DervishHit"));
            SoundLibrary.Add("DervishHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DervishDie"));
            SoundLibrary.Add("DervishDie", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BigRobotAttack"));
            SoundLibrary.Add("BigRobotAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/RobotHit"));
            SoundLibrary.Add("BigRobotHit", soundSet);
            
            // Two death variants under one key; playSound picks one of the two each time.
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BigRobotDie"));
            soundSet.Add(content.Load<SoundEffect>("Sounds/BigRobotDie2"));
            SoundLibrary.Add("BigRobotDie", soundSet);
            
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/LazerShot"));
            SoundLibrary.Add("RobotAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/RobotDie"));
            SoundLibrary.Add("RobotDie", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/RobotHit"));
            SoundLibrary.Add("RobotHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BugAttack"));
            SoundLibrary.Add("BugAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BugDie"));
            SoundLibrary.Add("BugDie", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DrakeAttack"));
            SoundLibrary.Add("DrakeAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/DrakeDie"));
            SoundLibrary.Add("DrakeDie", soundSet);

            // Goblin attack, hit and die reuse bandit assets; the same asset name may be loaded
            // under several keys.
            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BanditHey"));
            SoundLibrary.Add("GoblinAttack", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BanditHit1"));
            SoundLibrary.Add("GoblinHit", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/BanditHit1"));
            SoundLibrary.Add("GoblinDie", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/KissEnding"));
            SoundLibrary.Add("KissEnding", soundSet);

            soundSet = new List<SoundEffect>();
            soundSet.Add(content.Load<SoundEffect>("Sounds/KillEnding"));
            SoundLibrary.Add("KillEnding", soundSet);
            


        }
        /// <summary>
        /// Adds one song per key. Each key needs a SongTypes member of the same name, or playMusic
        /// cannot find it.
        /// </summary>
        private void LoadMusic()
        {
            musicLibrary.Add("Boss", content.Load<Song>("Music/DST-Darko(Boss)LowFi"));
            musicLibrary.Add("Forest1", content.Load<Song>("Music/DST-GreenSkyLowFi"));
            musicLibrary.Add("Forest2", content.Load<Song>("Music/DST-2ndBalladLowFi"));
            musicLibrary.Add("Village1", content.Load<Song>("Music/Fireworks"));
            musicLibrary.Add("Village2", content.Load<Song>("Music/Fire_Burning"));
            musicLibrary.Add("Mountain", content.Load<Song>("Music/DST-BrightAgeLowFi"));
            musicLibrary.Add("Desert", content.Load<Song>("Music/DST-DarkeningLowFi"));
            musicLibrary.Add("Wasteland", content.Load<Song>("Music/DST-FatManEditLowFi"));
            musicLibrary.Add("Script", content.Load<Song>("Music/DST-IWantLowFi"));
            musicLibrary.Add("Menu", content.Load<Song>("Music/DST-JourneysLowFi"));
        }

        private Song getRandomSong()
        {
            return null;
        }

        /// <summary>
        /// Does nothing while music is off. Otherwise it pauses, turns on looping, starts the
        /// requested song and resumes, so the new track repeats until another is chosen.
        /// </summary>
        public void playMusic(SongTypes type)
        {
            if (options.musicOption == GameOptions.MusicOptions.On)
            {
                MediaPlayer.Pause();
                MediaPlayer.IsRepeating = true;
                playSong(getSongName(type));
                MediaPlayer.Resume();
            }
        }
        private string getSongName(SongTypes type)
        {
            // For example, SongTypes.Forest1 becomes "Forest1", the key loaded in LoadMusic.
            return type.ToString();
        }
        private void playSong(string name)
        {
            // A name with no entry throws KeyNotFoundException, which is caught and dropped. The
            // Resume in playMusic then carries on with whatever was playing before.
            try
            {
                MediaPlayer.Play(musicLibrary[name]);
            }
            catch { }
        }

        /// <summary>
        /// Call after the music option has changed: on resumes the paused song and anything else
        /// pauses it. It neither loads nor selects a track.
        /// </summary>
        public void toggleMusic()
        {
            if (options.musicOption == GameOptions.MusicOptions.On)
            {
                MediaPlayer.Resume();
            }
            else
            {
                MediaPlayer.Pause();
            }
        }
        public void setSoundVolume(float volume)
        {
            // SoundEffect.MasterVolume is global and takes values from 0 to 1, so it scales every
            // effect, not just those loaded here.
            SoundEffect.MasterVolume = volume;
        }

        public void setMusicVolume(float volume)
        {
            // MediaPlayer.Volume takes 0 to 1 and applies to all song playback.
            MediaPlayer.Volume = volume;
        }

        public void playSound(string soundName)
        {
            if (options.soundOption == GameOptions.SoundOptions.On)
            {
                // Unlike playSong, an unknown key is not caught here and throws
                // KeyNotFoundException to the caller.
                List<SoundEffect> sounds = SoundLibrary[soundName];
                // Random.Next excludes its upper bound, so with two variants the index is 0 or 1
                // and every variant can be chosen.
                sounds[random.Next(0, sounds.Count)].Play();
            }
        }
        /// <summary>
        /// Plays one given effect directly, with the same sound-on check as playSound but without a
        /// key lookup.
        /// </summary>
        private void PlaySound(SoundEffect SE)
        {
            if (options.soundOption == GameOptions.SoundOptions.On)
            {
                SE.Play();
            }
        }
    }
}
