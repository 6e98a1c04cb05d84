using UnityEngine;

public class GeneralController : MonoBehaviour
{
	void Start()
	{
		Screen.SetResolution(720, 1280, true);
	}

	void Update()
	{
		// On Android the back button arrives as Escape.
		if (Input.GetKeyDown(KeyCode.Escape)) //This is also the Android back button handler
		{
			if(Application.platform == RuntimePlatform.Android) //sends app to background on android exit
			{
				// On Android the app is moved to the background through the current Unity activity
				// instead of being closed.
				using (AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
					activity.Call<bool>("moveTaskToBack", true);
				}
			} else
            {
				Application.Quit();
            }
		}
	}
}
