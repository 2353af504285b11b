/*
 * Keeps the player's score, shows it in the top-left corner, and pops up a fading number where
 * each alien was hit. IncrementScore looks up the alien's points, scales them for non-player
 * bullets, takes a free floater from a pool of 100 and adds the points. Update rebuilds the score
 * text only when the score has changed, and it ages every floater. Draw shows the text and the
 * active floaters.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster {
    public class ScoreComponent : ASMBGameComponent {
        private int score;
        private ScoreFloater[] scoreFloaters;
        private readonly Vector2 scoreMessagePosition = new Vector2(3, 3);
        /// <summary>
        /// -1000 differs from the starting score of 0, so the first Update builds "Score:0".
        /// </summary>
        private int lastUpdatedScore = -1000;
        private string scoreMessage = string.Empty;

        public ScoreComponent(Game game)
            : base(game) {
            scoreFloaters = new ScoreFloater[100];
            for (var i = 0; i < scoreFloaters.Length; i++) {
                scoreFloaters[i] = new ScoreFloater();
            }
        }


        /// <summary>
        /// Returns the last inactive floater, or null when all 100 are busy; IncrementScore then
        /// shows no floater.
        /// </summary>
        private ScoreFloater GetFloater() {
            ScoreFloater result = null;
            for (var i = 0; i < scoreFloaters.Length; i++) {
                if (!scoreFloaters[i].Active) {
                    result = scoreFloaters[i];
                }
            }

            return result;
        }


        public int Score {
            get { return score; }
        }


        public void ResetScore() {
            score = 0;
            // Floaters still showing are hidden at once; the score text catches up on the next
            // Update.
            foreach (var floater in scoreFloaters) {
                floater.Active = false;
            }
        }


        public void IncrementScore(AlienType alienType, Bullet bullet) {
            var increment = 0;
            // Any other alien type scores 0.
            switch (alienType) {
                case AlienType.Small1:
                    increment = 5;
                    break;
                case AlienType.Small2:
                    increment = 20;
                    break;
                case AlienType.Large1:
                    increment = 25;
                    break;
                case AlienType.Large2:
                    increment = 100;
                    break;
            }
            // Bullets other than the player's own are scaled by their root bullet's multiplier: a
            // Large1 hit worth 25 with multiplier 3 gives 75.
            if (bullet.BulletType != BulletType.Player) {
                increment = increment * bullet.RootBullet.Multiplier;
            }

            var floater = GetFloater();

            // When every floater is busy the points still count; only the pop-up is skipped.
            if (floater != null) {
                floater.ReActivate(increment, bullet.Position);
            }
            score += increment;
        }


        public override void Update(GameTime gameTime) {
            if (lastUpdatedScore != score) {
                scoreMessage = string.Format("Score:{0}", score);
                lastUpdatedScore = score;
            }

            for (var i = 0; i < scoreFloaters.Length; i++) {
                scoreFloaters[i].Update(gameTime);
            }

            base.Update(gameTime);
        }


        public override void Draw(GameTime gameTime) {
            // NonPremultiplied suits the floater colours, which keep their full RGB values and
            // fade only through alpha.
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.NonPremultiplied);

            SpriteBatch.DrawString(Font, scoreMessage, scoreMessagePosition, Color.White);
            for (var i = 0; i < scoreFloaters.Length; i++) {
                if (scoreFloaters[i].Active) {
                    SpriteBatch.DrawString(Font, scoreFloaters[i].Display, scoreFloaters[i].Position, scoreFloaters[i].Color);
                }
            }

            SpriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
