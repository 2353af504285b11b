/*
 * Shows a fading banner in both bottom corners for 4 seconds when the player reaches a new
 * checkpoint level, or once the last level is reached. Update counts the timer down while a
 * message shows and tests for a new message only after it has expired. Draw fades the text in step
 * with the remaining time.
 */
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster
{
    public class CheckPointReachedComponent : ASMBGameComponent
    {
        private readonly string
            reached = "Check Point Reached",
            maxLevel = "All Levels Blasted";

        private float
            displayTimerRate = 4000;

        private int
            lastShown = -1;

        private Vector2
            positionLeft,
            positionRight;

        private string
            displayMessage;

        private float
            displayTimer;

        private LevelComponent
            levelComponent;

        private InvationComponent
            invationComponent;

        public CheckPointReachedComponent(Game game)
            : base(game)
        {
        }

        public int MaxCheckpointLevel { get; set; }

        public override void Initialize()
        {
            invationComponent = Game.Services.Resolve<InvationComponent>();
            levelComponent = Game.Services.Resolve<LevelComponent>();
            base.Initialize();
        }


        public override void Update(GameTime gameTime)
        {
            if (displayTimer > 0)
            {
                displayTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            else if (levelComponent.Level >= invationComponent.LastLevel)
            {
                // At or past the last level, the final message is re-armed each time the timer
                // runs out, so it repeats for as long as that holds.
                SetDisplayMessage(maxLevel);
            }
            else if (lastShown != levelComponent.Level
                     && levelComponent.Level > MaxCheckpointLevel
                     && levelComponent.Level == levelComponent.CheckPointReached
                     && ASMBInputHelper.HighScoresEnabled())
            {
                // The checkpoint message needs a level beyond MaxCheckpointLevel that equals the
                // checkpoint just reached, with high scores enabled. Storing lastShown stops it
                // from showing twice for the same level.
                SetDisplayMessage(reached);
                lastShown = levelComponent.CheckPointReached;
            }
            base.Update(gameTime);
        }

        protected override void OnEnabledChanged(object sender, System.EventArgs args)
        {
            if (!Enabled)
            {
                // Disabling clears the timer, so no message is drawn and a stale one does not
                // resume on re-enable.
                displayTimer = -1;
            }
            base.OnEnabledChanged(sender,args);
        }

        private void SetDisplayMessage(string message)
        {
            displayMessage = message;
            // Positions assume an 800x480 screen: one copy at the bottom-left and one
            // right-aligned at the bottom-right.
            positionRight = new Vector2(800 - Font.MeasureString(displayMessage).X, 480 - Font.LineSpacing);
            positionLeft = new Vector2(0, 480 - Font.LineSpacing);
            displayTimer = displayTimerRate;
        }

        public override void Draw(GameTime gameTime)
        {
            if (displayTimer > 0)
            {
                // Alpha falls linearly with the remaining time; for example, 2000 of 4000 ms left
                // gives 127. The RGB channels are scaled by the same factor, giving premultiplied
                // white that fades cleanly under alpha blending.
                var alpha = (byte) (255*(displayTimer/displayTimerRate));
                var faded = new Color(Color.White.R*alpha/255, Color.White.G*alpha/255, Color.White.B*alpha/255,
                                      alpha);
                SpriteBatch.Begin();
                SpriteBatch.DrawString(Font, displayMessage, positionLeft, faded);
                SpriteBatch.DrawString(Font, displayMessage, positionRight, faded);
                SpriteBatch.End();
            }
            base.Draw(gameTime);
        }
    }
}
