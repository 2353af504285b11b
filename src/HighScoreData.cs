/*
 * Holds the ten-entry high-score table as parallel arrays, where index i of PlayerName, Score,
 * Level and Date describes one entry. A separate 25-slot checkpoint array sits alongside them.
 */
using System;

namespace AlienSuperMegaBlaster
{
    public class HighScoreData
    {
        public string[] PlayerCheckPointReached;
        public string[] PlayerName;
        public int[] Score;
        public int[] Level;
        public int Count;
        public DateTime[] Date;

        public HighScoreData()
        {
            Count = 10;
            PlayerName = new string[Count];
            Score = new int[Count];
            Level = new int[Count];
            Date = new DateTime[Count];
            PlayerCheckPointReached = new string[25];
        }
    }
}
