/*
 * Draws the end-of-game screen: a large 'Game Over' and a line giving the final score, labelled as
 * a new high score when the continue menu reports one. Layout and text are worked out lazily in
 * Update, and toggling Enabled resets them so they are recomputed with the current score.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using AlienSuperMegaBlaster.Menus;
using Microsoft.Xna.Framework.GamerServices;

namespace AlienSuperMegaBlaster
{
    public class GameOverComponent : ASMBGameComponent
    {
        private const string gameOverMessage = "Game Over";
        private GameOverPressContinueMenuComponent gameOverPressContinueMenuComponent;
        private SpriteFont fontLarge;
        private Vector2 gameOverLocation = Vector2.Zero;
        private string youScoredTemplate = "You Scored: {0}";
        private string youNewHighScoredTemplate = "New High Score: {0}";
        private string youScored = string.Empty;
        private Vector2 youScoredLocation = Vector2.Zero;
        private ScoreComponent scoreComponent;

        public GameOverComponent(Game game) : base(game)
        {
        }

        public override void Initialize()
        {
            gameOverPressContinueMenuComponent = Game.Services.Resolve<GameOverPressContinueMenuComponent>();
            scoreComponent = Game.Services.Resolve<ScoreComponent>();
            base.Initialize();
        }

        protected override void LoadContent()
        {
            fontLarge = Game.Content.Load<SpriteFont>("FontSuperLarge");
            base.LoadContent();
        }

        /// <summary>
        /// A negative X marks the layout as stale, so the next Update rebuilds it.
        /// </summary>
        protected override void OnEnabledChanged(object sender, EventArgs args)
        {
            gameOverLocation.X = -1;
            base.OnEnabledChanged(sender, args);
        }
        
        public override void Update(GameTime gameTime)
        {
            // Zero also triggers this, so the first Update lays out the text even before any
            // Enabled change.
            if (gameOverLocation.X <= 0)
            {
                var size = fontLarge.MeasureString(gameOverMessage);
                // Centres the message on (400, 240): a 300 by 80 measurement gives (250, 200).
                gameOverLocation = new Vector2(400 - size.X / 2, 240 - size.Y / 2);

                // A negative NewHighScore means no new high score was set.
                if (gameOverPressContinueMenuComponent.NewHighScore >= 0)
                {
                    youScored = string.Format(youNewHighScoredTemplate, scoreComponent.Score);
                }
                else
                {
                    youScored = string.Format(youScoredTemplate, scoreComponent.Score);
                }
                // The score line uses the inherited Font and is centred horizontally on 400 at a
                // fixed Y of 300.
                size = Font.MeasureString(youScored);
                youScoredLocation = new Vector2(400 - size.X / 2, 300);
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            SpriteBatch.DrawString(fontLarge, gameOverMessage, gameOverLocation, Color.Yellow);
            SpriteBatch.DrawString(Font, youScored, youScoredLocation, Color.Cyan);
            SpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
