/*
 * Counts games played and won per difficulty in PlayerPrefs, under "GamesPlayed" or "GamesWon"
 * followed by the difficulty number, and rewrites the stats label on Start and after each update.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts the games played and won at each difficulty, kept between runs and shown on the stats
/// panel.
/// </summary>
public class PlayerStats : MonoBehaviour {

    public Text statsText;

    private string[] difficultyNames = { "Easy", "Medium", "Hard" };

    void Start()
    {
        ShowStats();
    }

    public void updateStats(OptionsScript options, bool didWin)
    {
        int difficulty = options.GetGameDiff();
        PlayerPrefs.SetInt("GamesPlayed" + difficulty, PlayerPrefs.GetInt("GamesPlayed" + difficulty, 0) + 1);
        if (didWin) {
            PlayerPrefs.SetInt("GamesWon" + difficulty, PlayerPrefs.GetInt("GamesWon" + difficulty, 0) + 1);
        }
        PlayerPrefs.Save();
        ShowStats();
    }

    private void ShowStats()
    {
        string stats = string.Empty;
        // Name index i pairs with key i + 1, so difficulty 1 shows as Easy. Counts kept for any
        // other difficulty number are never shown.
        for (int i = 0; i < 3; i++) {
            stats += difficultyNames[i] + ": won " + PlayerPrefs.GetInt("GamesWon" + (i + 1), 0) + " of " +
                PlayerPrefs.GetInt("GamesPlayed" + (i + 1), 0) + (i < 2 ? ", " : "");
        }
        statsText.text = stats;
    }
}
