/*
 * Menu entry that switches the game state to Options and then runs the base activation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class OptionsMenuItem : MenuItem
    {
        public OptionsMenuItem(string title, Game game, SpriteFont font)
            : base(title, game, font)
        { }

        public override void DoActivate()
        {
            GameStateService.NextState(GameStates.Options);
            base.DoActivate();
        }
    }
}
