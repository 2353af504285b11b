using Microsoft.Xna.Framework;

namespace AlienSuperMegaBlaster
{
    /// <summary>
    /// One member of a fleet row. A new alien is alive; spacers only take up room in the row.
    /// </summary>
    public class Alien : Sprite
    {
        public Alien()
        {
            Active = true;
        }

        public AlienType AlienType { get; set; }

        public AlienRowAlign Align { get; set; }

        public bool Active { get; set; }

        public bool NotSpacer
        {
            get { return AlienType != AlienType.SmallSpacer && AlienType != AlienType.LargeSpacer; }
        }

        /// <summary>
        /// Columns and rows of shrapnel the sprite breaks into: 2 by 2 for the 40x40 small aliens,
        /// 4 by 2 for the 120x40 large ones.
        /// </summary>
        public Point ShrapnelCount
        {
            get
            {
                if (AlienType == AlienType.Small1 || AlienType == AlienType.Small2)
                {
                    return new Point(2, 2);
                }
                return new Point(4, 2);
            }
        }
    }
}
