/*
 * Options screen listing the music and sound-effects volume sliders under an "Options" title. The
 * items are laid out from the fixed root (100, 200).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster.Menus
{
    public class OptionsMenuItemsComponent : MenuItemsBaseComponent
    {
        private MenuTitle title;
        private static readonly Vector2 menuRoot = new Vector2(100, 200);

        public OptionsMenuItemsComponent(Game game) : base(game)
        {
            title = new MenuTitle("Options", game);

        }

        protected override Vector2 MenuRoot
        {
            get { return menuRoot; }
        }

        protected override void LoadContent()
        {
            title.LoadContent();
            base.LoadContent();
        }

        public override void AddMenuItems()
        {
            Items.Add(new MusicVolumeMenuItem("Music Volume", Game, fontMenu));
            Items.Add(new SoundEffectsVolumeMenuItem("Sound Effects Volume", Game, fontMenu));
        }

        public override void Draw(GameTime gameTime)
        {
            // The title gets its own Begin/End pair, which is closed before base.Draw runs.
            SpriteBatch.Begin();
            title.Draw(SpriteBatch);
            SpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
