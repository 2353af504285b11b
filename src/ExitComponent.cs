/*
 * Ends the game on its first Update, so enabling this component is what closes the program.
 */
using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster
{
    public class ExitComponent : ASMBGameComponent
    {
        public ExitComponent(Game game)
            : base(game)
        {
        }

        public override void Update(GameTime gameTime)
        {
            Game.Exit();
            base.Update(gameTime);
        }
    }
}
