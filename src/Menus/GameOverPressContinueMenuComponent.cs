/*
 * Handles the game over "Press (A) to continue" prompt. When the component is enabled, it asks
 * SaveDataService whether the final score ranks. When the player continues, it either saves the
 * score and opens the high score screen, or saves only the checkpoint and returns to the start
 * screen. Nothing is saved when high scores are disabled.
 */
namespace AlienSuperMegaBlaster.Menus
{
    using Microsoft.Xna.Framework;

    /// <summary>
	/// Component to show a "Press enter" message at the bottom of the screen
	/// </summary>
    public class GameOverPressContinueMenuComponent : PressContinueMenuComponent
    {
        private SaveDataService saveDataService;

        private LevelComponent levelComponent;

        private ScoreComponent scoreComponent;

        private HighScoreComponent highScoreComponent;

        /// <summary>
        /// Holds -1 when high scores are disabled. Otherwise it first holds the result of
        /// CheckHighScore and, after saving, the index returned by SaveHighScoreData.
        /// </summary>
        private int newHighScore;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="game"></param>
        public GameOverPressContinueMenuComponent(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            highScoreComponent = Game.Services.Resolve<HighScoreComponent>();
            scoreComponent = Game.Services.Resolve<ScoreComponent>();
            levelComponent = Game.Services.Resolve<LevelComponent>();
            saveDataService = Game.Services.Resolve<SaveDataService>();

            base.Initialize();
        }

        public int NewHighScore
        {
            get
            {
                return newHighScore;
            }
        }



        /// <summary>
        /// Checks for a new high score.
        /// </summary>
        /// <param name="sender">The object raising the event</param>
        /// <param name="args">The event args</param>
        protected override void OnEnabledChanged(object sender, System.EventArgs args)
        {
            // Runs on each enable, so the check uses the score as it stands when the prompt
            // appears.
            if (Enabled)
            {
                if (ASMBInputHelper.HighScoresEnabled())
                {
                    newHighScore = saveDataService.CheckHighScore(scoreComponent.Score, ASMBInputHelper.ActivePlayingPlayer);
                }
                else
                {
                    newHighScore = -1;
                }
            }
            base.OnEnabledChanged(sender, args);
        }

        /// <summary>
        /// Reached only after the inherited prompt delay has passed and the continue input is seen.
        /// </summary>
        protected override void OnPress()
        {
            if (ASMBInputHelper.HighScoresEnabled())
            {
                // Any value of 0 or more counts as a qualifying score. The value is replaced by
                // the save result and handed to HighScoreComponent, which then knows which entry
                // is new.
                if (newHighScore >= 0)
                {
                    newHighScore = saveDataService.SaveHighScoreData(scoreComponent.Score, ASMBInputHelper.ActivePlayingPlayer, 
                        levelComponent.Level, levelComponent.CheckPointReached);
                    highScoreComponent.HighScoreIndex = newHighScore;
                    GameStateService.NextState(GameStates.HighScoreEndGame);
                }
                else
                {
                    saveDataService.SaveCheckpointData(ASMBInputHelper.ActivePlayingPlayer, levelComponent.CheckPointReached);
                    this.GameStateService.NextState(GameStates.StartGame);    
                }
            }
            else
            {
                this.GameStateService.NextState(GameStates.StartGame);
            }
        }
    }
}
