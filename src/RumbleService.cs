/*
 * Fades the controller vibration out over three seconds after the player dies. PlayerDeath starts
 * a 3000 ms timer. Each Update then sets both motors to the time left divided by 3000, so 1500 ms
 * left gives 0.5. Once the timer runs out, or when the Guide opens, both motors are set to zero
 * every frame.
 */
using AlienSuperMegaBlaster.Input;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace AlienSuperMegaBlaster {
    public class RumbleService : ASMBGameComponent {
        private readonly float rumbleRate = 3000;
        private float rumbleTimer = -1;

        public RumbleService(Game game)
            : base(game) {}


        public void Stop() {
            InputHelper.SetVibration(ASMBInputHelper.ActivePlayingPlayer, 0f, 0f);
            rumbleTimer = -1;
        }


        public void PlayerDeath() {
            rumbleTimer = rumbleRate;
        }

        public override void Update(GameTime gameTime) {
            if (Guide.IsVisible) {
                rumbleTimer = -1;
            }

            if (rumbleTimer > 0) {
                var rumbleAmount = rumbleTimer / rumbleRate;
                InputHelper.SetVibration(ASMBInputHelper.ActivePlayingPlayer, rumbleAmount, rumbleAmount);
                rumbleTimer -= gameTime.ElapsedGameTime.Milliseconds;
            }
            else {
                InputHelper.SetVibration(ASMBInputHelper.ActivePlayingPlayer, 0f, 0f);
            }

            base.Update(gameTime);
        }
    }
}
