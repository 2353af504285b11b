/*
 * Menu entry that starts play. In trial mode, or when the active player has no signed-in profile,
 * it resets score, bullets, player and invasion and switches straight to Playing; otherwise it
 * switches to level selection. The four components are resolved from the game's services in
 * Initialize, so DoActivate depends on Initialize having run first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class NewGameMenuItem : MenuItem
    {
        private ScoreComponent scoreComponent;
        private BulletsComponent bulletsComponent;
        private PlayerComponent playerComponent;
        private InvationComponent invationComponent;

        public NewGameMenuItem(string title, Game game, SpriteFont font)
            : base(title, game, font)
        {
            PlayerSelectEnabled = true; 
        }

        public override void Initialize()
        {
            scoreComponent = Game.Services.Resolve<ScoreComponent>();
            bulletsComponent = Game.Services.Resolve<BulletsComponent>();
            playerComponent = Game.Services.Resolve<PlayerComponent>();
            invationComponent = Game.Services.Resolve<InvationComponent>();

            base.Initialize();
        }

        public override void DoActivate()
        {
            if (Guide.IsTrialMode || !ASMBInputHelper.ActivePlayingPlayer.IsSignedIn())
            {
                // start a new game.
                scoreComponent.ResetScore();
                bulletsComponent.Reset();
                playerComponent.StartPlay();
                invationComponent.ResetLevel(LastUpdateGameTime);
                GameStateService.NextState(GameStates.Playing);
            }
            else
            {
                // A signed-in player outside trial mode picks a start level instead, and none of
                // the resets above run on this path.
                GameStateService.NextState(GameStates.SelectStartLevel);
            }
        }
    }
}
