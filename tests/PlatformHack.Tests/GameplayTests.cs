/*
 * Plays small maps that each test writes through GameDriver and checks gameplay rules. It covers a
 * sword kill giving orbs and XP, keys and doors, chests, spinning blades, a boss web's bounce,
 * boss deaths being saved, the second key layout, and a bought shield absorbing a shot. Each map
 * row is a string of tile characters, with the player at P and a floor of # along the bottom row.
 * Tests that need a save slot go through NewGame before building their map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace PlatformHack.Tests
{
    [Collection("Game")]
    public class GameplayTests
    {
        /// <summary>
        /// Each test gets a fresh game with hints off and the experience LoadBuffedXP(5) builds.
        /// Both are set before any PlayMap, so the level is made after them.
        /// </summary>
        static GameDriver Driver()
        {
            GameDriver driver = new GameDriver();
            driver.Game.gameOption.hintOptions = GameOptions.HintOptions.Off;
            driver.Game.thisSaveGameData.playerExperience = Experience.LoadBuffedXP(5);
            return driver;
        }

        [Fact]
        public void AnEnemyKilledWithTheSwordDropsOrbsThatRaiseTheXP()
        {
            using (GameDriver driver = Driver())
            {
                driver.Game.thisSaveGameData.playerInventory.Sword = true;
                Level level = driver.PlayMap(GameWorlds.Forest1, 5,
                    "....................",
                    "....................",
                    "....................",
                    "....................",
                    "....................",
                    ".P....C.............",
                    "####################");

                // A short press of Right points the player toward the enemy C, then LeftShift is
                // held until the kill leaves orbs in the level.
                driver.Press(Keys.Right);
                driver.HoldUntil(Keys.LeftShift, () => level.orbList.Count > 0);
                driver.FramesUntil(() => level.player.playerExperience.xp > 0);
                Assert.Equal(1, level.player.playerExperience.enemiesKilled);

                // fifteen orbs' worth arrives as ten orbs that carry all of it
                List<Orb> orbs = Orb.SpawnRandomOrbs(Vector2.Zero, 15, level);
                // The orb count is capped at ten, yet their xp must add up to fifteen times the
                // per-enemy XP for Forest1 at the player's level, so the cap loses no XP.
                Assert.Equal(10, orbs.Count);
                Assert.Equal(15 * Experience.getEnemyXP(GameWorlds.Forest1, level.player.playerExperience.level), orbs.Sum(o => o.xp));
            }
        }
    
        [Fact]
        public void AKeyOpensItsDoor()
        {
            using (GameDriver driver = Driver())
            {
                Level level = driver.PlayMap(GameWorlds.Forest1, 5,
                    "..........#.........",
                    "..........#.........",
                    "..........#.........",
                    "..........D.........",
                    "..........D.........",
                    ".P...d....D.........",
                    "####################");

                // tiles is indexed [column, row]: column 10 of row 5 is the lowest D, which must
                // be solid before the key is taken.
                Assert.Equal(TileCollision.Impassable, level.tiles[10, 5].Collision);
                // Walking right passes the key d at column 5. Getting beyond 11 tile widths means
                // the player is past the door column 10, which needs the door open.
                driver.HoldUntil(Keys.Right, () => level.player.Position.X > 11 * Tile.Width);
                Assert.True(level.player.playerInventory.hasKey('D'));
            }
        }

        [Fact]
        public void AChestGivesItsItem()
        {
            using (GameDriver driver = Driver())
            {
                Level level = driver.PlayMap(GameWorlds.Forest1, 5,
                    "....................",
                    "....................",
                    "....................",
                    ".....g...P..........",
                    "####################");

                // The player starts at column 9 and walks left to the chest g at column 5 until it
                // opens; this chest must give the gun.
                driver.HoldUntil(Keys.Left, () => !level.chestList[0].isClosed);
                Assert.True(level.player.playerInventory.Gun);
                // the chest is drawn centred on its cell, and opens only when the player reaches it
                Assert.True(level.player.BoundingRectangle.Intersects(level.GetBounds(5, 3)));
            }
        }

        [Fact]
        public void AChestPopupClosingUnderTheCompleteScreenLeavesOneScreenAndAddsTheTimeOnce()
        {
            using (GameDriver driver = Driver())
            {
                driver.NewGame("Bob");
                Level level = driver.PlayMap(GameWorlds.Forest1, 5,
                    "....................",
                    "....................",
                    "....................",
                    ".P..g...X...........",
                    "####################");
                float before = level.player.playerExperience.timePlayed;

                // Walking right opens the chest at column 4 on the way to the exit X at column 8;
                // the wait ends when the level complete screen is on top.
                driver.HoldUntil(Keys.Right, () => driver.Top<GameScreen>() is LevelCompleteScreen);
                Assert.False(level.chestList[0].isClosed);
                // After 180 more frames only one complete screen may exist, and the level's played
                // seconds must have been added to timePlayed exactly once.
                driver.Frames(180);

                Assert.Single(driver.Game.screenManager.GetScreens().OfType<LevelCompleteScreen>());
                Assert.Equal(before + level.playedSeconds, level.player.playerExperience.timePlayed);
            }
        }

        [Fact]
        public void ASpinningBladeHurtsThePlayer()
        {
            using (GameDriver driver = Driver())
            {
                Level level = driver.PlayMap(GameWorlds.Forest1, 5,
                    "....................",
                    "....................",
                    "....................",
                    "......%.............",
                    "....................",
                    ".P..................",
                    "####################");
                int full = level.player.hitPoints;

                // Passes as soon as any damage lands; FramesUntil throws after 600 frames if the
                // blade at column 6 never hurts the player walking right.
                driver.HoldUntil(Keys.Right, () => level.player.hitPoints < full);
            }
        }

        [Fact]
        public void AThrownWebBouncesOffTheFloorAndIsThenRemoved()
        {
            using (GameDriver driver = Driver())
            {
                Level level = driver.PlayMap(GameWorlds.Forest1, 5,
                    "....................",
                    "....................",
                    "....................",
                    ".P..................",
                    "####################");
                // Reflection reads Level's private enemyThrown list, so the web can be followed
                // and its removal seen.
                List<Thrown> enemyThrown = (List<Thrown>)typeof(Level).GetField("enemyThrown", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(level);
                // Starts at column 15, row 2, heading down (positive Y) toward the floor, which is
                // row 4.
                level.spawnBossWeb(new Vector2(15 * Tile.Width, 2 * Tile.Height), Vector2.UnitY, 1);
                Thrown web = enemyThrown[0];

                // bounceCount reaching 0 marks the bounce. Just after it the web must move up
                // (negative Y) with its top still above the floor row's top edge at 4 tile
                // heights.
                driver.FramesUntil(() => web.bounceCount == 0, 120);
                Assert.True(web.vel.Y < 0);
                Assert.True(web.BoundingRectangle.Top < 4 * Tile.Height);
                // Once bounced, the web must leave the list within 120 more frames.
                driver.FramesUntil(() => !enemyThrown.Contains(web), 120);
            }
        }

        [Theory]
        [InlineData(13)]
        [InlineData(23)]
        [InlineData(33)]
        [InlineData(44)]
        public void AKilledBossSavesItsDeathAndLeavesAnExit(int levelIndex)
        {
            using (GameDriver driver = Driver())
            {
                driver.NewGame("Bob");
                driver.Game.ChangeLevel(levelIndex);
                // ChangeLevel starts loading the boss level; play begins only when loading ends.
                driver.FramesUntil(() => !driver.Game.currentLevel.isLoading);
                Level level = driver.Game.currentLevel;
                WeaponData gun = new WeaponData(WeaponTypes.pistol, 30);
                // Damage is raised to 10000 so that any single hit is enough.
                gun.damage = 10000;

                // Each frame until the boss is dead, one player bullet flies at it from 20 pixels
                // beyond each side. The wait ends when exit tiles appear, allowing up to 3000
                // frames.
                driver.FramesUntil(() =>
                {
                    Rectangle bounds = level.boss.BoundingRectangle;
                    if (level.boss.BossMode != Boss.Mode.Dead)
                    {
                        level.spawnBullet(new Vector2(bounds.Left - 20, bounds.Center.Y), Vector2.UnitX, gun, true, BulletTypes.player);
                        level.spawnBullet(new Vector2(bounds.Right + 20, bounds.Center.Y), -Vector2.UnitX, gun, true, BulletTypes.player);
                    }
                    return level.exitTiles.Count > 0;
                }, 3000);

                // Slot 0 is the first slot, which NewGame filled. Any one of the four boss flags
                // being set passes, since the four levels each have a different boss.
                SaveGameData saved = driver.Game.thisSaveGameList.GetSavedGameData(0);
                Assert.True(saved.SpiderDead || saved.DragonDead || saved.MummyDead || saved.RobotDead);
            }
        }

        [Fact]
        public void TheSecondLayoutsUseKeyRegistersInPlay()
        {
            using (GameDriver driver = Driver())
            {
                driver.PlayMap(GameWorlds.Forest1, 5, "....", ".P..", "####");
                // The layout switches after the level is running; holding U for two frames must
                // then register as the Use button.
                driver.Game.gameInput.MapButtons2();

                driver.Hold(Keys.U);
                driver.Frames(2);
                Assert.True(driver.Game.gameInput.UseButton.isPressed);
            }
        }

        [Fact]
        public void ABoughtShieldBlocksAnEnemyShot()
        {
            using (GameDriver driver = Driver())
            {
                driver.Game.thisSaveGameData.playerExperience = Experience.LoadBuffedXP(30);
                driver.Game.thisSaveGameData.playerPowers.ActivatePower("Super Shield");
                Level level = driver.PlayMap(GameWorlds.Forest1, 5,
                    "....................",
                    "....................",
                    "....................",
                    ".P..................",
                    "####################");
                // Q must make the Super Shield the selected power.
                driver.Press(Keys.Q);
                Assert.Equal(AttackDefendPower.SuperShield, level.player.playerInventory.attackPowerSelected);
                int full = level.player.hitPoints;

                // Z stays held for the rest of the test, so the shield is raised and kept up; the
                // wait ends once the level holds a defend power.
                driver.Hold(Keys.Z);
                driver.FramesUntil(() => level.playerDefendPower != null);
                // An enemy bullet with level 5 weapon damage starts 200 pixels right of and 50
                // above the player, flying left toward it.
                level.spawnBullet(level.player.Position + new Vector2(200, -50), -Vector2.UnitX, WeaponData.GetWeaponDmg(5), false, BulletTypes.enemy);
                int lowest = full;
                // The lowest hit points over 30 frames are tracked, so a hit on any frame counts,
                // not only one still showing at the end.
                for (int i = 0; i < 30; i++)
                {
                    driver.Frames(1);
                    lowest = Math.Min(lowest, level.player.hitPoints);
                }
                Assert.NotNull(level.playerDefendPower);
                Assert.Equal(full, lowest);
            }
        }
    }
}
