/*
 * Holds the end-screen score labels and exposes the last-awakened instance so that gameplay code
 * can write the current and high scores.
 */
using UnityEngine;

public class EndGameUI : MonoBehaviour 
{
	public static EndGameUI instance{private set; get;}

	public SpriteText currentScore;
	public SpriteText hiScore;

	void Awake()
	{
		instance = this;
	}

	public void SetCurrentScore(int score)
	{
		currentScore.Text = "" + score;
	}

	public void SetHiScore(int score)
	{
		hiScore.Text = "" + score;
	}

}
