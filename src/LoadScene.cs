/*
 * Loads the scene with build index i in place of the open scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScene : MonoBehaviour
{
    public void NextScene(int i)
    {
        SceneManager.LoadScene(i);
    }
}
