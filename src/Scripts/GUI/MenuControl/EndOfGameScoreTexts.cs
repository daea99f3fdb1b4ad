/*
 * Once the game is cleared, shows the difficulty, the number of distinct enemy types defeated and
 * the total score; otherwise the object destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndOfGameScoreTexts : MonoBehaviour {
    


	public Text scoreText;



	void Start ()
	{
		if(GameC.inst.gameCleared)
		{
            GameC game = GameC.inst;

			scoreText.text = string.Format("Difficulty: {0}\nDifferent enemy types defeated: {1}\nTotal score: {2}",
												game.gameState.difficulty, game.defeatedEnemyIDs.Count, game.score);
		}
		else
		{
			Destroy(gameObject);
		}

	}
	

}
