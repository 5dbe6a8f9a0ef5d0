/*
 * Holds the shared game state through a static instance set in Awake. It counts down gamePlayTime
 * until a win or loss, and it spawns the level prefab and reads the instructions by the index
 * parsed from the level arguments. It toggles pause through the time scale and passes wins and
 * losses to the view manager.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlayManager : MonoBehaviour {
    public static GamePlayManager Instance;
    private bool _isPause;
    GameViewManager gamePlayUI;
    Button missionPnlOk;
    public GameObject[] levelPrefabs;
    public string[] levelInstructions;
    [HideInInspector]
    public float gamePlayTime;
	public Camera uiCam;
	bool gameOver = false;
    public GameObject carControls, tankControls, aircraftControls;
    public bl_MiniMap minimap;

    public bool isPause
    {
        get { return _isPause; }
    }

    void Awake()
    {
        Instance = this;
        gamePlayUI = GameViewManager.Instance;       
    }
	
	/// <summary>
	/// While paused, deltaTime is zero, so the countdown holds; once gameOver is set, neither the
	/// countdown nor this GameOver call runs.
	/// </summary>
	void Update () {
		if (!gameOver) {
			gamePlayTime -= Time.deltaTime;
		}
		if (gamePlayTime <= 0 && !gameOver)
        {
			GameOver();
		}
	}

	public void StartGame()
    {
		uiCam.enabled = false;
        Instantiate(levelPrefabs[int.Parse(MadLevelManager.MadLevel.arguments)], transform);
	}

    public void PauseGame()
    {
        if (_isPause)
        {
            Time.timeScale = 1;
        }
        else
        {
            Time.timeScale = 0;
        }
        _isPause = !_isPause;
    }

	public void GameWin()
    {
		MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
        // The unlocked name is two above the parsed index: arguments "0" unlocks "Level2".
        MadLevelManager.MadLevelProfile.SetLocked("Level" + (int.Parse(MadLevelManager.MadLevel.arguments) + 2), false);
        gameOver = true;
        GameViewManager.Instance.GameWin();	
	}
    public void GameOver()
    {
        gameOver = true;
        GameViewManager.Instance.GameOver();
    }
    public string GetInstructions()
    {
        return levelInstructions[int.Parse(MadLevelManager.MadLevel.arguments)];
    }
}
