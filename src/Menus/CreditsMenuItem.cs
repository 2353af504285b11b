/*
 * Menu item that, when activated, asks the game state service for the Credits state before running
 * the base activation.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class CreditsMenuItem : MenuItem
    {
        public CreditsMenuItem(string title, Game game, SpriteFont font)
            : base(title, game, font)
        {
        }

        public override void DoActivate()
        {
            GameStateService.NextState(GameStates.Credits);
            base.DoActivate();
        }
    }
}
