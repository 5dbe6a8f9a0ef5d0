using System.Collections;
using UnityEngine;

/// <summary>
/// Base level manager: sets the countdown and runs a random bomb loop that pauses inside SafeArea
/// zones.
/// </summary>
public class Level1Manager : MonoBehaviour
{
    GameObject playerTank;
    public BombDropper bombDropper;
    [HideInInspector]
    public bl_MiniMap minimap;
    public float gamePlayTime = 90;
    public bool dropBombs = true;
    public float minTimeBetweenBombDrops = 5f, maxTimeBetweenBombDrops = 10f;
    // Each safe-area entry ends the running loop, so a quick exit cannot leave two loops.
    int bombLoop;

    void Awake()
    {
        // This takes the first tank found, and subclasses reassign the target in Start.
        playerTank = FindObjectOfType<RTCTankController>().gameObject;
        minimap = GamePlayManager.Instance.minimap;
        bombDropper.target = playerTank.transform;
        minimap.m_Target = playerTank;
    }
    public virtual void Start()
    {
        SafeArea.OnPlayerEnter += new SafeArea.SafeAreaHandler(StopBombs);
        SafeArea.OnPlayerExit += new SafeArea.SafeAreaHandler(StartBombs);
        // Replaces GamePlayManager's timer with this level's length, 90 seconds by default.
        GamePlayManager.Instance.gamePlayTime = gamePlayTime;
        minimap = GamePlayManager.Instance.minimap;
        if (dropBombs)
        {
            StartCoroutine(DropBomb());
        }
    }
	
	/// <summary>
	/// Drops one bomb, waits 5–10 seconds by default, then repeats only while dropBombs is still
	/// set and no safe area has been entered since.
	/// </summary>
	public IEnumerator DropBomb()
    {
        int loop = bombLoop;
		bombDropper.DropBomb();
		yield return new WaitForSeconds(Random.Range(minTimeBetweenBombDrops, maxTimeBetweenBombDrops));
        if (dropBombs && loop == bombLoop)
        {
            StartCoroutine(DropBomb());
        }
	}

    public void StopBombs()
    {
        // Any running loop ends after its current wait; dropBombs stays as the level set it.
        bombLoop++;
    }
    public void StartBombs()
    {
        // Starts a fresh loop, since StopBombs lets the old one finish, unless the level has
        // stopped bombing.
        if (dropBombs)
        {
            StartCoroutine(DropBomb());
        }
    }
    public void OnDestroy()
    {
        // These must match the handlers added in Start, or the static events keep this destroyed
        // object alive.
        SafeArea.OnPlayerEnter -= new SafeArea.SafeAreaHandler(StopBombs);
        SafeArea.OnPlayerExit -= new SafeArea.SafeAreaHandler(StartBombs);
    }
}
