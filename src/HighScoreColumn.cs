/*
 * Draws one column of a high-score table: a heading followed by one text line per entry, with the
 * row at HighScoreIndex drawn in a different color. Initialize formats every entry once and caches
 * its text and position, and Draw reuses those arrays every frame. Initialize must therefore run
 * before the first Draw.
 */
using System;
using System.Globalization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class HighScoreColumn<T> where T : IFormattable
    {
        private readonly T[] data;
        private readonly string dataFormat;
        private readonly SpriteFont font;
        private readonly string heading;
        private readonly Vector2 headingPosition;
        private string[] displayText;
        private Vector2[] positions;

        public HighScoreColumn(string heading, Vector2 headingPosition, SpriteFont font, T[] data, string dataFormat)
        {
            this.heading = heading;
            this.headingPosition = headingPosition;
            this.font = font;
            this.data = data;
            this.dataFormat = dataFormat;
        }

        public int HighScoreIndex { get; set; }

        /// <summary>
        /// Formats each entry with dataFormat and places it one line below the one before, the
        /// first one line below the heading.
        /// </summary>
        public void Initialize()
        {
            displayText = new string[data.Length];
            positions = new Vector2[data.Length];
            for (int i = 0; i < data.Length; i++)
            {
                displayText[i] = data[i].ToString(dataFormat, CultureInfo.InvariantCulture);
                // Example: a heading at (450, 90) with LineSpacing 20 puts entry 0 at y 110 and
                // entry 2 at y 150.
                positions[i] = headingPosition + new Vector2(0, (i + 1) * font.LineSpacing);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.DrawString(font, heading, headingPosition, Color.LimeGreen);

            for (int i = 0; i < data.Length; i++)
            {
                // A HighScoreIndex outside 0 to Length-1, such as -1, highlights no row. The index
                // is read on every Draw, so changing it needs no new Initialize.
                if (HighScoreIndex == i)
                    spriteBatch.DrawString(font, displayText[i], positions[i], Color.Yellow);
                else
                    spriteBatch.DrawString(font, displayText[i], positions[i], Color.Cyan);
            }
        }
    }
}
