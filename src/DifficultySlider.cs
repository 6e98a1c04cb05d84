/*
 * Labels a UI slider's value with a difficulty name in a Text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class DifficultySlider : MonoBehaviour
{
    public Text sliderValue;
    public Slider thisSlider;

    public void OnSliderUpdate()
    {
        // Casting truncates, so 2.7 shows Medium; values other than 1, 2 or 3 leave the text
        // unchanged.
        int difficultyValue = (int)thisSlider.value;
        if(difficultyValue == 1)
        {
            sliderValue.text = "Easy";
        }
        else if(difficultyValue == 2)
        {
            sliderValue.text = "Medium";
        }
        else if(difficultyValue == 3)
        {
            sliderValue.text = "Hard";
        }
    }
}
