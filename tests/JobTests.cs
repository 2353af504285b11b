/*
 * Drives the full game through TestGame, one test per player job: it taps or holds keys, runs the
 * game on, and asserts on states and component properties. Several checks read private fields by
 * name through TestGame.Field, such as youScored, versionText and the high-score columns, so those
 * field names are part of what these tests depend on. Guide.IsTrialMode starts true, so a plain
 * TestGame plays a trial. Tests that need a bought game or a signed-in gamer pass bought and
 * gamertag, and Job11 clears IsTrialMode itself.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using AlienSuperMegaBlaster;
using AlienSuperMegaBlaster.Input;
using AlienSuperMegaBlaster.Menus;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ArcadeGame.Tests
{
    /// <summary>One test for each job a player has, through the game as Game1 joins it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Reads the first entry of the private _volume array inside the service's category field,
        /// so checks see what the audio category holds and not only the service's multiplier.
        /// </summary>
        private static float CategoryVolume(SoundService sound, string category)
        {
            return ((float[])TestGame.Field(TestGame.Field(sound, category), "_volume"))[0];
        }

        [Fact]
        public void Job01_StartOpensWindowAndSplashLeadsToTheMainMenu()
        {
            using (var game = new TestGame())
            {
                // The back buffer must be 1280 by 720 from construction.
                Assert.Equal(1280, game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                // Enter during the early splash must not skip it; only after Run(500) does Enter
                // reach the main menu.
                game.Tap(Keys.Enter, 100);
                Assert.Equal(GameStates.SplashScreen, game.State);

                game.Run(500);
                game.Tap(Keys.Enter, 100);
                Assert.Equal(GameStates.StartGame, game.State);
                // With only the keyboard used, the primary player is PlayerIndex.One.
                Assert.Equal(PlayerIndex.One, InputHelper.PrimaryPlayerIndex);
            }
        }

        [Fact]
        public void Job02_MainMenuMovesOverEnabledItemsAndOffersThePurchaseInTrial()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                var menu = game.Get<StartPlayingMenuComponent>();
                // In trial, High Scores (item 2) is disabled while Buy Now (item 5) is enabled and
                // shown, the reverse of what Job11 checks after buying.
                Assert.Equal(new[] { "New Game", "Options", "High Scores", "Credits", "Exit to XBox Dashboard", "Buy Now !!!" },
                             menu.Items.Select(i => i.Name));
                Assert.True(menu.Items[2].IsDisabled);
                Assert.False(menu.Items[5].IsDisabled);
                Assert.True(menu.Items[5].IsVisible);

                // Selection starts on New Game. Down gives Options, the next Down skips the
                // disabled High Scores to Credits, and Up skips it again back to Options.
                game.Tap(Keys.Down, 250, 25);
                Assert.Same(menu.Items[1], menu.SelectedItem);
                game.Tap(Keys.Down, 300);
                Assert.Same(menu.Items[3], menu.SelectedItem);
                game.Tap(Keys.Up, 300);
                Assert.Same(menu.Items[1], menu.SelectedItem);
            }
        }

        [Fact]
        public void Job03_PlayALevelFromTheFileMovingFiringAndScoring()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                Assert.Equal(GameStates.Playing, game.State);
                var fleet = game.Get<InvationComponent>().Level;
                Assert.Equal(0, fleet.Template.Level);
                // Row counts include spacers, since they are plain entries of each row.
                Assert.Equal(new[] { 5, 3 }, fleet.Select(row => row.Count));
                Assert.Equal(AlienType.Small2, fleet[1][1].AlienType);

                game.Run(1000);
                // Control is held through Run(17) and released by Press with no keys, which must
                // leave exactly one shot in flight.
                game.Press(Keys.LeftControl);
                game.Run(17);
                game.Press();
                Assert.Equal(1, game.ActiveShots);
                // By Run(1100) that shot has hit the Small2 at fleet[1][1], deactivating it and
                // scoring at least 20.
                game.Run(1100);
                Assert.False(fleet[1][1].Active);
                Assert.True(game.Get<ScoreComponent>().Score >= 20);

                var player = game.Get<PlayerComponent>();
                // Holding Left through Run(170) must carry the ship's X below 400.
                game.Press(Keys.Left);
                game.Run(170);
                Assert.True(player.X < 400);
            }
        }

        [Fact]
        public void Job04_ShieldsStartAtThreeGuardForTwoSecondsAndSAddsOne()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                var player = game.Get<PlayerComponent>();
                Assert.Equal(3, player.ShieldCount);

                // Alt raises the shields and spends one of the three.
                game.Tap(Keys.LeftAlt);
                Assert.True(player.ShieldsActived);
                Assert.Equal(2, player.ShieldCount);
                // Shrapnel placed on the ship while shields are up must leave it alive.
                game.ShrapnelOnShip();
                game.Run(300);
                Assert.True(player.IsAlive);
                // After Run(300) plus Run(1800), just over two seconds from the tap, the shields
                // have dropped.
                game.Run(1800);
                Assert.False(player.ShieldsActived);

                // S adds a shield, bringing the count back to 3.
                game.Tap(Keys.S);
                Assert.Equal(3, player.ShieldCount);
            }
        }

        [Fact]
        public void Job05_ClearedLevelStartsTheNextFleet()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                // Every entry, spacers included, is deactivated, so each row's ActiveCount is
                // zero; one Run(17) must then bring in level 1.
                foreach (var alien in game.Get<InvationComponent>().Level.SelectMany(row => row))
                    alien.Active = false;
                game.Run(17);

                Assert.Equal(1, game.Get<LevelComponent>().Level);
                Assert.Equal(1, game.Get<InvationComponent>().Level.Template.Level);
                Assert.Equal(GameStates.Playing, game.State);
            }
        }

        [Fact]
        public void Job06_ShrapnelKillsTheShipAndGameOverContinuesToTheMenu()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                // With shields down, shrapnel on the ship reaches game over within Run(50).
                game.ShrapnelOnShip();
                game.Run(50);

                Assert.Equal(GameStates.GameOver, game.State);
                Assert.False(game.Get<PlayerComponent>().IsAlive);
                Assert.Equal("You Scored: 0", TestGame.Field(game.Get<GameOverComponent>(), "youScored"));
                // Space after Run(1500) leaves game over for the main menu.
                game.Run(1500);
                game.Tap(Keys.Space);
                Assert.Equal(GameStates.StartGame, game.State);
            }
        }

        [Fact]
        public void Job07_PauseResumesOnYesAndGoesToTheMenuOnNo()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                var pause = game.Get<PauseComponent>();
                var player = game.Get<PlayerComponent>();
                // P opens the pause prompt and disables the player; Y closes it and enables the
                // player again, still in Playing.
                game.Run(400);
                game.Tap(Keys.P, 600);
                Assert.True(pause.Visible);
                Assert.False(player.Enabled);

                game.Tap(Keys.Y);
                Assert.False(pause.Visible);
                Assert.True(player.Enabled);
                Assert.Equal(GameStates.Playing, game.State);

                // A second pause answered with N abandons the game for the main menu.
                game.Tap(Keys.P, 600);
                game.Tap(Keys.N);
                Assert.Equal(GameStates.StartGame, game.State);
            }
        }

        [Fact]
        public void Job08_QuitPromptReturnsOnNoAndOffersThePurchaseOnYesInTrial()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                var quit = game.Get<DoYouWantToQuitComponent>();
                // Q shows the quit prompt and disables the main menu; N hides the prompt and
                // enables the menu again.
                game.Tap(Keys.Q, 600);
                Assert.True(quit.Visible);
                Assert.Equal("Do you want to Exit?", quit.QuestionText);
                Assert.False(game.Get<StartPlayingMenuComponent>().Enabled);

                game.Tap(Keys.N);
                Assert.False(quit.Visible);
                Assert.True(game.Get<StartPlayingMenuComponent>().Enabled);

                // Escape also opens the prompt. In trial, Y leads to OfferPurchase instead of
                // exiting, and N there ends in Exit.
                game.Tap(Keys.Escape, 600);
                game.Tap(Keys.Y, 600);
                Assert.Equal(GameStates.OfferPurchase, game.State);
                game.Tap(Keys.N);
                Assert.Equal(GameStates.Exit, game.State);
            }
        }

        [Fact]
        public void Job09_OptionsSlidersSetTheCategoryVolumes()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                // Options is one Down from New Game, and each volume slider offers 11 settings.
                game.Tap(Keys.Down, 300);
                game.Tap(Keys.Enter, 600);
                Assert.Equal(GameStates.Options, game.State);
                var sound = game.Get<SoundService>();
                Assert.Equal(11, ((SliderMenuItem<float>)game.Get<OptionsMenuItemsComponent>().Items[0]).SliderSettings.Count);

                // One Left on the music slider and two on the effects slider give 0.9 and 0.8, and
                // the same values must reach the music and default audio categories.
                game.Tap(Keys.Left, 300);
                game.Tap(Keys.Down, 300);
                game.Tap(Keys.Left, 250, 25);
                game.Tap(Keys.Left, 300);
                Assert.Equal(0.9f, sound.MusicVolumeMultiplier, 3);
                Assert.Equal(0.8f, sound.EffectVolumeMuliplier, 3);
                Assert.Equal(0.9f, CategoryVolume(sound, "musicCategory"), 3);
                Assert.Equal(0.8f, CategoryVolume(sound, "defaultCategory"), 3);

                // Enter on the effects slider then leaves SelectedValue at 9 and the effects
                // multiplier at 0.9.
                game.Tap(Keys.Enter, 300);
                Assert.Equal(9, ((SliderMenuItem<float>)game.Get<OptionsMenuItemsComponent>().Items[1]).SelectedValue);
                Assert.Equal(0.9f, sound.EffectVolumeMuliplier, 3);
            }
        }

        [Fact]
        public void Job10_CreditsShowTheVersionAndSpaceReturns()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                // Three Ups from New Game wrap past Buy Now and Exit to Credits, item 3.
                game.Tap(Keys.Up, 300);
                game.Tap(Keys.Up, 300);
                game.Tap(Keys.Up, 300);
                game.Tap(Keys.Enter, 1600, 25);
                Assert.Equal(GameStates.Credits, game.State);
                Assert.StartsWith(" Version=", (string)TestGame.Field(game.Get<CreditsComponent>(), "versionText"));

                // Space leaves the credits for the main menu.
                game.Tap(Keys.Space);
                Assert.Equal(GameStates.StartGame, game.State);
            }
        }

        [Fact]
        public void Job11_OfferAsksToSignInAndThanksOnceBought()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                // One Up from New Game wraps to Buy Now.
                game.Tap(Keys.Up, 300);
                game.Tap(Keys.Enter, 600);
                var offer = game.Get<OfferComponent>();
                Assert.Equal(GameStates.OfferPurchase, game.State);
                Assert.Equal("You must sign in to XBox Live to make a purchase", TestGame.Field(offer, "signInDisplayMessage"));

                // Y keeps the offer open, since Guide.ShowSignIn signs nobody in; N returns to the
                // menu.
                game.Tap(Keys.Y);
                Assert.Equal(GameStates.OfferPurchase, game.State);
                game.Tap(Keys.N, 800);
                Assert.Equal(GameStates.StartGame, game.State);

                // Opening the offer again and clearing IsTrialMode moves the game to ThankYou
                // within one Run(17).
                game.Tap(Keys.Enter, 100);
                Guide.IsTrialMode = false;
                game.Run(17);
                Assert.Equal(GameStates.ThankYou, game.State);
                game.Run(1500);
                game.Tap(Keys.Space);
                Assert.Equal(GameStates.StartGame, game.State);
                // Once bought, High Scores is enabled and Buy Now is hidden.
                var menu = game.Get<StartPlayingMenuComponent>();
                Assert.False(menu.Items[2].IsDisabled);
                Assert.False(menu.Items[5].IsVisible);
            }
        }

        /// <summary>Plays a bought game to game over with 100 points and the given checkpoint.</summary>
        private static void ScoreAndDie(TestGame game, int checkPoint)
        {
            game.NewGame();
            Assert.Equal(GameStates.Playing, game.State);
            // A Large2 hit by a player bullet gives the 100 points that callers check.
            game.Get<ScoreComponent>().IncrementScore(AlienType.Large2, new Bullet(BulletType.Player));
            // Job14 reads this checkpoint back after restarting the game.
            game.Get<LevelComponent>().CheckPointReached = checkPoint;
            game.ShrapnelOnShip();
            game.Run(1600);
            Assert.Equal(GameStates.GameOver, game.State);
            game.Tap(Keys.Space);
        }

        [Fact]
        public void Job12_HighScoresShowTheNewEntryAndPadYWithBClearsThem()
        {
            using (var game = new TestGame(bought: true, gamertag: "Tester"))
            {
                ScoreAndDie(game, 0);
                Assert.Equal(GameStates.HighScoreEndGame, game.State);
                var table = game.Get<HighScoreComponent>();
                // The new entry is first in a ten-row table, named Tester, with its score as seven
                // zero-padded digits.
                Assert.Equal(0, table.HighScoreIndex);
                var names = (string[])TestGame.Field(TestGame.Field(table, "playerNameColumn"), "displayText");
                var scores = (string[])TestGame.Field(TestGame.Field(table, "scoreColumn"), "displayText");
                Assert.Equal(10, scores.Length);
                Assert.Equal("Tester", names[0]);
                Assert.Equal("0000100", scores[0]);

                game.Run(1500);
                // Space leaves the table; with the game bought, two Downs reach the now-enabled
                // High Scores item.
                game.Tap(Keys.Space, 800);
                game.Tap(Keys.Down, 300);
                game.Tap(Keys.Down, 300);
                game.Tap(Keys.Enter, 100);
                Assert.Equal(GameStates.HighScoreMenu, game.State);
                // The pad states are set directly, Y and B held now and nothing before; one
                // save-service Update must then clear the table so the top score is 0.
                InputHelper.LastGamePadState1 = new GamePadState();
                InputHelper.GamePadState1 = new GamePadState(Vector2.Zero, Vector2.Zero, 0, 0, Buttons.Y | Buttons.B);
                game.Get<SaveDataService>().Update(new GameTime());
                Assert.Equal(0, game.Get<SaveDataService>().HighScoreData.Score[0]);
            }
        }

        [Fact]
        public void Job13_StartLevelChoiceUpToTheCheckpointStartsThere()
        {
            using (var game = new TestGame(bought: true, gamertag: "Tester"))
            {
                game.ToMenu();
                // Checkpoint 5 is saved before Enter opens the level choice for the signed-in
                // gamer.
                game.Get<SaveDataService>().SaveCheckpointData(PlayerIndex.One, 5);
                game.Tap(Keys.Enter, 1100, 25);
                Assert.Equal(GameStates.SelectStartLevel, game.State);
                var select = game.Get<SelectLevelComponent>();
                Assert.Equal("Start at Level: 05 (max 05)", TestGame.Field(select, "startLevelDisplayMessage"));
                // The signed-in gamer's picture must have been loaded for the icon.
                Assert.NotNull(TestGame.Field(game.Get<GamerTagIconComponent>(), "picture"));

                // Right cannot go past the maximum; two Lefts end on template level 2.
                game.Tap(Keys.Right, 150);
                Assert.Equal("Start at Level: 05 (max 05)", TestGame.Field(select, "startLevelDisplayMessage"));
                game.Tap(Keys.Left, 150);
                game.Tap(Keys.Left, 150);
                Assert.Equal(2, ((Level)TestGame.Field(select, "alienRows")).Template.Level);

                // Enter starts play at level 2 in both LevelComponent and the invasion.
                game.Tap(Keys.Enter);
                Assert.Equal(GameStates.Playing, game.State);
                Assert.Equal(2, game.Get<LevelComponent>().Level);
                Assert.Equal(2, game.Get<InvationComponent>().Level.Template.Level);
            }
        }

        [Fact]
        public void Job14_HighScoresAndCheckpointAreSavedAsXmlAndReadBack()
        {
            // Each run saves to a fresh folder, removed in finally even when an assertion fails.
            var folder = TestGame.NewSaveFolder();
            try
            {
                using (var game = new TestGame(bought: true, gamertag: "Tester", saveFolder: folder))
                {
                    ScoreAndDie(game, 5);
                }
                // The path is root, container name and file name, as SharedSaveDevice.Save builds
                // it.
                var file = Path.Combine(folder, "ASMBHighScoreContainer", "ASMBHighScore.xml");
                Assert.Contains("<HighScoreData", File.ReadAllText(file));

                // A second game on the same folder must read back 100, Tester and checkpoint 5.
                using (var game = new TestGame(bought: true, gamertag: "Tester", saveFolder: folder))
                {
                    game.ToMenu();
                    var save = game.Get<SaveDataService>();
                    Assert.Equal(100, save.LoadHighScoreData().Score[0]);
                    Assert.Equal("Tester", save.HighScoreData.PlayerName[0]);
                    Assert.Equal(5, save.GetCheckPoint(PlayerIndex.One));
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void Job15_ThemePlaysFromTheSplashEveryCuePlaysAndPlayHalvesTheMusic()
        {
            using (var game = new TestGame())
            {
                var sound = game.Get<SoundService>();
                // The theme is already playing once the game is built, before any input.
                Assert.True(sound.IsThemePlaying);
                // Every cue is played once, each AlienType's death included, and the shield cue
                // plays only until DeActivateShield.
                sound.PlayKeyPress();
                sound.PlayerLazer();
                sound.ActivateShield();
                var shieldCue = (Microsoft.Xna.Framework.Audio.Cue)TestGame.Field(sound, "activateShield");
                Assert.True(shieldCue.IsPlaying);
                sound.DeActivateShield();
                Assert.False(shieldCue.IsPlaying);
                sound.AddShield();
                foreach (AlienType type in Enum.GetValues(typeof(AlienType)))
                    sound.AlienDeath(type);
                sound.PlayerDeath();

                // Starting play sets the music category to 0.5.
                game.NewGame();
                Assert.Equal(0.5f, CategoryVolume(sound, "musicCategory"), 3);
            }
        }

        [Fact]
        public void Job16_ExitClosesTheGame()
        {
            using (var game = new TestGame(bought: true))
            {
                // Game's private _shouldExit shows whether Exit was requested.
                var shouldExit = typeof(Game).GetField("_shouldExit", BindingFlags.NonPublic | BindingFlags.Instance);
                game.ToMenu();
                game.Tap(Keys.Q, 600);
                Assert.False((bool)shouldExit.GetValue(game));
                // In a bought game, Y on the quit prompt goes straight to Exit and requests the
                // close, unlike the trial path in Job08.
                game.Tap(Keys.Y);
                Assert.Equal(GameStates.Exit, game.State);
                Assert.True((bool)shouldExit.GetValue(game));
            }
        }
    }
}
