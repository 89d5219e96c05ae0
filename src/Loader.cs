/*
 * Loads the game's textures, fonts and animations through an XNA ContentManager, all during
 * construction, and exposes them through public fields and name-keyed dictionaries. LoadTextures
 * runs each category loader once, starting with the white pixel texture that the enemy, player and
 * weapon loaders copy into every set they build. Regular enemies get one texture and one Animation
 * per state, loaded from a folder named after the enemy. Bosses are built from separate frame
 * textures: a manifest maps a part-plus-animation key to a list of frame names,
 * LoadBigAnimationFrames loads those frames into the shared partDictionary, and buildBigAnimation
 * turns each manifest entry into a BigAnimation. partDictionary is overwritten for each boss, so a
 * boss's parts must be built before the next boss's frames are loaded. None of the loaders that
 * LoadTextures runs catches a failed load, so a missing asset there makes the constructor throw.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;


namespace PlatformHack
{
    /// <summary>
    /// Holds loaded assets for the rest of the game. Loading happens only inside the constructor,
    /// so once it returns, the fields that the loaders below set are already filled and nothing is
    /// loaded on demand.
    /// </summary>
    public class Loader
    {
        /// <summary>
        /// Boss part animations keyed by boss plus part: "SpiderBody", "SpiderEye", "SpiderFang",
        /// "SpiderLeg", "MummyBody", "DragonHead", "RobotBody" and "RobotHead", all added by
        /// LoadBossTextures2.
        /// </summary>
        public Dictionary<string, BossTextures> BossTexturesDic;
        /// <summary>
        /// Enemy animation sets keyed by enemy name. The key is also the asset subfolder, so
        /// "Bandit" is read from Sprites/Enemies/Bandit/Run and the other assets in that folder.
        /// </summary>
        public Dictionary<string, EnemyTextures> EnemyTextureDic;
        public PlayerTextures PlayerTextures;
        /// <summary>
        /// Weapon textures keyed "Pistol", "PistolHeld", "Sword" and "Sword2". Only the two sword
        /// entries are given an animation in LoadWepTextures.
        /// </summary>
        public Dictionary<string, WeaponTextures> WepTextureDic;
        public TileTextures TileTextures;
        public ParticleTextures particleTextures;
        public RangedWeaponTextures RangedWeaponTextures;
        public HUDTextures HUDTextures;
        public MenuTextures MenuTextures;
        public GameFonts GameFonts;
        public ItemTextures itemTextures;
        /// <summary>
        /// The enemy, player and weapon loaders copy this reference into their sets when they run,
        /// so it has to be assigned before any of them.
        /// </summary>
        public Texture2D WhitePixelTexture;

        /// <summary>
        /// Set by the constructor before loading starts, because every loader here reads assets
        /// through it.
        /// </summary>
        private ContentManager content;
        private string spriteSet;
        /// <summary>
        /// Each boss manifest maps a key made of a part name and an animation name, such as
        /// "BodyIdle" or "LegLegAttack", to that animation's frame names, frame time and flags. Its
        /// Populate method fills it before that boss's parts are built.
        /// </summary>
        private Dictionary<string, BossAnimationStruct> MummyBossPartManifest;
        private Dictionary<string, BossAnimationStruct> SpiderBossPartManifest;
        private Dictionary<string, BossAnimationStruct> DragonBossPartManifest;
        private Dictionary<string, BossAnimationStruct> RobotBossPartManifest;

        /// <summary>
        /// Frames of the boss that is currently being assembled, keyed by frame name.
        /// LoadBossTextures2 replaces it for each boss, so it only matches the manifest that was
        /// populated together with it.
        /// </summary>
        private Dictionary<string, BigAnimationFrame> partDictionary;

        /// <summary>
        /// Stores the content manager first, because LoadTextures and every loader it calls read
        /// the content field.
        /// </summary>
        public Loader(ContentManager content)
        {
            this.content = content;
            LoadTextures();
        }

        /// <summary>
        /// Creates a new MenuTextures and fills each slot from a fixed asset path. The three
        /// portrait slots are read from Sprites/Portraits, not from the Menu folder.
        /// </summary>
        private void LoadMenuTextures()
        {
            this.MenuTextures = new MenuTextures();
            MenuTextures.bgMenu = content.Load<Texture2D>("Menu/BG2");
            MenuTextures.Logo1 = content.Load<Texture2D>("Menu/mainlogoBlack");
            MenuTextures.Logo2 = content.Load<Texture2D>("Menu/PHLogoLarge");
            MenuTextures.LogoSmall = content.Load<Texture2D>("Menu/PHLogoSmall");
            MenuTextures.AButton = content.Load<Texture2D>("Menu/AButtonBig");
            MenuTextures.BButton = content.Load<Texture2D>("Menu/BButtonBig");
            MenuTextures.LeftTriggerButton = content.Load<Texture2D>("Menu/LeftTriggerBig");
            MenuTextures.RightTriggerButton = content.Load<Texture2D>("Menu/RightTriggerBig");
            MenuTextures.Controls = content.Load<Texture2D>("Menu/PlatformHackControls");
            MenuTextures.PlayerPic = content.Load<Texture2D>("Sprites/Portraits/PlayerPortrait");
            MenuTextures.OldManPic = content.Load<Texture2D>("Sprites/Portraits/OldManPortrait");
            MenuTextures.GirlPic = content.Load<Texture2D>("Sprites/Portraits/GirlPortrait");
            MenuTextures.SelectGear = content.Load<Texture2D>("Menu/SelectGear");
        }
        /// <summary>
        /// Sets the three HUD fonts on the existing GameFonts value. Unlike most loaders here, it
        /// does not create a new instance first.
        /// </summary>
        private void LoadGameFonts()
        {
            GameFonts.HUDFont = content.Load<SpriteFont>("Fonts/HudMid");
            GameFonts.HUDFontBig = content.Load<SpriteFont>("Fonts/HudBig");
            GameFonts.HUDFontScore = content.Load<SpriteFont>("Fonts/HudScore");
        }

        /// <summary>
        /// Creates a fresh HUDTextures, then loads the background, the three key icons, the two
        /// popup backgrounds and one icon per power.
        /// </summary>
        private void LoadHUDTextures()
        {
            this.HUDTextures = new HUDTextures();
            HUDTextures.BGTexture = content.Load<Texture2D>("HUD/HUDBG2");

            HUDTextures.Key01Texture = content.Load<Texture2D>("HUD/Key01");
            HUDTextures.Key02Texture = content.Load<Texture2D>("HUD/Key02");
            HUDTextures.Key03Texture = content.Load<Texture2D>("HUD/Key03");

            HUDTextures.ScriptPopupBG = content.Load<Texture2D>("HUD/ScriptPopupBG");
            HUDTextures.SelectPopupBG = content.Load<Texture2D>("HUD/SelectPopupBG");

            #region Load Icon Textures
            // Every I-prefixed icon is read from Menu/Powers/Invert, one asset per power.
            HUDTextures.IDamageShield = content.Load<Texture2D>("Menu/Powers/Invert/DamageShield");
            HUDTextures.IDoubleHealth = content.Load<Texture2D>("Menu/Powers/Invert/DoubleHealth");
            HUDTextures.IDoubleJump = content.Load<Texture2D>("Menu/Powers/Invert/DoubleJump");
            HUDTextures.IFastGun = content.Load<Texture2D>("Menu/Powers/Invert/FastGun");
            HUDTextures.IGrappleHook = content.Load<Texture2D>("Menu/Powers/Invert/GrappleHook");
            HUDTextures.IPowerBeam = content.Load<Texture2D>("Menu/Powers/Invert/PowerBeam");
            HUDTextures.IPowerJump = content.Load<Texture2D>("Menu/Powers/Invert/PowerJump");
            HUDTextures.IPowerShield = content.Load<Texture2D>("Menu/Powers/Invert/Powershield");
            HUDTextures.IPowerSword = content.Load<Texture2D>("Menu/Powers/Invert/PowerSword");
            HUDTextures.IQuadHealth = content.Load<Texture2D>("Menu/Powers/Invert/QuadHealth");
            HUDTextures.IShield = content.Load<Texture2D>("Menu/Powers/Invert/Shield");
            HUDTextures.ISpreadBeam = content.Load<Texture2D>("Menu/Powers/Invert/SpreadBeam");
            HUDTextures.ISpreadGun = content.Load<Texture2D>("Menu/Powers/Invert/SpreadGun");
            HUDTextures.ISword = content.Load<Texture2D>("Menu/Powers/Invert/Sword");
            HUDTextures.ITripleJump = content.Load<Texture2D>("Menu/Powers/Invert/TripleJump");
            HUDTextures.IWallJump = content.Load<Texture2D>("Menu/Powers/Invert/WallJump");
            #endregion
        }

        /// <summary>
        /// Fills EnemyTextureDic with one set per enemy, using the local spriteSet as the folder
        /// root. Each name serves as both the dictionary key and the subfolder. getEnemySet builds
        /// full sets, getBanditBossSet adds a shoot animation, and getEnemySetIdleOnly handles
        /// characters that have only an Idle asset. Dictionary.Add throws on a repeated key, so
        /// each name may appear only once.
        /// </summary>
        private void LoadEnemyTextures()
        {
            string spriteSet = "Sprites/Enemies";
            EnemyTextureDic = new Dictionary<string, EnemyTextures>();

            EnemyTextureDic.Add("Bandit", getEnemySet(spriteSet, "Bandit"));
            EnemyTextureDic.Add("Spider", getEnemySet(spriteSet, "Spider"));
            EnemyTextureDic.Add("Bird", getEnemySet(spriteSet, "Bird"));
            // BanditBoss needs the same Run, Idle, Die, Hit and Attack assets as the other
            // enemies, plus a Shoot asset.
            EnemyTextureDic.Add("BanditBoss", getBanditBossSet(spriteSet, "BanditBoss"));
            EnemyTextureDic.Add("BigRobot", getEnemySet(spriteSet, "BigRobot"));
            EnemyTextureDic.Add("Robot", getEnemySet(spriteSet, "Robot"));
            EnemyTextureDic.Add("Dervish", getEnemySet(spriteSet, "Dervish"));
            EnemyTextureDic.Add("Scorpion", getEnemySet(spriteSet, "Scorpion"));
            EnemyTextureDic.Add("Goblin", getEnemySet(spriteSet, "Goblin"));
            EnemyTextureDic.Add("Dragon", getEnemySet(spriteSet, "Dragon"));
            EnemyTextureDic.Add("Drake", getEnemySet(spriteSet, "Drake"));
            EnemyTextureDic.Add("Drone", getEnemySet(spriteSet, "Drone"));
            EnemyTextureDic.Add("Bug", getEnemySet(spriteSet, "Bug"));
            // These four need only an Idle asset in their folder. Every state in their set shows
            // that idle texture.
            EnemyTextureDic.Add("OldMan", getEnemySetIdleOnly(spriteSet, "OldMan"));
            EnemyTextureDic.Add("Girl", getEnemySetIdleOnly(spriteSet, "Girl"));
            EnemyTextureDic.Add("RobotSuit", getEnemySetIdleOnly(spriteSet, "RobotSuit"));
            EnemyTextureDic.Add("RobotSuitDead", getEnemySetIdleOnly(spriteSet, "RobotSuitDead"));
        }

        /// <summary>
        /// Starts from the full getEnemySet result and then adds the Shoot texture and its
        /// animation, so the folder must contain Run, Idle, Die, Hit, Attack and Shoot. The shoot
        /// Animation is given 1.0 as its float argument, far larger than the 0.1 and 0.15 used for
        /// the other states.
        /// </summary>
        private EnemyTextures getBanditBossSet(String spriteSet, String enemy)
        {
            EnemyTextures et = getEnemySet(spriteSet, enemy);
            et.ShootTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Shoot");
            et.ShootAnimation = new Animation(et.ShootTexture, 1.0f, true);
            return et;
        }

        /// <summary>
        /// Builds the same EnemyTextures shape as getEnemySet but points every texture slot at the
        /// Idle asset. Callers can then play run, hit, die or attack states without the character
        /// having those assets. The Animation arguments match getEnemySet exactly, so only the
        /// images differ.
        /// </summary>
        private EnemyTextures getEnemySetIdleOnly(String spriteSet, String enemy)
        {
            EnemyTextures et = new EnemyTextures();

            // The path is folder + "/" + name + "/Idle", for example
            // "Sprites/Enemies/OldMan/Idle". The empty-string piece adds nothing.
            et.RunTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");
            et.IdleTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");
            et.DieTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");

            et.DieGunTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");
            et.DieBladeTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");
            et.DieExplodeTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");

            et.HitTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");
            et.Attack1Texture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");

            // This copies the reference loaded at the top of LoadTextures. That load happens
            // earlier, so the reference is already set here.
            et.WhitePixelTexture = WhitePixelTexture;

            et.RunAnimation = new Animation(et.RunTexture, 0.1f, true);
            et.IdleAnimation = new Animation(et.IdleTexture, 0.15f, true);
            et.DieAnimation = new Animation(et.DieTexture, 0.15f, false);
            et.DieGunAnimation = new Animation(et.DieGunTexture, 0.15f, false);
            et.DieBladeAnimation = new Animation(et.DieBladeTexture, 0.15f, false);
            et.DieExplodeAnimation = new Animation(et.DieExplodeTexture, 0.15f, false);
            et.HitAnimation = new Animation(et.HitTexture, 0.15f, false);
            et.AttackAnimation = new Animation(et.Attack1Texture, 0.15f, true);

            return et;
        }

        /// <summary>
        /// Loads the five standard assets of an enemy folder (Run, Idle, Die, Hit and Attack) and
        /// wraps each in an Animation. The three special death slots reuse the Die asset, so all
        /// four death animations show the same frames. ContentManager hands back an already loaded
        /// asset when the same name is requested again.
        /// </summary>
        private EnemyTextures getEnemySet(String spriteSet, String enemy)
        {
            EnemyTextures et = new EnemyTextures();

            // For example, spriteSet "Sprites/Enemies" with enemy "Bug" gives
            // "Sprites/Enemies/Bug/Run".
            et.RunTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Run");
            et.IdleTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Idle");
            et.DieTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Die");

            et.DieGunTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Die");
            et.DieBladeTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Die");
            et.DieExplodeTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Die");

            et.HitTexture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Hit");
            et.Attack1Texture = content.Load<Texture2D>(spriteSet + "/" + enemy + "" + "/Attack");

            et.WhitePixelTexture = WhitePixelTexture;

            // Run is built with 0.1 and every other state with 0.15. The death and hit animations
            // pass false as the last argument, while run, idle and attack pass true.
            et.RunAnimation = new Animation(et.RunTexture, 0.1f, true);
            et.IdleAnimation = new Animation(et.IdleTexture, 0.15f, true);
            et.DieAnimation = new Animation(et.DieTexture, 0.15f, false);
            et.DieGunAnimation = new Animation(et.DieGunTexture, 0.15f, false);
            et.DieBladeAnimation = new Animation(et.DieBladeTexture, 0.15f, false);
            et.DieExplodeAnimation = new Animation(et.DieExplodeTexture, 0.15f, false);
            et.HitAnimation = new Animation(et.HitTexture, 0.15f, false);
            et.AttackAnimation = new Animation(et.Attack1Texture, 0.15f, true);

            return et;
        }

        /// <summary>
        /// Creates a new PlayerTextures and loads one texture per player action from
        /// Sprites/Player. No Animation objects are built here, only textures.
        /// </summary>
        private void LoadPlayerTextures()
        {
            PlayerTextures = new PlayerTextures();

            //1. Load player textures

            PlayerTextures.RunTexture = content.Load<Texture2D>("Sprites/Player/Run");
            PlayerTextures.JumpTexture = content.Load<Texture2D>("Sprites/Player/Jump");
            PlayerTextures.IdleTexture = content.Load<Texture2D>("Sprites/Player/Idle");
            PlayerTextures.CelebrateTexture = content.Load<Texture2D>("Sprites/Player/Celebrate");
            PlayerTextures.DieTexture = content.Load<Texture2D>("Sprites/Player/Die");
            PlayerTextures.HitTexture = content.Load<Texture2D>("Sprites/Player/Hit");
            PlayerTextures.ShortSwing1Texture = content.Load<Texture2D>("Sprites/Player/ShortSwing1");
            PlayerTextures.ShootTexture = content.Load<Texture2D>("Sprites/Player/Shoot");
            PlayerTextures.DodgeRollTexture = content.Load<Texture2D>("Sprites/Player/DodgeRoll");
            PlayerTextures.RunShootTexture = content.Load<Texture2D>("Sprites/Player/RunShoot");
            PlayerTextures.JumpShootTexture = content.Load<Texture2D>("Sprites/Player/JumpShoot");
            // The JumpSwingTexture slot reads the asset named JumpSwing1, in the same way
            // ShortSwing1Texture reads ShortSwing1.
            PlayerTextures.JumpSwingTexture = content.Load<Texture2D>("Sprites/Player/JumpSwing1");

            // This is the same white pixel reference that the enemy and weapon sets receive.
            PlayerTextures.WhitePixelTexture = WhitePixelTexture;
        }

        /// <summary>
        /// Loads pickup and scenery textures. Each door has separate open and closed images,
        /// numbered 01 to 03 like the three key textures.
        /// </summary>
        private void LoadItemTextures()
        {
            itemTextures = new ItemTextures();
            // Loaded from the weapons folder; this is the same asset that LoadWepTextures stores
            // under the "Pistol" key.
            itemTextures.PistolTexture = content.Load<Texture2D>("Sprites/Weapons/Pistol");

            itemTextures.Key01Texture = content.Load<Texture2D>("Sprites/Items/Key01");
            itemTextures.Key02Texture = content.Load<Texture2D>("Sprites/Items/Key02");
            itemTextures.Key03Texture = content.Load<Texture2D>("Sprites/Items/Key03");

            itemTextures.Door01OpenTexture = content.Load<Texture2D>("Sprites/Items/DoorOpen01");
            itemTextures.Door01ClosedTexture = content.Load<Texture2D>("Sprites/Items/Door01");
            itemTextures.Door02OpenTexture = content.Load<Texture2D>("Sprites/Items/DoorOpen02");
            itemTextures.Door02ClosedTexture = content.Load<Texture2D>("Sprites/Items/Door02");
            itemTextures.Door03OpenTexture = content.Load<Texture2D>("Sprites/Items/DoorOpen03");
            itemTextures.Door03ClosedTexture = content.Load<Texture2D>("Sprites/Items/Door03");
            itemTextures.ChestOpenTexture = content.Load<Texture2D>("Sprites/Items/ChestOpen");
            itemTextures.ChestClosedTexture = content.Load<Texture2D>("Sprites/Items/ChestClosed");
            itemTextures.Orb01Texture = content.Load<Texture2D>("Sprites/Items/Orb1");
            itemTextures.Orb02Texture = content.Load<Texture2D>("Sprites/Items/Orb2");
        }

        /// <summary>
        /// Projectile textures, one per slot. ThrownAxeTexture reads the ThrownKnife asset.
        /// </summary>
        private void LoadRangedWepTextures()
        {
            RangedWeaponTextures = new RangedWeaponTextures();
            RangedWeaponTextures.Bullet1Texture = content.Load<Texture2D>("Sprites/Weapons/Bullet");
            RangedWeaponTextures.Bullet2Texture = content.Load<Texture2D>("Sprites/Weapons/Bullet2");
            RangedWeaponTextures.ThrownAxeTexture = content.Load<Texture2D>("Sprites/Weapons/ThrownKnife");
            RangedWeaponTextures.ThrownWebTexture = content.Load<Texture2D>("Sprites/Weapons/ThrownWeb");
            RangedWeaponTextures.ThrownSpellTexture = content.Load<Texture2D>("Sprites/Weapons/ThrownSpell");
            RangedWeaponTextures.MissileTexture = content.Load<Texture2D>("Sprites/Weapons/Missile");
            RangedWeaponTextures.LazerTexture = content.Load<Texture2D>("Sprites/Weapons/Lazer");
            RangedWeaponTextures.PoisonDartTexture = content.Load<Texture2D>("Sprites/Weapons/PoisonDart");
        }

        /// <summary>
        /// Pistol and PistolHeld go through LoadWepTexHelper and get a texture only. The two sword
        /// slashes are built inline because they also need WepAnimation1. Both slash assets come
        /// from the player sprite folder, and both animations are built with 0.25 and true.
        /// </summary>
        private void LoadWepTextures()
        {
            WepTextureDic = new Dictionary<string, WeaponTextures>();

            WepTextureDic.Add("Pistol", LoadWepTexHelper(
                content.Load<Texture2D>("Sprites/Weapons/Pistol")
            ));
            // PistolHeld has its own asset and, like Pistol, carries no animation.
            WepTextureDic.Add("PistolHeld", LoadWepTexHelper(
                content.Load<Texture2D>("Sprites/Weapons/PistolHeld")
            ));
            WeaponTextures wt = new WeaponTextures();
            wt.WepTexture1 = content.Load<Texture2D>("Sprites/Player/SwordSlash1");
            wt.WhitePixelTexture = WhitePixelTexture;
            wt.WepAnimation1 = new Animation(wt.WepTexture1, 0.25f, true);
            WepTextureDic.Add("Sword", wt);

            wt = new WeaponTextures();
            wt.WepTexture1 = content.Load<Texture2D>("Sprites/Player/SwordSlash2");
            wt.WhitePixelTexture = WhitePixelTexture;
            wt.WepAnimation1 = new Animation(wt.WepTexture1, 0.25f, true);
            WepTextureDic.Add("Sword2", wt);

        }

        /// <summary>
        /// Wraps one texture together with the shared white pixel. WepAnimation1 is not set, so
        /// entries built here have no animation.
        /// </summary>
        private WeaponTextures LoadWepTexHelper(Texture2D tex1)
        {
            WeaponTextures wt = new WeaponTextures();
            wt.WepTexture1 = tex1;
            wt.WhitePixelTexture = WhitePixelTexture;

            return wt;
        }

        /// <summary>
        /// Fills the particle slots on the existing particleTextures value without creating a new
        /// one. Explosion1 and Explosion2 both load Particles/explosion.
        /// </summary>
        private void LoadParticleTextures()
        {
            particleTextures.BloodSpot = content.Load<Texture2D>("Particles/whiteBloodSpot");
            particleTextures.BlueDot = content.Load<Texture2D>("Particles/BlueDot");
            particleTextures.Explosion1 = content.Load<Texture2D>("Particles/explosion");
            particleTextures.Explosion2 = content.Load<Texture2D>("Particles/explosion");
            particleTextures.Fire = content.Load<Texture2D>("Particles/fire1");
            particleTextures.Smoke = content.Load<Texture2D>("Particles/smoke");
            particleTextures.Spark = content.Load<Texture2D>("Particles/spark");
            particleTextures.ShieldBig = content.Load<Texture2D>("Particles/ShieldBig");
            particleTextures.ShieldMed = content.Load<Texture2D>("Particles/ShieldMed");
            particleTextures.ShieldSmall = content.Load<Texture2D>("Particles/ShieldSmall");
            particleTextures.Beam1 = content.Load<Texture2D>("Particles/Beam1");
            particleTextures.Beam2 = content.Load<Texture2D>("Particles/Beam2");
            particleTextures.Heart = content.Load<Texture2D>("Particles/Heart");
            particleTextures.Swords = content.Load<Texture2D>("Particles/Swords");
            particleTextures.Skull = content.Load<Texture2D>("Particles/Skull");
        }

        #region NEW BOSSES
        /// <summary>
        /// Describes each spider animation as a list of frame names. Keys join a part (Body, Eye,
        /// Leg or Fang) with one of the six suffixes LoadSpiderBossPartTextures requests: Idle,
        /// LegAttack, Hit, Die, BiteAttack and Dead. Every part must define all six, or
        /// buildBigAnimation throws KeyNotFoundException. Every frame name must also be present in
        /// the frames loaded from GetSpiderTextureList.
        /// </summary>
        private void PopulateSpiderBossManifest()
        {
            SpiderBossPartManifest = new Dictionary<string, BossAnimationStruct>();
            // Every Idle entry in this manifest is a single looping frame at 0.1. The body
            // animations pass false for collision, while the other parts mostly pass true.
            SpiderBossPartManifest.Add("BodyIdle", new BossAnimationStruct("BodyIdle", 0.1f, true, false, new List<string> { 
                "BodyIdle0",
            }));
             // Both body attacks begin on BodyIdle0 and then play three attack frames, giving four
             // frames at 0.2.
             SpiderBossPartManifest.Add("BodyLegAttack", new BossAnimationStruct("BodyLegAttack", 0.2f, true, false, new List<string> {
                "BodyIdle0",
                "BodyLegAttack1",
                "BodyLegAttack2",
                "BodyLegAttack3",
            }));
             SpiderBossPartManifest.Add("BodyHit", new BossAnimationStruct("BodyHit", 0.1f, true, false, new List<string> { 
                "BodyHit0",
            }));
             // Starts on the hit frame and then plays two die frames, each at 0.5, without
             // looping.
             SpiderBossPartManifest.Add("BodyDie", new BossAnimationStruct("BodyDie", 0.5f, false, false, new List<string> { 
                "BodyHit0",
                "BodyDie1",
                "BodyDie2",
            }));
             SpiderBossPartManifest.Add("BodyBiteAttack", new BossAnimationStruct("BodyBiteAttack", 0.2f, true, false, new List<string> {
                "BodyIdle0",
                "BodyFangAttack1",
                "BodyFangAttack2",
                "BodyFangAttack3",
            }));
             // BodyDead holds BodyDie2, the last frame of BodyDie, at 1 without looping. The Dead
             // entries for the other parts show Blank.
             SpiderBossPartManifest.Add("BodyDead", new BossAnimationStruct("BodyDead", 1f, false, false, new List<string> { 
                "BodyDie2",
            }));

             SpiderBossPartManifest.Add("EyeIdle", new BossAnimationStruct("EyeIdle", 0.1f, true, true, new List<string> { 
                "EyeIdle0",
            }));
             // The eye has no leg-attack frames of its own, so EyeIdle0 is repeated four times.
             // This keeps the same frame count and frame time as BodyLegAttack: four frames at
             // 0.2.
             SpiderBossPartManifest.Add("EyeLegAttack", new BossAnimationStruct("EyeLegAttack", 0.2f, true, true, new List<string> {
                "EyeIdle0",
                "EyeIdle0",
                "EyeIdle0",
                "EyeIdle0",
            }));
             // Hit, die and dead for the eye, leg and fang all use the single Blank frame, so only
             // the body has its own images in those states.
             SpiderBossPartManifest.Add("EyeHit", new BossAnimationStruct("EyeHit", 0.1f, true, true, new List<string> { 
                "Blank",
            }));
             SpiderBossPartManifest.Add("EyeDie", new BossAnimationStruct("EyeDie", 0.5f, false, true, new List<string> { 
                "Blank",
            }));
             // The body, eye and fang bite attacks each have four frames at 0.2 and start on that
             // part's idle frame.
             SpiderBossPartManifest.Add("EyeBiteAttack", new BossAnimationStruct("EyeBiteAttack", 0.2f, true, true, new List<string> {
                "EyeIdle0",
                "EyeFangAttack1",
                "EyeFangAttack2",
                "EyeFangAttack3",
            }));
             SpiderBossPartManifest.Add("EyeDead", new BossAnimationStruct("EyeDead", 1f, false, true, new List<string> { 
                "Blank",
            }));

             SpiderBossPartManifest.Add("LegIdle", new BossAnimationStruct("LegIdle", 0.1f, true, true, new List<string> { 
                "LegIdle0",
            }));
             SpiderBossPartManifest.Add("LegLegAttack", new BossAnimationStruct("LegLegAttack", 0.2f, true, true, new List<string> {
                "LegIdle0",
                "LegLegAttack1",
                "LegLegAttack2",
                "LegLegAttack3",
            }));
             SpiderBossPartManifest.Add("LegHit", new BossAnimationStruct("LegHit", 0.1f, true, true, new List<string> { 
                "Blank",
            }));
             SpiderBossPartManifest.Add("LegDie", new BossAnimationStruct("LegDie", 0.5f, false, true, new List<string> { 
                "Blank",
            }));
             // Unlike the other leg animations, this one passes false for collision and has a
             // single LegIdle0 frame, while BodyBiteAttack has four.
             SpiderBossPartManifest.Add("LegBiteAttack", new BossAnimationStruct("LegBiteAttack", 0.2f, true, false, new List<string> {
                "LegIdle0",
            }));
             SpiderBossPartManifest.Add("LegDead", new BossAnimationStruct("LegDead", 1f, false, true, new List<string> { 
                "Blank",
            }));

             SpiderBossPartManifest.Add("FangIdle", new BossAnimationStruct("FangIdle", 0.1f, true, true, new List<string> { 
                "FangIdle0",
            }));
             // Padded the same way as EyeLegAttack: four FangIdle0 entries match the body's
             // four-frame leg attack.
             SpiderBossPartManifest.Add("FangLegAttack", new BossAnimationStruct("FangLegAttack", 0.2f, true, true, new List<string> {
                "FangIdle0",
                "FangIdle0",
                "FangIdle0",
                "FangIdle0",
            }));
             SpiderBossPartManifest.Add("FangHit", new BossAnimationStruct("FangHit", 0.1f, true, true, new List<string> { 
                "Blank",
            }));
             SpiderBossPartManifest.Add("FangDie", new BossAnimationStruct("FangDie", 0.5f, false, true, new List<string> { 
                "Blank",
            }));
             SpiderBossPartManifest.Add("FangBiteAttack", new BossAnimationStruct("FangBiteAttack", 0.2f, true, true, new List<string> {
                "FangIdle0",
                "FangFangAttack1",
                "FangFangAttack2",
                "FangFangAttack3",
            }));
             SpiderBossPartManifest.Add("FangDead", new BossAnimationStruct("FangDead", 1f, false, true, new List<string> { 
                "Blank",
            }));
        }

        /// <summary>
        /// Returns spider frame names numbered 0 to 4 for each attack, using BiteAttack naming such
        /// as BodyBiteAttack0 or EyeBiteAttack4. Body frames are flagged without collision and the
        /// other parts with it. Any list passed to LoadBigAnimationFrames must contain every name
        /// that the spider manifest references.
        /// </summary>
        private List<BossTextureStruct> GetSpiderTextureList2()
        {
            List<BossTextureStruct> bt = new List<BossTextureStruct>();
             bt.Add(new BossTextureStruct("BodyIdle0", false));
             bt.Add(new BossTextureStruct("BodyLegAttack0", false));
             bt.Add(new BossTextureStruct("BodyLegAttack1", false));
             bt.Add(new BossTextureStruct("BodyLegAttack2", false));
             bt.Add(new BossTextureStruct("BodyLegAttack3", false));
             bt.Add(new BossTextureStruct("BodyLegAttack4", false));
             bt.Add(new BossTextureStruct("BodyHit0", false));
             bt.Add(new BossTextureStruct("BodyDie0", false));
             bt.Add(new BossTextureStruct("BodyDie1", false));
             bt.Add(new BossTextureStruct("BodyDie2", false));
             bt.Add(new BossTextureStruct("BodyBiteAttack0", false));
             bt.Add(new BossTextureStruct("BodyBiteAttack1", false));
             bt.Add(new BossTextureStruct("BodyBiteAttack2", false));
             bt.Add(new BossTextureStruct("BodyBiteAttack3", false));
             bt.Add(new BossTextureStruct("BodyBiteAttack4", false));
             bt.Add(new BossTextureStruct("EyeIdle0", true));
             bt.Add(new BossTextureStruct("EyeBiteAttack0", true));
             bt.Add(new BossTextureStruct("EyeBiteAttack1", true));
             bt.Add(new BossTextureStruct("EyeBiteAttack2", true));
             bt.Add(new BossTextureStruct("EyeBiteAttack3", true));
             bt.Add(new BossTextureStruct("EyeBiteAttack4", true));
             bt.Add(new BossTextureStruct("LegIdle0", true));
             bt.Add(new BossTextureStruct("LegLegAttack0", true));
             bt.Add(new BossTextureStruct("LegLegAttack1", true));
             bt.Add(new BossTextureStruct("LegLegAttack2", true));
             bt.Add(new BossTextureStruct("LegLegAttack3", true));
             bt.Add(new BossTextureStruct("LegLegAttack4", true));
             bt.Add(new BossTextureStruct("FangIdle0", true));
             bt.Add(new BossTextureStruct("FangBiteAttack0", true));
             bt.Add(new BossTextureStruct("FangBiteAttack1", true));
             bt.Add(new BossTextureStruct("FangBiteAttack2", true));
             bt.Add(new BossTextureStruct("FangBiteAttack3", true));
             bt.Add(new BossTextureStruct("FangBiteAttack4", true));
             bt.Add(new BossTextureStruct("Blank", true));

            return bt;
        }

        /// <summary>
        /// Lists each frame the spider manifest references, exactly once, with its collision flag:
        /// body frames false, eye, leg and fang frames true, and the shared Blank true.
        /// LoadBossTextures2 loads these from Sprites/Boss/Spider/. A name missing here makes
        /// buildBigAnimation throw, and a repeated name makes LoadBigAnimationFrames throw.
        /// </summary>
        private List<BossTextureStruct> GetSpiderTextureList()
        {
            List<BossTextureStruct> bt = new List<BossTextureStruct>();
             bt.Add(new BossTextureStruct("BodyIdle0", false));
             bt.Add(new BossTextureStruct("BodyLegAttack1", false));
             bt.Add(new BossTextureStruct("BodyLegAttack2", false));
             bt.Add(new BossTextureStruct("BodyLegAttack3", false));
             bt.Add(new BossTextureStruct("BodyHit0", false));
             bt.Add(new BossTextureStruct("BodyDie1", false));
             bt.Add(new BossTextureStruct("BodyDie2", false));
             bt.Add(new BossTextureStruct("BodyFangAttack1", false));
             bt.Add(new BossTextureStruct("BodyFangAttack2", false));
             bt.Add(new BossTextureStruct("BodyFangAttack3", false));
             bt.Add(new BossTextureStruct("EyeIdle0", true));
             bt.Add(new BossTextureStruct("EyeFangAttack1", true));
             bt.Add(new BossTextureStruct("EyeFangAttack2", true));
             bt.Add(new BossTextureStruct("EyeFangAttack3", true));
             bt.Add(new BossTextureStruct("LegIdle0", true));
             bt.Add(new BossTextureStruct("LegLegAttack1", true));
             bt.Add(new BossTextureStruct("LegLegAttack2", true));
             bt.Add(new BossTextureStruct("LegLegAttack3", true));
             bt.Add(new BossTextureStruct("FangIdle0", true));
             bt.Add(new BossTextureStruct("FangFangAttack1", true));
             bt.Add(new BossTextureStruct("FangFangAttack2", true));
             bt.Add(new BossTextureStruct("FangFangAttack3", true));
             bt.Add(new BossTextureStruct("Blank", true));

            return bt;
        }

        /// <summary>
        /// The mummy has a single Body part. Each key is "Body" plus one of the six suffixes
        /// LoadMummyBossPartTextures requests: Run, Idle, Attack, Hit, Die and Dead. Every
        /// animation passes true for collision.
        /// </summary>
        private void PopulateMummyBossManifest()
        {
            MummyBossPartManifest = new Dictionary<string, BossAnimationStruct>();
            MummyBossPartManifest.Add("BodyIdle", new BossAnimationStruct("BodyIdle", 0.1f, true, true, new List<string> { 
                "BodyIdle0",
            }));
            // Ten run frames at 0.2 each, looping.
            MummyBossPartManifest.Add("BodyRun", new BossAnimationStruct("BodyRun", 0.2f, true, true, new List<string> {
                "BodyRun0",
                "BodyRun1",
                "BodyRun2",
                "BodyRun3",
                "BodyRun4",
                "BodyRun5",
                "BodyRun6",
                "BodyRun7",
                "BodyRun8",
                "BodyRun9",
            }));
            // Three attack frames at 0.2, looping.
            MummyBossPartManifest.Add("BodyAttack", new BossAnimationStruct("BodyAttack", 0.2f, true, true, new List<string> {
                "BodyAttack0",
                "BodyAttack1",
                "BodyAttack2",
            }));
            MummyBossPartManifest.Add("BodyHit", new BossAnimationStruct("BodyHit", 0.1f, true, true, new List<string> { 
                "BodyHit0",
            }));
            // Eight frames at 0.5, without looping: the hit frame followed by BodyDie2 through
            // BodyDie8. The mummy texture list has no BodyDie0 or BodyDie1. BodyDead then holds
            // BodyDie8, the last of these frames.
            MummyBossPartManifest.Add("BodyDie", new BossAnimationStruct("BodyDie", 0.5f, false, true, new List<string> { 
                "BodyHit0",
                "BodyDie2",
                "BodyDie3",
                "BodyDie4",
                "BodyDie5",
                "BodyDie6",
                "BodyDie7",
                "BodyDie8",
            }));
            MummyBossPartManifest.Add("BodyDead", new BossAnimationStruct("BodyDead", 1f, false, true, new List<string> { 
                "BodyDie8",
            }));
        }

        /// <summary>
        /// Lists every frame the mummy manifest names, all with collision. Their order does not
        /// matter, because LoadBigAnimationFrames keys them by name.
        /// </summary>
        private List<BossTextureStruct> GetMummyTextureList()
        {
            List<BossTextureStruct> bt = new List<BossTextureStruct>();
            bt.Add(new BossTextureStruct("BodyRun0", true));
            bt.Add(new BossTextureStruct("BodyRun1", true));
            bt.Add(new BossTextureStruct("BodyRun2", true));
            bt.Add(new BossTextureStruct("BodyRun3", true));
            bt.Add(new BossTextureStruct("BodyRun4", true));
            bt.Add(new BossTextureStruct("BodyRun5", true));
            bt.Add(new BossTextureStruct("BodyRun6", true));
            bt.Add(new BossTextureStruct("BodyRun7", true));
            bt.Add(new BossTextureStruct("BodyRun8", true));
            bt.Add(new BossTextureStruct("BodyRun9", true));
            bt.Add(new BossTextureStruct("BodyAttack0", true));
            bt.Add(new BossTextureStruct("BodyAttack1", true));
            bt.Add(new BossTextureStruct("BodyAttack2", true));
            bt.Add(new BossTextureStruct("BodyDie2", true));
            bt.Add(new BossTextureStruct("BodyDie3", true));
            bt.Add(new BossTextureStruct("BodyDie4", true));
            bt.Add(new BossTextureStruct("BodyDie5", true));
            bt.Add(new BossTextureStruct("BodyDie6", true));
            bt.Add(new BossTextureStruct("BodyDie7", true));
            bt.Add(new BossTextureStruct("BodyDie8", true));
            bt.Add(new BossTextureStruct("BodyHit0", true));
            bt.Add(new BossTextureStruct("BodyIdle0", true));

            return bt;
        }

        /// <summary>
        /// The dragon boss is a single Head part with five animations and no Run or special entry,
        /// matching the five keys LoadDragonBossPartTextures requests.
        /// </summary>
        private void PopulateDragonBossManifest()
        {
            DragonBossPartManifest = new Dictionary<string, BossAnimationStruct>();

            DragonBossPartManifest.Add("HeadIdle", new BossAnimationStruct("HeadIdle", 0.1f, true, true, new List<string> { 
                "HeadIdle0",
            }));
            // Plays HeadAttack1 and then HeadAttack2 without looping, unlike the looping spider
            // and robot attacks.
            DragonBossPartManifest.Add("HeadAttack", new BossAnimationStruct("HeadAttack", 0.2f, false, true, new List<string> {
                "HeadAttack1",
                "HeadAttack2",
            }));
            DragonBossPartManifest.Add("HeadHit", new BossAnimationStruct("HeadHit", 0.1f, true, true, new List<string> { 
                "HeadHit0",
            }));
            DragonBossPartManifest.Add("HeadDie", new BossAnimationStruct("HeadDie", 0.5f, false, true, new List<string> { 
                "HeadDie1",
                "HeadDie2",
                "HeadDie3",
            }));
            // Holds the final die frame, HeadDie3.
            DragonBossPartManifest.Add("HeadDead", new BossAnimationStruct("HeadDead", 0.5f, false, true, new List<string> { 
                "HeadDie3",
            }));
        }

        /// <summary>
        /// All seven dragon frames, with collision. They are listed in a different order from the
        /// manifest, which works because lookups go by name.
        /// </summary>
        private List<BossTextureStruct> GetDragonTextureList()
        {
            List<BossTextureStruct> bt = new List<BossTextureStruct>();

            bt.Add(new BossTextureStruct("HeadAttack1", true));
            bt.Add(new BossTextureStruct("HeadAttack2", true));
            bt.Add(new BossTextureStruct("HeadDie1", true));
            bt.Add(new BossTextureStruct("HeadDie2", true));
            bt.Add(new BossTextureStruct("HeadDie3", true));
            bt.Add(new BossTextureStruct("HeadIdle0", true));
            bt.Add(new BossTextureStruct("HeadHit0", true));

            return bt;
        }

        /// <summary>
        /// The robot has a Body part and a Head part. Every head animation has the same frame count
        /// and frame time as its body counterpart; for example, HeadRun and BodyRun both have four
        /// frames at 0.3, and HeadDie and BodyDie both have two frames at 0.5. Blank fills the
        /// positions where the head has no frame of its own.
        /// </summary>
        private void PopulateRobotBossManifest()
        {
            RobotBossPartManifest = new Dictionary<string, BossAnimationStruct>();

            // BODY
            RobotBossPartManifest.Add("BodyIdle", new BossAnimationStruct("BodyIdle", 0.1f, true, false, new List<string> { 
                "BodyIdle0",
            }));
            // The run cycle starts on BodyIdle0 and then plays the three run frames.
            RobotBossPartManifest.Add("BodyRun", new BossAnimationStruct("BodyRun", 0.3f, true, false, new List<string> {
                "BodyIdle0",
                "BodyRun1",
                "BodyRun2",
                "BodyRun3",
            }));
            // The attack ends on BodyIdle0. BodyAttack and BodyJump are the only body animations
            // that pass true for collision.
            RobotBossPartManifest.Add("BodyAttack", new BossAnimationStruct("BodyAttack", 0.2f, true, true, new List<string> {
                "BodyAttack1",
                "BodyAttack2",
                "BodyAttack3",
                "BodyIdle0",
            }));
            // The texture list has no jump frames, so the jump alternates BodyDie1 and BodyIdle0
            // twice, without looping.
            RobotBossPartManifest.Add("BodyJump", new BossAnimationStruct("BodyJump", 0.25f, false, true, new List<string> {
                "BodyDie1",
                "BodyIdle0",
                "BodyDie1",
                "BodyIdle0",
            }));
            RobotBossPartManifest.Add("BodyHit", new BossAnimationStruct("BodyHit", 0.1f, true, false, new List<string> { 
                "BodyHit0",
            }));
            // BodyDie plays BodyDie1 and then BodyDie2 without looping, and BodyDead holds
            // BodyDie2.
            RobotBossPartManifest.Add("BodyDie", new BossAnimationStruct("BodyDie", 0.5f, false, false, new List<string> { 
                "BodyDie1",
                "BodyDie2",
            }));
            RobotBossPartManifest.Add("BodyDead", new BossAnimationStruct("BodyDead", 0.5f, false, false, new List<string> { 
                "BodyDie2",
            }));

            // HEAD
            RobotBossPartManifest.Add("HeadIdle", new BossAnimationStruct("HeadIdle", 0.1f, true, true, new List<string> { 
                "HeadIdle0",
            }));
            // HeadIdle0 appears only on the first run frame and on the last attack and jump
            // frames. Every other position is Blank.
            RobotBossPartManifest.Add("HeadRun", new BossAnimationStruct("HeadRun", 0.3f, true, true, new List<string> {
                "HeadIdle0",
                "Blank",
                "Blank",
                "Blank",
            }));
            RobotBossPartManifest.Add("HeadAttack", new BossAnimationStruct("HeadAttack", 0.2f, true, true, new List<string> {
                "Blank",
                "Blank",
                "Blank",
                "HeadIdle0",
            }));
            RobotBossPartManifest.Add("HeadJump", new BossAnimationStruct("HeadJump", 0.25f, false, true, new List<string> {
                "Blank",
                "Blank",
                "Blank",
                "HeadIdle0",
            }));
            // Hit, die and dead for the head use only Blank and pass false for collision.
            RobotBossPartManifest.Add("HeadHit", new BossAnimationStruct("HeadHit", 0.1f, true, false, new List<string> { 
                "Blank",
            }));
            RobotBossPartManifest.Add("HeadDie", new BossAnimationStruct("HeadDie", 0.5f, false, false, new List<string> { 
                "Blank",
                "Blank",
            }));
            RobotBossPartManifest.Add("HeadDead", new BossAnimationStruct("HeadDead", 0.5f, false, false, new List<string> { 
                "Blank",
            }));
        }

        /// <summary>
        /// Lists every frame the robot manifest names. Blank is the only frame flagged without
        /// collision here, the reverse of the spider list, where Blank has collision.
        /// </summary>
        private List<BossTextureStruct> GetRobotTextureList()
        {
            List<BossTextureStruct> bt = new List<BossTextureStruct>();

            bt.Add(new BossTextureStruct("Blank", false));
            bt.Add(new BossTextureStruct("BodyAttack1", true));
            bt.Add(new BossTextureStruct("BodyAttack2", true));
            bt.Add(new BossTextureStruct("BodyAttack3", true));
            bt.Add(new BossTextureStruct("BodyDie1", true));
            bt.Add(new BossTextureStruct("BodyDie2", true));
            bt.Add(new BossTextureStruct("BodyHit0", true));
            bt.Add(new BossTextureStruct("BodyIdle0", true));
            bt.Add(new BossTextureStruct("BodyRun1", true));
            bt.Add(new BossTextureStruct("BodyRun2", true));
            bt.Add(new BossTextureStruct("BodyRun3", true));
            bt.Add(new BossTextureStruct("HeadIdle0", true));

            return bt;
        }

        /// <summary>
        /// Loads each listed frame from spriteset + name and keys it by name. No separator is
        /// inserted, so spriteset must end with "/"; for example, "Sprites/Boss/Robot/" +
        /// "BodyRun1" gives "Sprites/Boss/Robot/BodyRun1". Each frame's collision flag is passed
        /// into its BigAnimationFrame. Dictionary.Add throws on a repeated name.
        /// </summary>
        private Dictionary<string, BigAnimationFrame> LoadBigAnimationFrames(String spriteset, List<BossTextureStruct> textureList)
        {
            Dictionary<string, BigAnimationFrame> dict = new Dictionary<string, BigAnimationFrame>();
            foreach (BossTextureStruct tstruct in textureList)
            {
                dict.Add(tstruct.name, new BigAnimationFrame(content.Load<Texture2D>(spriteset + tstruct.name), tstruct.hasCollision));
            }
            return dict;
        }

        /// <summary>
        /// Looks up the key in the manifest, then replaces each frame name with its loaded frame
        /// from frameDic, keeping order and repeats; EyeLegAttack therefore yields four entries for
        /// the EyeIdle0 frame. The animation receives the manifest's frame time, looping flag and
        /// animation-level collision flag. A key missing from the manifest, or a frame name missing
        /// from frameDic, throws KeyNotFoundException.
        /// </summary>
        private BigAnimation buildBigAnimation(Dictionary<string, BossAnimationStruct> bossPartManifest, string key, Dictionary<string, BigAnimationFrame> frameDic)
        {
            BigAnimation retAnim = null;

            BossAnimationStruct bstruct = bossPartManifest[key];

            List<BigAnimationFrame> bigList = new List<BigAnimationFrame>();
            foreach (string texName in bstruct.textureNames)
            {
                bigList.Add(frameDic[texName]);
            }

            retAnim = new BigAnimation(bigList, bstruct.frameTime, bstruct.isLooping, bstruct.hasCollision);

            return retAnim;
        }

        /// <summary>
        /// Builds every boss part animation, one boss at a time, in a fixed order per boss:
        /// populate its manifest, load its frames into partDictionary, then build its parts. The
        /// part loaders read partDictionary instead of taking it as an argument, and the next
        /// LoadBigAnimationFrames call overwrites it. A part built after the next boss's load would
        /// therefore look up names in the wrong boss's frames.
        /// </summary>
        private void LoadBossTextures2()
        {
            PopulateSpiderBossManifest();
            partDictionary = LoadBigAnimationFrames("Sprites/Boss/Spider/", GetSpiderTextureList());

            // Created after the spider frames are loaded but before the first Add. All four bosses
            // add to this one dictionary.
            BossTexturesDic = new Dictionary<string, BossTextures>();
            BossTexturesDic.Add("SpiderBody", LoadSpiderBossPartTextures("Body"));
            BossTexturesDic.Add("SpiderEye", LoadSpiderBossPartTextures("Eye"));
            BossTexturesDic.Add("SpiderFang", LoadSpiderBossPartTextures("Fang"));
            BossTexturesDic.Add("SpiderLeg", LoadSpiderBossPartTextures("Leg"));

            PopulateMummyBossManifest();
            // The mummy frames replace the spider frames here. The spider parts were built above,
            // so their animations already hold their own frame lists.
            partDictionary = LoadBigAnimationFrames("Sprites/Boss/Mummy/", GetMummyTextureList());
            BossTexturesDic.Add("MummyBody", LoadMummyBossPartTextures("Body"));

            PopulateDragonBossManifest();
            partDictionary = LoadBigAnimationFrames("Sprites/Boss/Dragon/", GetDragonTextureList());
            BossTexturesDic.Add("DragonHead", LoadDragonBossPartTextures("Head"));

            PopulateRobotBossManifest();
            partDictionary = LoadBigAnimationFrames("Sprites/Boss/Robot/", GetRobotTextureList());
            BossTexturesDic.Add("RobotBody", LoadRobotBossPartTextures("Body"));
            BossTexturesDic.Add("RobotHead", LoadRobotBossPartTextures("Head"));
        }

        #endregion

        #region OLD BOSSES
        /// <summary>
        /// Rebuilds BossTexturesDic with only the four spider parts. It neither populates
        /// SpiderBossPartManifest nor loads partDictionary, so both must already hold spider data
        /// when it runs, or buildBigAnimation throws.
        /// </summary>
        private void LoadBossTextures()
        {
            BossTexturesDic = new Dictionary<string, BossTextures>();

            string spriteset = "Sprites/Boss/Spider/";

            BossTexturesDic.Add("SpiderBody", LoadSpiderBossPartTextures("Body"));
            BossTexturesDic.Add("SpiderEye", LoadSpiderBossPartTextures("Eye"));
            BossTexturesDic.Add("SpiderFang", LoadSpiderBossPartTextures("Fang"));
            BossTexturesDic.Add("SpiderLeg", LoadSpiderBossPartTextures("Leg"));
        }

        /// <summary>
        /// Maps the spider manifest entries onto BossTextures slots: LegAttack fills
        /// attackAnimation and BiteAttack fills special1Animation. moveAnimation is not set,
        /// because the spider manifest has no Run entries. Frames come from whatever partDictionary
        /// holds at the time of the call.
        /// </summary>
        private BossTextures LoadSpiderBossPartTextures(string partname)
        {
            return new BossTextures()
            {
                idleAnimation = buildBigAnimation(SpiderBossPartManifest, partname + "Idle", partDictionary),
                attackAnimation = buildBigAnimation(SpiderBossPartManifest, partname + "LegAttack", partDictionary),
                hitAnimation = buildBigAnimation(SpiderBossPartManifest, partname + "Hit", partDictionary),
                dyingAnimation = buildBigAnimation(SpiderBossPartManifest, partname + "Die", partDictionary),
                special1Animation = buildBigAnimation(SpiderBossPartManifest, partname + "BiteAttack", partDictionary),
                deadAnimation = buildBigAnimation(SpiderBossPartManifest, partname + "Dead", partDictionary),
            };
        }

        /// <summary>
        /// Mummy slots: Run fills moveAnimation, and there is no special1 entry.
        /// </summary>
        private BossTextures LoadMummyBossPartTextures(string partname)
        {
            return new BossTextures()
            {
                moveAnimation = buildBigAnimation(MummyBossPartManifest, partname + "Run", partDictionary),
                idleAnimation = buildBigAnimation(MummyBossPartManifest, partname + "Idle", partDictionary),
                attackAnimation = buildBigAnimation(MummyBossPartManifest, partname + "Attack", partDictionary),
                hitAnimation = buildBigAnimation(MummyBossPartManifest, partname + "Hit", partDictionary),
                dyingAnimation = buildBigAnimation(MummyBossPartManifest, partname + "Die", partDictionary),
                deadAnimation = buildBigAnimation(MummyBossPartManifest, partname + "Dead", partDictionary),
            };
        }

        /// <summary>
        /// Dragon slots: only the five keys the dragon manifest defines, with no move or special
        /// animation.
        /// </summary>
        private BossTextures LoadDragonBossPartTextures(string partname)
        {
            return new BossTextures()
            {
                idleAnimation = buildBigAnimation(DragonBossPartManifest, partname + "Idle", partDictionary),
                attackAnimation = buildBigAnimation(DragonBossPartManifest, partname + "Attack", partDictionary),
                hitAnimation = buildBigAnimation(DragonBossPartManifest, partname + "Hit", partDictionary),
                dyingAnimation = buildBigAnimation(DragonBossPartManifest, partname + "Die", partDictionary),
                deadAnimation = buildBigAnimation(DragonBossPartManifest, partname + "Dead", partDictionary),
            };
        }

        /// <summary>
        /// Robot slots: Run fills moveAnimation and Jump fills special1Animation, so both the body
        /// and the head get seven animations.
        /// </summary>
        private BossTextures LoadRobotBossPartTextures(string partname)
        {
            return new BossTextures()
            {
                idleAnimation = buildBigAnimation(RobotBossPartManifest, partname + "Idle", partDictionary),
                moveAnimation = buildBigAnimation(RobotBossPartManifest, partname + "Run", partDictionary),
                attackAnimation = buildBigAnimation(RobotBossPartManifest, partname + "Attack", partDictionary),
                special1Animation = buildBigAnimation(RobotBossPartManifest, partname + "Jump", partDictionary),
                hitAnimation = buildBigAnimation(RobotBossPartManifest, partname + "Hit", partDictionary),
                dyingAnimation = buildBigAnimation(RobotBossPartManifest, partname + "Die", partDictionary),
                deadAnimation = buildBigAnimation(RobotBossPartManifest, partname + "Dead", partDictionary),
            };
        }

        /// <summary>
        /// Builds spider-style part animations directly from numbered assets through LoadAnimation,
        /// without a manifest. Each count is the number of numbered files tried; for example,
        /// LegAttack with 5 loads indices 0 to 4. No deadAnimation is set here.
        /// </summary>
        private BossTextures LoadBossPartTexturesOld(string spriteset, string partname)
        {
            return new BossTextures()
            {
                idleAnimation = LoadAnimation(spriteset, partname, "Idle", 1, 0.1f, true),
                attackAnimation = LoadAnimation(spriteset, partname, "LegAttack", 5, 0.2f, true),
                hitAnimation = LoadAnimation(spriteset, partname, "Hit", 1, 0.1f, true),
                dyingAnimation = LoadAnimation(spriteset, partname, "Die", 3, 0.5f, false),
                special1Animation = LoadAnimation(spriteset, partname, "BiteAttack", 5, 0.2f, true),
            };
        }

        /// <summary>
        /// Loads count frames named spriteSet + partName + animName + index and builds a
        /// BigAnimation with collision set to true. For example, "Sprites/Boss/Spider/" + "Eye" +
        /// "Idle" + 0 gives "Sprites/Boss/Spider/EyeIdle0". If any load in the loop throws, the
        /// catch adds count loads of the Blank asset from the same folder to the list and builds
        /// the animation from that list. The Blank load is not guarded, so a missing Blank asset
        /// escapes to the caller.
        /// </summary>
        private BigAnimation LoadAnimation(string spriteSet, string partName, string animName, int count, float frameDelay, bool repeat)
        {
            BigAnimation retAnim = null;
            List<Texture2D> thelist = new List<Texture2D>();
            try
            {
                for (int i = 0; i < count; i++)
                {
                    Texture2D tex = content.Load<Texture2D>(spriteSet + "" + partName + "" + animName + "" + i);
                    thelist.Add(tex);
                }

                retAnim = new BigAnimation(thelist, frameDelay, repeat,true);
            }
            catch (Exception)
            {
                for (int i = 0; i < count; i++)
                {
                    Texture2D tex = content.Load<Texture2D>(spriteSet + "" + "Blank");
                    thelist.Add(tex);
                }

                retAnim = new BigAnimation(thelist, frameDelay, repeat,true);
            }

            return retAnim;
        }
        #endregion

        /// <summary>
        /// Loads every spider frame named by GetSpiderTextureList into a plain list, in list order,
        /// without collision data or name keys.
        /// </summary>
        private List<Texture2D> TestLoadBigTextures()
        {
            List<BossTextureStruct> bt = GetSpiderTextureList();
            List<Texture2D> thelist = new List<Texture2D>();
            string spriteset = "Sprites/Boss/Spider/";
            foreach (BossTextureStruct tstruct in bt)
            {
                thelist.Add(content.Load<Texture2D>(spriteset + tstruct.name));
            }

            return thelist;
        }

        /// <summary>
        /// Wraps each test-loaded spider texture in a BigAnimationFrame with collision false. The
        /// frames are held only in a local list.
        /// </summary>
        private void TestLoadBigColorArrays()
        {
            List<Texture2D> tex2dList = TestLoadBigTextures();

            List<BigAnimationFrame> bal = new List<BigAnimationFrame>();
            foreach (Texture2D tex in tex2dList)
            {
                bal.Add(new BigAnimationFrame(tex, false));

            }
        }

        /// <summary>
        /// Runs each category loader once, in order. The numbered steps do not depend on one
        /// another; the only ordering need is that the white pixel is loaded before them.
        /// </summary>
        private void LoadTextures()
        {
            // Loaded before step 1 because getEnemySet, getEnemySetIdleOnly, LoadPlayerTextures
            // and the weapon loaders copy this field into the sets they build.
            WhitePixelTexture = content.Load<Texture2D>("Test/WhitePixel");
            //1. Load Enemy Textures
            LoadEnemyTextures();
            //2. Load Player Style Textures
            LoadPlayerTextures();
            //3. Load Weapons Textures
            LoadWepTextures();
            //3.5 Load Ranged Weapon Textures
            LoadRangedWepTextures();
            //4. Load HUD Textures
            LoadHUDTextures();
            //5. Load Menu Textures
            LoadMenuTextures();
            //6. Load Fonts
            LoadGameFonts();
            //7. Load Item Textures
            LoadItemTextures();
            //8. Load Boss Textures
            LoadBossTextures2();
            //9. Load Particles
            LoadParticleTextures();
        }

        #region Structs
        /// <summary>
        /// One boss frame to load: its asset name relative to the boss folder, and whether its
        /// BigAnimationFrame is created with collision.
        /// </summary>
        private struct BossTextureStruct
        {
            public string name;
            public bool hasCollision;

            public BossTextureStruct(string name, bool hasCollision)
            {
                this.name = name;
                this.hasCollision = hasCollision;
            }
        }

        /// <summary>
        /// One manifest entry. buildBigAnimation reads frameTime, isLooping, hasCollision and
        /// textureNames; name repeats the dictionary key the entry is stored under.
        /// </summary>
        private struct BossAnimationStruct
        {
            public string name;
            public float frameTime;
            public bool isLooping;
            public bool hasCollision;

            /// <summary>
            /// Frame names in play order. Repeats are allowed, and each name must exist in the
            /// frame dictionary the animation is built from.
            /// </summary>
            public List<string> textureNames;

            public BossAnimationStruct(string name, float frametime, bool isLooping, bool hasCollision,
                List<string> textureNames)
            {
                this.name = name;
                this.frameTime = frametime;
                this.isLooping = isLooping;
                this.hasCollision = hasCollision;
                this.textureNames = textureNames;
                
            }
        }
        #endregion
    }
}
