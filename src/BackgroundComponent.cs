/*
 * Draws the texture named "Background" stretched over a fixed 800 by 480 rectangle at the origin,
 * in its own sprite batch pass with alpha blending; it has no update logic.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class BackgroundComponent : ASMBGameComponent
    {
        private Texture2D background;

        private Rectangle drawRectangle;

        public BackgroundComponent(Game game)
            : base(game)
        {
        }

        public override void Initialize()
        {
            // Fixed size rather than read from the viewport, so the image exactly fills the screen
            // only at 800 by 480.
            this.drawRectangle = new Rectangle(0, 0, 800, 480);
            base.Initialize();
        }

        protected override void LoadContent()
        {
            background = Game.Content.Load<Texture2D>("Background");

            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin(SpriteSortMode.BackToFront, BlendState.AlphaBlend);

            SpriteBatch.Draw(background, drawRectangle, Color.White);

            SpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
