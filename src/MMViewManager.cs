/*
 * Keeps the last-awoken main-menu view in Instance, whose ShowSettingPanel shows the settings
 * panel.
 */
using UnityEngine;

public class MMViewManager : MonoBehaviour
{
    public static MMViewManager Instance;
    public GameObject settingsPanel;

    void Awake()
    {
        Instance = this;
    }

    public void ShowSettingPanel()
    {
        settingsPanel.SetActive(true);
    }
}
