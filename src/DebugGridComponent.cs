/*
 * Draws a debug overlay of one-pixel lines made by stretching the texture named "Pixel": white
 * vertical and yellow horizontal lines every 40 pixels starting at 20, then two red vertical lines
 * drawn last.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class DebugGridComponent : ASMBGameComponent
    {
        private Texture2D pixel;

        public DebugGridComponent(Game game)
            : base(game)
        {
        }

        protected override void LoadContent()
        {
            pixel = Game.Content.Load<Texture2D>("Pixel");

            base.LoadContent();
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();

            // Nineteen vertical lines at x = 20, 60, up to 20 + 18 * 40 = 740, each 480 pixels
            // tall.
            for (int i = 0; i < 19; i++)
            {
                Rectangle rectangle = new Rectangle(20 + (i * 40), 0, 1, 480);
                SpriteBatch.Draw(pixel, rectangle, Color.White);
            }

            // Horizontal lines at y = 20 up to 740; with a 480-pixel height, only y = 20 through
            // 460, twelve lines, fall inside it.
            for (int i = 0; i < 19; i++)
            {
                Rectangle rectangle = new Rectangle(0, 20 + (i * 40), 800, 1);
                SpriteBatch.Draw(pixel, rectangle, Color.Yellow);
            }

            // Drawn after the grid so the red lines lie over it: x = 20 covers the first white
            // line, and x = 780 sits 20 pixels in from the 800-wide right edge.
            Rectangle rectangle2 = new Rectangle(20, 0, 1, 480);
            SpriteBatch.Draw(pixel, rectangle2, Color.Red);
            rectangle2 = new Rectangle(780, 0, 1, 480);
            SpriteBatch.Draw(pixel, rectangle2, Color.Red);

            SpriteBatch.End();

            base.Draw(gameTime);
        }
    }
}
