/*
 * Runs the gameplay rules through a whole TestGame: fleet loading and row layout, menu and slider
 * input, state switching, firing, shields, scoring, shrapnel, level ends, checkpoints and the
 * trial limit. Most tests start from NewGame or ToMenu and then advance time in frames of 17 ms.
 * The outcomes are read back from the resolved components. Several tests skip clearing a level by
 * play: they set LevelComponent.Level and deactivate the fleet with ClearFleet, so the next frames
 * take the level-end path.
 */
using System.IO;
using System.Linq;
using AlienSuperMegaBlaster;
using AlienSuperMegaBlaster.Menus;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace ArcadeGame.Tests
{
    /// <summary>The rules the jobs rest on, each part with its related cases together.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Deactivates every alien in every row. This leaves the fleet empty without any score or
        /// shrapnel.
        /// </summary>
        private static void ClearFleet(TestGame game)
        {
            foreach (var alien in game.Get<InvationComponent>().Level.SelectMany(row => row))
                alien.Active = false;
        }

        [Fact]
        public void FleetFallsBackToARandomLevelOnlyWhenAsked()
        {
            using (var game = new TestGame())
            {
                var factory = new FileFleetFactory();
                factory.Load();
                // The bundled levels are expected to end at 11, so level 50 has no file.
                Assert.Equal(11, factory.LastLevel);
                // Without the fallback flag, a missing level yields an empty fleet. With it, the
                // template comes from one of the loaded level numbers.
                Assert.Empty(factory.Generate(50, game.Content, false));
                var fallback = factory.Generate(50, game.Content, true);
                Assert.Contains(fallback.Template.Level, factory.Levels.Keys);
                Assert.NotEmpty(fallback);
            }
        }

        [Fact]
        public void RowsAreLaidOutByAlignmentAndSpacersNeitherCountNorDraw()
        {
            using (var game = new TestGame())
            {
                var invation = game.Get<InvationComponent>();
                invation.ResetLevelFromCheckpoint(new GameTime(), 1);
                var rows = invation.Level;

                // Each slot is 40 pixels wide and the first row starts at x 20, so slot 4 starts
                // at 20 + 4 × 40 = 180. The spacer at that slot still takes up its place in the
                // row.
                Assert.Equal(new Rectangle(20, 80, 40, 40), rows[0][0].Rectangle);
                Assert.Equal(AlienType.SmallSpacer, rows[0][4].AlienType);
                Assert.Equal(new Rectangle(180, 80, 40, 40), rows[0][4].Rectangle);
                Assert.Equal(780, rows[1].Last().Rectangle.Right);
                // A single 120-wide piece is centred on x 400 (340 to 460), while row 1 is laid
                // out so its right edge ends at 780.
                Assert.Equal(new Rectangle(340, 160, 120, 40), rows[2][0].Rectangle);
                // The spacers in row 0 are left out of ActiveCount. Level.Update is expected to
                // report 13 counted aliens over all rows.
                Assert.Equal(8, rows[0].ActiveCount);
                Assert.Equal(13, invation.Level.Update(new GameTime()));
            }
        }

        [Fact]
        public void MenuSelectionSkipsDisabledItemsAndWraps()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                var menu = game.Get<StartPlayingMenuComponent>();
                menu.SelectPrevious();
                // SelectPrevious from the first item wraps to the last one.
                Assert.Same(menu.Items[5], menu.SelectedItem);
                menu.SelectNext();
                Assert.Same(menu.Items[0], menu.SelectedItem);
                menu.SelectNext();
                menu.SelectNext();
                // Two steps from item 0 land on item 3, and one step back lands on item 1, so item
                // 2 is skipped in both directions.
                Assert.Same(menu.Items[3], menu.SelectedItem);
                menu.SelectPrevious();
                Assert.Same(menu.Items[1], menu.SelectedItem);
            }
        }

        [Fact]
        public void SliderWrapsAtBothEndsAndWaitsOutItsTimer()
        {
            using (var game = new TestGame())
            {
                game.ToMenu();
                // Down then Enter opens the options screen; its first item is the music slider.
                game.Tap(Keys.Down, 300);
                game.Tap(Keys.Enter, 600);
                var music = (SliderMenuItem<float>)game.Get<OptionsMenuItemsComponent>().Items[0];
                Assert.Equal(10, music.SelectedValue);

                game.Tap(Keys.Right);
                // Right from 10 wraps to 0. The Left one frame later is ignored because the
                // slider's timer has not run out.
                Assert.Equal(0, music.SelectedValue);
                game.Tap(Keys.Left);
                Assert.Equal(0, music.SelectedValue);
                game.Run(300);
                // After 300 ms the timer has passed, and Left from 0 wraps back to 10.
                game.Tap(Keys.Left);
                Assert.Equal(10, music.SelectedValue);
            }
        }

        [Fact]
        public void NextStateEnablesAndShowsExactlyTheStateLists()
        {
            using (var game = new TestGame())
            {
                var states = game.Get<GameStateService>();
                foreach (GameStates name in System.Enum.GetValues(typeof(GameStates)))
                {
                    states.NextState(name);
                    var state = states.Get(name);
                    // The state service itself is left out of the check. Every other component
                    // must be enabled exactly when the state lists it or it is AlwaysEnabled, and
                    // visible exactly when the state lists it.
                    foreach (var component in game.Components.OfType<ASMBGameComponent>().Where(c => c != states))
                    {
                        Assert.Equal(state.Enabled.Contains(component) || component.AlwaysEnabled, component.Enabled);
                        Assert.Equal(state.Visible.Contains(component), component.Visible);
                    }
                    Assert.Equal(name, states.CurrentState);
                }
            }
        }

        [Fact]
        public void QuitPromptDisablesThePlayBehindItAndNoRestoresIt()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                var playing = game.Get<GameStateService>().Get(GameStates.Playing);
                var quit = game.Get<DoYouWantToQuitComponent>();
                game.Tap(Keys.Q, 600);
                // Every component that Playing enables, other than the prompt, is disabled while
                // the prompt is open.
                Assert.True(playing.Enabled.Where(c => c != quit).All(c => !c.Enabled));
                Assert.Equal(GameStates.Playing, quit.GameStateOnNo);

                game.Tap(Keys.N);
                // Answering N returns to GameStateOnNo, which re-enables and re-shows Playing's
                // lists and hides the prompt.
                Assert.True(playing.Enabled.All(c => c.Enabled));
                Assert.True(playing.Visible.All(c => c.Visible));
                Assert.False(quit.Visible);
            }
        }

        [Fact]
        public void ShipFiresOncePerFireRateAfterAStartDelayAndNotWhileShielded()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                game.Press(Keys.LeftControl);
                game.Run(950);
                // With fire held from the start, no shot leaves in the first 950 ms. By 1550 ms
                // three are active.
                Assert.Equal(0, game.ActiveShots);
                game.Run(600);
                Assert.Equal(3, game.ActiveShots);

                game.Get<BulletsComponent>().Reset();
                // One frame with LeftAlt also held is expected to raise the shield. While it
                // lasts, holding fire produces no shot for 1900 ms.
                game.Press(Keys.LeftControl, Keys.LeftAlt);
                game.Run(17);
                game.Press(Keys.LeftControl);
                game.Run(1900);
                Assert.Equal(0, game.ActiveShots);
                game.Run(300);
                Assert.Equal(1, game.ActiveShots);
            }
        }

        [Fact]
        public void AShieldIsAwardedEvery2500PointsUpToSeven()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                var player = game.Get<PlayerComponent>();
                var score = game.Get<ScoreComponent>();
                for (var i = 0; i < 25; i++)
                    score.IncrementScore(AlienType.Large2, new Bullet(BulletType.Player));
                // The shield award is applied on the next Update, not inside IncrementScore, so a
                // frame must run before reading ShieldCount.
                game.Run(17);
                Assert.Equal(3, player.ShieldCount);
                score.IncrementScore(AlienType.Small1, new Bullet(BulletType.Player));
                game.Run(34);
                Assert.Equal(4, player.ShieldCount);

                player.ShieldCount = 7;
                for (var i = 0; i < 26; i++)
                    score.IncrementScore(AlienType.Large2, new Bullet(BulletType.Player));
                game.Run(34);
                // At seven shields, further points and pressing S both leave the count at 7.
                Assert.Equal(7, player.ShieldCount);

                game.Tap(Keys.S);
                Assert.Equal(7, player.ShieldCount);
            }
        }

        [Fact]
        public void ScoreIsPerAlienTypeTimesTheChainMultiplierOfShrapnelOnly()
        {
            using (var game = new TestGame())
            {
                var score = game.Get<ScoreComponent>();
                var shot = new Bullet(BulletType.Player) { Multiplier = 5 };
                score.IncrementScore(AlienType.Large1, shot);
                // A player shot's own Multiplier of 5 is not applied, so the Large1 points stand
                // alone at 25.
                Assert.Equal(25, score.Score);

                var root = new Bullet(BulletType.Alien) { Multiplier = 3 };
                // Shrapnel is scored through its root bullet: Multiplier 3 turns Small2 into 60
                // points, so 20 per alien.
                score.IncrementScore(AlienType.Small2, new Bullet(BulletType.Alien) { RootBullet = root });
                Assert.Equal(25 + 60, score.Score);
                // A spacer is worth nothing. The hundred Small1 hits add 500, so Small1 is worth
                // 5.
                score.IncrementScore(AlienType.SmallSpacer, shot);
                Assert.Equal(85, score.Score);

                for (var i = 0; i < 100; i++)
                    score.IncrementScore(AlienType.Small1, shot);
                Assert.Equal(585, score.Score);
            }
        }

        [Fact]
        public void ShrapnelBurstsTheAliensItTouchesAndRaisesTheChain()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                var alien = game.Get<InvationComponent>().Level[0][2];
                var burst = new Alien { AlienType = AlienType.Small1, Texture = alien.Texture, Position = alien.Position };
                var root = new Bullet(BulletType.Player);
                // The burst is placed at the position of row 0, slot 2. After one frame, that
                // alien is gone, at least 10 points are scored, and slot 0 is still standing.
                game.Get<BulletsComponent>().FireShapnel(burst, root);
                game.Run(17);

                Assert.False(alien.Active);
                Assert.True(game.Get<ScoreComponent>().Score >= 10);
                Assert.True(game.Get<InvationComponent>().Level[0][0].Active);
            }
        }

        [Fact]
        public void LevelEndsOnlyWhenNoAlienAndNoShrapnelIsLeft()
        {
            using (var game = new TestGame())
            {
                game.NewGame();
                // Shrapnel at (60, 300) touches no alien, so it lives on after the fleet is
                // cleared.
                var far = new Alien { AlienType = AlienType.Small1, Texture = game.Content.Load<Texture2D>("Small1"), Position = new Vector2(60, 300) };
                game.Get<BulletsComponent>().FireShapnel(far, new Bullet(BulletType.Player));
                ClearFleet(game);
                game.Run(170);
                // With shrapnel still active, the empty fleet does not end level 0 within 170 ms.
                // It ends once the shrapnel has run out.
                Assert.Equal(0, game.Get<LevelComponent>().Level);

                game.Run(3000);
                Assert.Equal(1, game.Get<LevelComponent>().Level);
            }
        }

        [Fact]
        public void EveryFifthLevelIsACheckpointAndPastTheLastAllLevelsAreBlasted()
        {
            using (var game = new TestGame(bought: true, gamertag: "Tester"))
            {
                game.NewGame();
                var level = game.Get<LevelComponent>();
                var banner = game.Get<CheckPointReachedComponent>();
                level.Level = 4;
                ClearFleet(game);
                game.Run(34);
                // Clearing level 4 enters level 5, which records checkpoint 5 and sets the banner
                // text.
                Assert.Equal(5, level.CheckPointReached);
                Assert.Equal("Check Point Reached", TestGame.Field(banner, "displayMessage"));

                ClearFleet(game);
                game.Run(34);
                Assert.Equal(6, level.Level);
                // Clearing level 5 moves on to 6, but 6 is not a multiple of five, so the
                // checkpoint stays at 5.
                Assert.Equal(5, level.CheckPointReached);

                level.Level = 9;
                ClearFleet(game);
                game.Run(34);
                Assert.Equal(10, level.CheckPointReached);

                ClearFleet(game);
                // Clearing level 10 goes past the last level, 11 in the bundled files. The banner
                // changes once the 4100 ms have run.
                game.Run(4100);
                Assert.Equal(11, level.Level);
                Assert.Equal("All Levels Blasted", TestGame.Field(banner, "displayMessage"));
            }
        }

        [Fact]
        public void TrialStopsAtLevelTenWithTheOfferAndABoughtGameGoesOn()
        {
            using (var trial = new TestGame())
            {
                trial.NewGame();
                trial.Get<LevelComponent>().Level = 9;
                ClearFleet(trial);
                trial.Run(17);
                // A trial game clearing level 9 switches to the purchase offer instead of loading
                // level 10. Declining it returns to StartGame.
                Assert.Equal(GameStates.OfferPurchase, trial.State);
                trial.Run(600);
                trial.Tap(Keys.N);
                Assert.Equal(GameStates.StartGame, trial.State);
            }
            using (var bought = new TestGame(bought: true))
            {
                bought.NewGame();
                bought.Get<LevelComponent>().Level = 9;
                ClearFleet(bought);
                bought.Run(17);
                Assert.Equal(GameStates.Playing, bought.State);
                // A bought game carries on with the template of level 10.
                Assert.Equal(10, bought.Get<InvationComponent>().Level.Template.Level);
            }
        }
    }
}
