using UnityEngine;

/// <summary>
/// Lives for the whole run; the copy that each later load of the main menu brings removes itself.
/// </summary>
public class Managers : MonoBehaviour
{
    public static Managers Instance;

    public SoundManager GetSoundManager
    {
        get { return GetComponent<SoundManager>(); }
    }

    void Awake()
    {
        if (Instance && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
}
