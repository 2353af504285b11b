/*
 * Holds the rows of aliens for one level and passes Draw and Update on to each row in list order.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class Level : List<AlienRow>
    {
        public Level()
            :base()
        {
        }
        
        public LevelData Template { get; set;  }

        public void Draw(SpriteBatch batch, GameTime gameTime)
        {
            foreach (var line in this)
            {
                line.Draw(gameTime, batch);
            }
        }
        
        /// <summary>
        /// Adds up ActiveCount after each row has updated, so the total reflects this frame; an
        /// empty level returns 0.
        /// </summary>
        public int Update(GameTime time)
        {
            var count = 0;
            foreach (var line in this)
            {
                line.Update(time);
                count += line.ActiveCount;
            }

            return count;
        }
    }
}
