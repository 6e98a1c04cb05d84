using UnityEngine;

/// <summary>
/// Shows one panel of the menu at a time.
/// </summary>
public class PanelSwitcher : MonoBehaviour {

    public GameObject[] panels;

    public void SwitchPanel(GameObject panel)
    {
        for (int i = 0; i < panels.Length; i++) {
            panels[i].SetActive(panels[i] == panel);
        }
    }
}
