/*
 * Lays out one fleet row left to right from a start x chosen by the first alien's alignment. It
 * then updates each alien so its bounding rectangle follows the new position. Drawing and
 * ActiveCount skip dead aliens and spacers, but both still take up width.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    /// <summary>
    /// One row of a fleet, laid out across the 800-wide play area between 20 px side margins by
    /// its aliens' alignment, with its top at Y.
    /// </summary>
    public class AlienRow : List<Alien>
    {
        private const int margin = 20;
        private const int playWidth = 800;

        public int Y { get; set; }

        /// <summary>
        /// Live aliens that are not spacers.
        /// </summary>
        public int ActiveCount
        {
            get
            {
                // A row holding only spacers or dead aliens counts zero.
                var count = 0;
                foreach (var alien in this)
                {
                    if (alien.Active && alien.NotSpacer)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        public void Update(GameTime gameTime)
        {
            // An empty row has no first alien to take an alignment from.
            if (Count == 0)
            {
                return;
            }
            // Every texture counts, so the aliens' positions stay put as others die.
            var width = 0;
            foreach (var alien in this)
            {
                width += alien.Texture.Width;
            }

            float x;
            // Only the first alien's Align is read. With a width of 200, Right starts at
            // 800-20-200=580, Center at 300 and Left at 20.
            switch (this[0].Align)
            {
                case AlienRowAlign.Right:
                    x = playWidth - margin - width;
                    break;
                case AlienRowAlign.Center:
                    x = (playWidth - width) / 2f;
                    break;
                default:
                    x = margin;
                    break;
            }

            foreach (var alien in this)
            {
                // Position is the centre, so a 40-wide alien starting at x 20 is centred at 40.
                alien.Position = new Vector2(x + alien.Texture.Width / 2f, Y + alien.Texture.Height / 2f);
                alien.Update(gameTime);
                x += alien.Texture.Width;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (var alien in this)
            {
                if (alien.Active && alien.NotSpacer)
                {
                    alien.Draw(gameTime, spriteBatch);
                }
            }
        }
    }
}
