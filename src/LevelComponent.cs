/*
 * Tracks the zero-based level number and marks every fifth level as a checkpoint. It draws a
 * "Level:NN" label in the top right corner, rebuilding the text only when the number changes.
 */
using Microsoft.Xna.Framework;
using System;
using Microsoft.Xna.Framework.Graphics;

namespace AlienSuperMegaBlaster
{
    public class LevelComponent : ASMBGameComponent
    {
        private int level = 0;
        private Vector2 levelMessagePosition;
        private string levelMessage = string.Empty;
        /// <summary>
        /// Starts at a value that differs from level, so the first Update always builds the label.
        /// </summary>
        private int lastUpdatedLevel = -1000;
        private int checkPointReached;

        public LevelComponent(Game game)
               : base(game)
        {
            this.DrawOrder = 0;
        }

        public int Level
        {
            get
            {
                return level;
            }

            set
            {
                level = value;
                
            }
        }

        public override void Update(GameTime gameTime)
        {
            if (lastUpdatedLevel != level)
            {
                // Shows level + 1 padded to two digits, so level 0 reads "Level:01" and level 9
                // reads "Level:10".
                levelMessage = String.Format("Level:{0}", (level + 1).ToString("D2"));
                lastUpdatedLevel = level;

                // Right-aligns the label against x = 800 with a 3 pixel margin; a label 120 pixels
                // wide starts at x = 677.
                levelMessagePosition = new Vector2(800 - Font.MeasureString(levelMessage).X - 3, 3);
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            SpriteBatch.Begin();
            SpriteBatch.DrawString(Font, this.levelMessage, levelMessagePosition, Color.White);
            SpriteBatch.End();
            base.Draw(gameTime);
        }

        public void NextLevel()
        {
            level++;

            // Going from 4 to 5 records checkpoint 5, which is shown as Level:06.
            if (level % 5 == 0)
            {
                checkPointReached = level;
            }
        }

        public int CheckPointReached
        {
            get
            {
                return checkPointReached;
            }
            set
            {
                checkPointReached = value;
            }
        }

        /// <summary>
        /// Clears only the level; CheckPointReached keeps its value.
        /// </summary>
        public void Reset()
        {
            level = 0;
        }
    }
}
