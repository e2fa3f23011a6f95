/*
 * Holds one name and score pair, shown by text as "name:  score". A new entry has score 0 and no
 * name.
 */
namespace wellato
{
    public class HighScore
    {
        public string name;
        public int score;

        public string text
        {
            get
            {
                return name + ":  " + score;
            }
        }

        public HighScore()
        {
            score = 0;
        }

        public void SetHighScore(string name, int score)
        {
            this.name = name;
            this.score = score;
        }
    }
}
