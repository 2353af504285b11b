/*
 * A menu entry that opens the high-score screen with no row highlighted.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    class HighScoreMenuItem : Menus.MenuItem
    {
        private HighScoreComponent highScoreComponent;

        public HighScoreMenuItem(string name, Game game, SpriteFont font) : base(name, game, font)
        {
        }

        public override void Initialize()
        {
            highScoreComponent = Game.Services.Resolve<HighScoreComponent>();
            base.Initialize();
        }

        public override void DoActivate()
        {
            // Must come before NextState, because enabling the high-score component builds its
            // columns from this index.
            highScoreComponent.HighScoreIndex = -1;
            GameStateService.NextState(GameStates.HighScoreMenu);
            base.DoActivate();
        }
    }
}
