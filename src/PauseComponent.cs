/*
 * Pause prompt built on YesNoComponent. Pause input opens it once 400 ms have passed since it was
 * last enabled, and records the current state as GameStateOnNo. A (Yes) runs the base NoSelected,
 * and B (No) goes to StartGame.
 */
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster
{
    public class PauseComponent : YesNoComponent
    {
        public PauseComponent(Game game) : base(game)
        {
        }

        public override string ButtonsText
        {
            get { return "Press (A) to continue and (B) to return to menu."; }
        }

        public override void NoSelected()
        {
            GameStateService.NextState(GameStates.StartGame);
        }

        public override void YesSelected()
        {
            // Yes runs the base class's NoSelected, not this class's override, which would go to
            // StartGame.
            base.NoSelected();
        }

        public override string QuestionText
        {
            get { return "Paused"; }
        }

        private float delayCheckTimer = 0;
        private float delayCheckRate = 400;
        public override void Update(GameTime gameTime)
        {
            if (delayCheckTimer > 0)
            {
                delayCheckTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }

            base.Update(gameTime);
        }

        protected override void OnEnabledChanged(object sender, System.EventArgs args)
        {
            if (Enabled)
            {
                // Each enable restarts the 400 ms delay, during which CheckForActivate returns
                // false.
                delayCheckTimer = delayCheckRate;
            }

            base.OnEnabledChanged(sender, args);
        }


        public override bool CheckForActivate()
        {
            if (delayCheckTimer <= 0)
            {
                if (ASMBInputHelper.Pause())
                {
                    GameStateOnNo = GameStateService.CurrentState;
                    return true;
                }
            }

            return false;
        }
    }
}
