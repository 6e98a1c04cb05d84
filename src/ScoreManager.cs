using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps the score of the current game and shows it, with the type of the winning hand.
/// </summary>
public class ScoreManager : MonoBehaviour {

    public Text scoreText;
    public Text handTypeText;
    public int winningScore;
    public int losingScore;

    private int handScore;

    public void StartNewGame()
    {
        handScore = 0;
        scoreText.text = handScore.ToString();
    }

    // Points are added for a won hand and taken away (a negative number) for a lost one.
    public void AddToScore(int points)
    {
        handScore += points;
        scoreText.text = handScore.ToString();
    }

    public int GetHandScore()
    {
        return handScore;
    }

    public bool didPlayerWin()
    {
        return handScore >= winningScore;
    }

    public bool didPlayerLose()
    {
        return handScore <= losingScore;
    }

    public void SetActiveHandType(int handType, bool active)
    {
        if (active) {
            handTypeText.text = HandCalculations.determineHandTypeString(handType);
        } else {
            handTypeText.text = string.Empty;
        }
    }
}
