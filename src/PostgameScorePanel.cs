/*
 * On start, fills three labels: the last round's score, the player's highscore for the current
 * game mode, and earned over total trophies, such as "4/12".
 */
using UnityEngine;
using UnityEngine.UI;

public class PostgameScorePanel : Panel
{
    public Text lastScoreText, bestScoreText, trophiesAchievedText;

    private void Start()
    {
         GameMode gameMode = Singleton<ApplicationManager>.Instance.CurrentGameMode;
        lastScoreText.text = Singleton<ApplicationManager>.Instance.LastRoundData.score.ToString();

        bestScoreText.text = Singleton<ApplicationManager>.Instance.CurrentPlayer.HighscoreForGameMode(gameMode).ToString();

        trophiesAchievedText.text = Singleton<TrophiesManager>.Instance.EarnedTrophies.Length.ToString() + "/" + Singleton<TrophiesManager>.Instance.AllTrophies.Length.ToString();
    }
}
