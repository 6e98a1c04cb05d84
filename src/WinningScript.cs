using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the panel shown at the end of a game.
/// </summary>
public class WinningScript : MonoBehaviour {

    public Text messageText;
    public Text finalScoreText;

    public void OpenWinningPanel(int score, bool didWin)
    {
        if (didWin) {
            messageText.text = "You win!";
        } else {
            messageText.text = "You lose!";
        }
        finalScoreText.text = score.ToString();
    }
}
