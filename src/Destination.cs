/*
 * Raises a shared static event with this trigger's number when a Player-tagged object enters,
 * except in Level1, where entering wins at once; disabling it removes its minimap item.
 */
using UnityEngine;

public class Destination : MonoBehaviour
{
    public delegate void DestinationHandler(int destinationNumber);
    public static event DestinationHandler onEnteringDestination;

    public int destinationNumber;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            if (MadLevelManager.MadLevel.currentLevelName == "Level1")
            {
                GamePlayManager.Instance.GameWin();
                return;
            }
            onEnteringDestination(destinationNumber);
        }
    }

    private void OnDisable()
    {
        gameObject.GetComponent<bl_MiniMapItem>().DestroyItem(true);
    }
}
