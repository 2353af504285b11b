/*
 * The quit confirmation dialog built on YesNoComponent. It opens on the quit input and remembers
 * the state to return to. On yes it exits, or in trial mode it routes through the purchase offer
 * first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace AlienSuperMegaBlaster
{
    public class DoYouWantToQuitComponent : YesNoComponent
    {
        private OfferComponent offerComponent;
        private RumbleService rumbleService;
        private PlayerComponent playerComponent;

        public DoYouWantToQuitComponent(Game game)
            : base(game)
        {
            // A high DrawOrder draws the dialog after, and so over, components with lower values.
            DrawOrder = 999;
        }

        public override string ButtonsText
        {
            get { return "Press (A) to exit and (B) to return."; }
        }

        public override string QuestionText
        {
            get { return "Do you want to Exit?"; }
        }

        public override void Initialize()
        {
            playerComponent = Game.Services.Resolve<PlayerComponent>();
            rumbleService = Game.Services.Resolve<RumbleService>();
            offerComponent = Game.Services.Resolve<OfferComponent>();
            base.Initialize();
        }

        public override void YesSelected()
        {
            if (Guide.IsTrialMode)
            {
                // The offer screen is told to exit if the player declines to buy, so quitting
                // still ends the game.
                offerComponent.GameStateOnNo = GameStates.Exit;
                GameStateService.NextState(GameStates.OfferPurchase);
            }
            else
            {
                GameStateService.NextState(GameStates.Exit);
            }
        }

        public override bool CheckForActivate()
        {
            // During play and its end screens, a different quit input is checked from the one used
            // elsewhere.
            if (GameStateService.CurrentState == GameStates.Playing
                || GameStateService.CurrentState == GameStates.SelectStartLevel
                || GameStateService.CurrentState == GameStates.HighScoreEndGame
                || GameStateService.CurrentState == GameStates.GameOver)
            {
                if (ASMBInputHelper.CheckForQuitPlaying())
                {
                    return QuitActivated();
                }
            }
            else if (ASMBInputHelper.CheckForQuit())
            {
                return QuitActivated();
            }

            return false;
        }

        /// <summary>
        /// Turns the shield off and stops rumble before the dialog pauses the game. It then records
        /// the current state so that choosing no returns to it; the base class reads GameStateOnNo
        /// right after this returns true.
        /// </summary>
        private bool QuitActivated()
        {
            playerComponent.ShieldOff();
            rumbleService.Stop();
            GameStateOnNo = GameStateService.CurrentState;
            return true;
        }
    }
}
