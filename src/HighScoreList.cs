using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace wellato {
	public class HighScoreList {
		public HighScore remixHighScore;
		public HighScore[] list = new HighScore[10];

		public HighScoreList() {
			remixHighScore = new HighScore();
			remixHighScore.SetHighScore("Quinn", 25000);
			for (int x = 0; x < list.Length; x++) {
				list[x] = new HighScore();
			}
			//initialize list with defualt high score values
			list[0].SetHighScore("Quinn", 38475);
			list[1].SetHighScore("Bram", 33150);
			list[2].SetHighScore("Corin", 21500);
			list[3].SetHighScore("Dalia", 12500);
			list[4].SetHighScore("Ezra", 8050);
			list[5].SetHighScore("Faye", 7500);
			list[6].SetHighScore("Gus", 6575);
			list[7].SetHighScore("Hollis", 3025);
			list[8].SetHighScore("Ines", 2500);
			list[9].SetHighScore("Kit", 1000);
		}

		//Checks to see if new score is a high enough score to be on the list
		public int NewScore(int score) {
			for (int x = 0; x < list.Length; x++) {
				// Strictly greater, so a tied score ranks below the existing one.
				if (score > list[x].score) {
					return x;
				}
			}
			return -1;
		}

		//Sets a new high score in the list and deletes the last one on the list
		public void SetNewScore(string s, int score, int index) {
			// Copies from the bottom up so each entry moves down before it is overwritten, and the
			// old last entry is dropped. Index must be 0 to 9, as NewScore returns; -1 would
			// throw.
			for (int x = list.Length - 2; x >= index; x--) {
				list[x + 1].SetHighScore(list[x].name, list[x].score);
			}
			list[index].SetHighScore(s, score);
		}
	}
}
