using UnityEngine;
using UnityEngine.UI;

public class GameViewManager : MonoBehaviour
{
    public static GameViewManager Instance;
    public Slider aircraftHealthBar;
    public GameObject missionPanel, gameWinPanel, gameOverPanel, pausePanel;
    public Text instructions;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Starts the level: runs before GamePlayManager's first Update, so the placed level sets the
    /// countdown before it first steps.
    /// </summary>
    void Start()
    {
        instructions.text = GamePlayManager.Instance.GetInstructions();
        missionPanel.SetActive(true);
        GamePlayManager.Instance.StartGame();
    }

    public void GameWin()
    {
        gameWinPanel.SetActive(true);
    }

    public void GameOver()
    {
        gameOverPanel.SetActive(true);
    }

    // GamePlayManager has already toggled the pause when this is called.
    public void PauseGame()
    {
        pausePanel.SetActive(GamePlayManager.Instance.isPause);
    }
}
