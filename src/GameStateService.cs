/*
 * Maps each GameStates value to a GameState that lists which components run and which draw on that
 * screen, and switches the game between those screens. Initialize looks up every component it
 * needs from the game's services and registers one GameState per screen. NextState then switches
 * off every component in Game.Components, switches on the new state's lists, and restores
 * components flagged AlwaysEnabled. Initialize has to run before Get or NextState: until then the
 * dictionary is empty and any lookup throws KeyNotFoundException. Components that a state does not
 * list stay disabled and hidden while that state is current.
 */
using System.Collections.Generic;
using AlienSuperMegaBlaster.Menus;
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster
{
    public class GameStateService : ASMBGameComponent
    {
        /// <summary>
        /// Holds one GameState per screen, keyed by that state's own State value. It is filled only
        /// in Initialize, and a second Initialize call would throw ArgumentException on the first
        /// duplicate key.
        /// </summary>
        private Dictionary<GameStates, GameState> gameState;

        public GameStateService(Game game) : base(game)
        {
            DrawOrder = 100;
            gameState = new Dictionary<GameStates, GameState>();
        }

        /// <summary>
        /// NextState writes the state being left here, but the setter is public, so other code can
        /// also overwrite it.
        /// </summary>
        public GameStates PreviousState { get; set; }

        /// <summary>
        /// Changes only through NextState, which assigns it last. Before the first switch it holds
        /// the default value of GameStates.
        /// </summary>
        public GameStates CurrentState { get; private set; }

        /// <summary>
        /// Returns the registered GameState for a screen. A value that Initialize did not register
        /// throws KeyNotFoundException.
        /// </summary>
        public GameState Get(GameStates gameState)
        {
            return this.gameState[gameState];
        }

        private T Resolve<T>()
        {
            return Game.Services.Resolve<T>();
        }

        /// <summary>
        /// Must run after every component below has been added to Game.Services. Each one is looked
        /// up once here, and the same instance is shared by every state that lists it. The sound,
        /// rumble and save-data services are enabled like components but are never made visible.
        /// </summary>
        public override void Initialize()
        {
            var startPlayingComponent = Resolve<StartPlayingMenuComponent>();
            var backgroundComponent = Resolve<BackgroundComponent>();
            var shieldComponent = Resolve<ShieldComponent>();
            var playingComponent = Resolve<PlayingComponent>();
            var playerComponent = Resolve<PlayerComponent>();
            var invationComponent = Resolve<InvationComponent>();
            var bulletsComponent = Resolve<BulletsComponent>();
            var gameOverComponent = Resolve<GameOverComponent>();
            var scoreComponent = Resolve<ScoreComponent>();
            var splashScreen = Resolve<SplashScreen>();
            var doYouWantToQuitComponent = Resolve<DoYouWantToQuitComponent>();
            var levelComponent = Resolve<LevelComponent>();
            var offerComponent = Resolve<OfferComponent>();
            var offerSlideShowComponent = Resolve<OfferSlideShowComponent>();
            var offerBenefits = Resolve<OfferBenefits>();
            var thanksComponent = Resolve<ThanksComponent>();
            var pauseComponent = Resolve<PauseComponent>();
            var exitComponent = Resolve<ExitComponent>();
            var playerShrapnelComponent = Resolve<PlayerShrapnelComponent>();
            var highScoreComponent = Resolve<HighScoreComponent>();
            var saveDataService = Resolve<SaveDataService>();
            var selectLevelComponent = Resolve<SelectLevelComponent>();
            var soundService = Resolve<SoundService>();
            var optionsMenuItemsComponent = Resolve<OptionsMenuItemsComponent>();
            var pressReturnMenuComponent = Resolve<PressReturnMenuComponent>();
            var creditsComponent = Resolve<CreditsComponent>();
            var gameOverPressContinueMenuComponent = Resolve<GameOverPressContinueMenuComponent>();
            var pressContinueMenuComponent = Resolve<PressContinueMenuComponent>();
            var checkPointReachedComponent = Resolve<CheckPointReachedComponent>();
            var rumbleService = Resolve<RumbleService>();
            var gamerTagIconComponent = Resolve<GamerTagIconComponent>();

            // The splash screen runs only itself and the sound service. Nothing else is enabled or
            // drawn, not even the background, shield or rumble.
            var splashScreenState = new GameState(GameStates.SplashScreen);
            splashScreenState.Enabled.Add(splashScreen);
            splashScreenState.Visible.Add(splashScreen);
            splashScreenState.Enabled.Add(soundService);
            gameState.Add(splashScreenState.State, splashScreenState);

            var startGameState = new GameState(GameStates.StartGame);
            startGameState.Enabled.Add(soundService);
            startGameState.Enabled.Add(startPlayingComponent);
            startGameState.Visible.Add(startPlayingComponent);
            startGameState.Enabled.Add(backgroundComponent);
            startGameState.Visible.Add(backgroundComponent);
            startGameState.Enabled.Add(doYouWantToQuitComponent);
            startGameState.Enabled.Add(rumbleService);
            // From here on, every state enables the shield, but only Playing and GameOver make it
            // visible, so elsewhere it updates without being drawn.
            startGameState.Enabled.Add(shieldComponent);
            gameState.Add(startGameState.State, startGameState);

            var selectStartLevelState = new GameState(GameStates.SelectStartLevel);
            selectStartLevelState.Enabled.Add(soundService);
            selectStartLevelState.Enabled.Add(selectLevelComponent);
            selectStartLevelState.Visible.Add(selectLevelComponent);
            selectStartLevelState.Enabled.Add(backgroundComponent);
            selectStartLevelState.Visible.Add(backgroundComponent);
            // The quit prompt is enabled but hidden in most states. Only Exiting adds it to
            // Visible.
            selectStartLevelState.Enabled.Add(doYouWantToQuitComponent);
            selectStartLevelState.Enabled.Add(rumbleService);
            selectStartLevelState.Enabled.Add(shieldComponent);
            selectStartLevelState.Enabled.Add(gamerTagIconComponent);
            selectStartLevelState.Visible.Add(gamerTagIconComponent);
            gameState.Add(selectStartLevelState.State, selectStartLevelState);

            // Playing is the only state that enables the player, invasion, level, pause and
            // checkpoint components. Pause is enabled without being drawn.
            var playingState = new GameState(GameStates.Playing);
            playingState.Enabled.Add(soundService);
            playingState.Enabled.Add(backgroundComponent);
            playingState.Visible.Add(backgroundComponent);
            playingState.Enabled.Add(playingComponent);
            playingState.Visible.Add(playingComponent);
            playingState.Enabled.Add(playerComponent);
            playingState.Visible.Add(playerComponent);
            playingState.Enabled.Add(invationComponent);
            playingState.Visible.Add(invationComponent);
            playingState.Enabled.Add(bulletsComponent);
            playingState.Visible.Add(bulletsComponent);
            playingState.Enabled.Add(scoreComponent);
            playingState.Visible.Add(scoreComponent);
            playingState.Enabled.Add(levelComponent);
            playingState.Visible.Add(levelComponent);
            playingState.Enabled.Add(shieldComponent);
            playingState.Visible.Add(shieldComponent);
            playingState.Enabled.Add(pauseComponent);
            playingState.Enabled.Add(doYouWantToQuitComponent);
            // Order within and between the two lists makes no difference, because NextState
            // applies the whole Enabled list before the whole Visible list.
            playingState.Visible.Add(checkPointReachedComponent);
            playingState.Enabled.Add(checkPointReachedComponent);
            playingState.Enabled.Add(rumbleService);
            gameState.Add(playingState.State, playingState);

            // The playfield, invaders and level display are visible but not enabled, so they are
            // drawn without receiving updates. Bullets, score, shield and shrapnel keep running.
            var gameOverState = new GameState(GameStates.GameOver);
            gameOverState.Enabled.Add(soundService);
            gameOverState.Enabled.Add(backgroundComponent);
            gameOverState.Visible.Add(backgroundComponent);
            gameOverState.Enabled.Add(gameOverComponent);
            gameOverState.Visible.Add(gameOverComponent);
            gameOverState.Visible.Add(playingComponent);
            gameOverState.Visible.Add(invationComponent);
            gameOverState.Visible.Add(bulletsComponent);
            gameOverState.Enabled.Add(bulletsComponent);
            gameOverState.Enabled.Add(scoreComponent);
            gameOverState.Visible.Add(scoreComponent);
            gameOverState.Visible.Add(levelComponent);
            gameOverState.Visible.Add(shieldComponent);
            gameOverState.Enabled.Add(shieldComponent);
            // Shrapnel is enabled and shown only in this state.
            gameOverState.Enabled.Add(playerShrapnelComponent);
            gameOverState.Visible.Add(playerShrapnelComponent);
            gameOverState.Enabled.Add(doYouWantToQuitComponent);
            gameOverState.Visible.Add(gameOverPressContinueMenuComponent);
            gameOverState.Enabled.Add(gameOverPressContinueMenuComponent);
            gameOverState.Enabled.Add(rumbleService);
            gameState.Add(gameOverState.State, gameOverState);

            // The offer, slide show and benefits components appear only in this state. The gamer
            // tag icon shown here is also shown in SelectStartLevel.
            var offerPurchaseState = new GameState(GameStates.OfferPurchase);
            offerPurchaseState.Enabled.Add(backgroundComponent);
            offerPurchaseState.Visible.Add(backgroundComponent);
            offerPurchaseState.Enabled.Add(soundService);
            offerPurchaseState.Enabled.Add(offerComponent);
            offerPurchaseState.Visible.Add(offerComponent);
            offerPurchaseState.Enabled.Add(offerSlideShowComponent);
            offerPurchaseState.Visible.Add(offerSlideShowComponent);
            offerPurchaseState.Enabled.Add(offerBenefits);
            offerPurchaseState.Visible.Add(offerBenefits);

            offerPurchaseState.Enabled.Add(shieldComponent);
            offerPurchaseState.Enabled.Add(gamerTagIconComponent);
            offerPurchaseState.Visible.Add(gamerTagIconComponent);
            offerPurchaseState.Enabled.Add(rumbleService);
            gameState.Add(offerPurchaseState.State, offerPurchaseState);

            var thankYouState = new GameState(GameStates.ThankYou);
            thankYouState.Enabled.Add(soundService);
            thankYouState.Enabled.Add(backgroundComponent);
            thankYouState.Visible.Add(backgroundComponent);
            thankYouState.Enabled.Add(thanksComponent);
            thankYouState.Visible.Add(thanksComponent);
            thankYouState.Enabled.Add(pressContinueMenuComponent);
            thankYouState.Visible.Add(pressContinueMenuComponent);

            thankYouState.Enabled.Add(rumbleService);
            thankYouState.Enabled.Add(shieldComponent);

            gameState.Add(thankYouState.State, thankYouState);

            // The end-of-game and menu high-score states differ only in their prompt:
            // press-continue here, press-return in HighScoreMenu. Both enable highScoreComponent,
            // whose enabled-change handler reloads the table each time either state is entered.
            var highScoreEndGameState = new GameState(GameStates.HighScoreEndGame);
            highScoreEndGameState.Enabled.Add(soundService);
            highScoreEndGameState.Enabled.Add(backgroundComponent);
            highScoreEndGameState.Visible.Add(backgroundComponent);
            highScoreEndGameState.Enabled.Add(highScoreComponent);
            highScoreEndGameState.Visible.Add(highScoreComponent);
            highScoreEndGameState.Enabled.Add(saveDataService);
            highScoreEndGameState.Enabled.Add(doYouWantToQuitComponent);
            highScoreEndGameState.Enabled.Add(pressContinueMenuComponent);
            highScoreEndGameState.Visible.Add(pressContinueMenuComponent);

            highScoreEndGameState.Enabled.Add(rumbleService);
            highScoreEndGameState.Enabled.Add(shieldComponent);

            gameState.Add(highScoreEndGameState.State, highScoreEndGameState);

            var highScoreMenuState = new GameState(GameStates.HighScoreMenu);
            highScoreMenuState.Enabled.Add(soundService);
            highScoreMenuState.Enabled.Add(backgroundComponent);
            highScoreMenuState.Visible.Add(backgroundComponent);
            highScoreMenuState.Enabled.Add(highScoreComponent);
            highScoreMenuState.Visible.Add(highScoreComponent);
            highScoreMenuState.Enabled.Add(saveDataService);
            highScoreMenuState.Enabled.Add(doYouWantToQuitComponent);

            highScoreMenuState.Enabled.Add(pressReturnMenuComponent);
            highScoreMenuState.Visible.Add(pressReturnMenuComponent);
            highScoreMenuState.Enabled.Add(rumbleService);
            highScoreMenuState.Enabled.Add(shieldComponent);

            gameState.Add(highScoreMenuState.State, highScoreMenuState);

            // Exiting is the only state that draws the quit prompt.
            var exitingState = new GameState(GameStates.Exiting);
            exitingState.Enabled.Add(soundService);
            exitingState.Enabled.Add(doYouWantToQuitComponent);
            exitingState.Visible.Add(doYouWantToQuitComponent);
            exitingState.Enabled.Add(backgroundComponent);
            exitingState.Visible.Add(backgroundComponent);
            exitingState.Enabled.Add(rumbleService);
            exitingState.Enabled.Add(shieldComponent);
            gameState.Add(exitingState.State, exitingState);

            // Exit draws nothing. Apart from the services and shield, the exit component is the
            // only thing it enables.
            var exitState = new GameState(GameStates.Exit);
            exitState.Enabled.Add(soundService);
            exitState.Enabled.Add(exitComponent);
            exitState.Enabled.Add(rumbleService);
            exitState.Enabled.Add(shieldComponent);
            gameState.Add(exitState.State, exitState);

            // These collection initializers call Add on the Enabled and Visible collections the
            // new GameState already holds, which is the same as the explicit Add calls above.
            var optionsState = new GameState(GameStates.Options)
                        {
                            Enabled =
                                {
                                    soundService,
                                    backgroundComponent,
                                    optionsMenuItemsComponent,
                                    pressReturnMenuComponent,
                                    doYouWantToQuitComponent,
                                    rumbleService,
                                    shieldComponent,
                                },
                            Visible =
                                {
                                    backgroundComponent,
                                    optionsMenuItemsComponent,
                                    pressReturnMenuComponent,
                                }
                        };
            gameState.Add(optionsState.State, optionsState);

            // Same lists as Options, with creditsComponent in place of the options menu items.
            var creditsState = new GameState(GameStates.Credits)
                        {
                            Enabled =
                                {
                                    soundService,
                                    backgroundComponent,
                                    creditsComponent,
                                    pressReturnMenuComponent,
                                    doYouWantToQuitComponent,
                                    rumbleService,
                                    shieldComponent,
                                },
                            Visible =
                                {
                                    backgroundComponent,
                                    creditsComponent,
                                    pressReturnMenuComponent,
                                }
                        };
            gameState.Add(creditsState.State, creditsState);
            base.Initialize();

        }

        /// <summary>
        /// Switches screens in three passes whose order matters: clear everything, apply the new
        /// state's lists, then re-enable AlwaysEnabled components so that no state list can leave
        /// them off. Example: moving from StartGame to Options, the background is cleared in the
        /// first pass and set again by the Options lists. startPlayingComponent stays off because
        /// Options does not list it.
        /// </summary>
        public void NextState(GameStates nextGameState)
        {
            // Taken before anything changes, so it records the state being left. Calling NextState
            // with the current state makes both properties equal.
            PreviousState = CurrentState;
            // Every component is cleared first, even ones the new state lists again. A component
            // shared by both states therefore still goes from off to on, so any handler on its
            // enabled change runs on each switch.
            foreach (var gameComponent in Game.Components)
            {
                var asmbGameComponent = gameComponent as ASMBGameComponent;
                // Only ASMBGameComponent instances have Visible cleared here. Other components
                // keep their drawing setting.
                if (asmbGameComponent != null)
                    asmbGameComponent.Visible = false;

                var component = gameComponent as GameComponent;
                if (component != null)
                    component.Enabled = false;
            }
            // The clear pass also switches this service off when it is in Game.Components, so it
            // is turned back on before the new lists are applied.
            Enabled = true; //gamestate never removed....just disabled!

            // An unregistered state throws KeyNotFoundException here, after every component has
            // already been switched off.
            var state = gameState[nextGameState];
            // Null entries in either list are skipped.
            foreach (var gameComponent in state.Enabled)
                if (gameComponent != null)
                    gameComponent.Enabled = true;

            // A component listed only in Visible, like the playfield in GameOver, is drawn but
            // stays disabled.
            foreach (var gameComponent in state.Visible)
                if (gameComponent != null)
                    gameComponent.Visible = true;

            // Runs last so that neither the clear pass nor a state that omits these components
            // leaves them off. This pass sets Enabled only, not Visible.
            foreach (var gameComponent in Game.Components)
            {
                var asmbGameComponent = gameComponent as ASMBGameComponent;
                if (asmbGameComponent != null && asmbGameComponent.AlwaysEnabled)
                    asmbGameComponent.Enabled = true;
            }
            // Assigned after all switching, so code reacting to the component changes above still
            // reads the old state here.
            CurrentState = nextGameState;
        }

        public override void Draw(GameTime gameTime)
        {
            base.Draw(gameTime);
        }
    }
}
