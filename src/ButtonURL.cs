using UnityEngine;

public class ButtonURL : MonoBehaviour {

    /// <summary>
    /// Changes page to the input url provided in the in inspector
    /// </summary>
    /// <param name="websiteURL">intended URL, example = @"http://www.epidemicsound.com"</param>
    public void GoToURL(string websiteURL) {
        // The URL comes from the button's inspector setting and opens outside the app.
        Application.OpenURL(websiteURL);
    }
}
