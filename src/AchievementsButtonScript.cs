/*
 * Hooks the attached tk2d button's press event so that each press opens the Google Play Games
 * achievements screen.
 */
using UnityEngine;
using GooglePlayGames;

public class AchievementsButtonScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		gameObject.GetComponent<tk2dButton>().ButtonPressedEvent += AchievementHandler;
	}

	private void AchievementHandler(tk2dButton pressed){
		GooglePlayGamesController.instance.ShowAchievements();
	}
}
