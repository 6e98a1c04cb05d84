using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the difficulty chosen on the options panel and keeps it between runs.
/// </summary>
public class OptionsScript : MonoBehaviour {

    public Slider difficultySlider;

    // Runs once, when the options panel is first activated, and loads the saved difficulty.
    void Awake()
    {
        difficultySlider.value = PlayerPrefs.GetInt("Difficulty", 1);
    }

    // Bound to the slider: saves the difficulty each time it moves.
    public void SaveOptions()
    {
        PlayerPrefs.SetInt("Difficulty", GetGameDiff());
        PlayerPrefs.Save();
    }

    public int GetGameDiff()
    {
        return (int)difficultySlider.value;
    }
}
