/*
 * Serializable bundle of the high score list, remix score and two unlock flags.
 */
using System;

namespace wellato
{
    [Serializable()]
    public struct SaveGame
    {
        public HighScoreList highScoreList;
        public int remixHighScore;

        public bool remixUnlocked;
        public bool jamUnlocked;
    }
}
