/*
 * Runs a two-tank level: tank1 drives to destination1, then control, the camera, the bomb dropper
 * and the minimap move to tank2, and reaching destination2 wins. Destinations report through the
 * static event, which OnDestroy unsubscribes from.
 */
using UnityEngine;

public class Level3Manager : Level1Manager
{
    public GameObject tank1, tank2;
    RCC_Camera cam;
    public GameObject destination1, destination2;

    void Start()
    {
        // This is set before base.Start so the first drop follows tank1 rather than whichever tank
        // Awake found.
        bombDropper.target = tank1.transform;
        base.Start();
        Destination.onEnteringDestination += new Destination.DestinationHandler(ReachedDestination);
        cam = FindObjectOfType<RCC_Camera>();
        destination2.SetActive(false);
        cam.SetPlayerCar(tank1);
        tank1.GetComponent<RTCTankController>().canControl = true;
        // Both tanks stay active; only canControl decides which one the player drives.
        tank2.GetComponent<RTCTankController>().canControl = false;
        minimap.m_Target = tank1;
    }
    void ReachedDestination (int destinationNumber)
    {
        Debug.Log("Reached destination : " + destinationNumber);
        switch (destinationNumber)
        {
            case 1:
                tank1.GetComponent<RTCTankController>().canControl = false;
                tank2.GetComponent<RTCTankController>().canControl = true;
                cam.SetPlayerCar(tank2);
                destination1.SetActive(false);
                destination2.SetActive(true);
                bombDropper.target = tank2.transform;
                minimap.m_Target = tank2;
                break;
            case 2:
                tank2.GetComponent<RTCTankController>().canControl = false;
                destination2.SetActive(false);
                // Clearing dropBombs ends the bomb loop after its current wait, so no bombs fall
                // after the win.
                dropBombs = false;
                MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
                GamePlayManager.Instance.GameWin();
                break;
        }
    }
    private void OnDestroy()
    {
        Destination.onEnteringDestination -= new Destination.DestinationHandler(ReachedDestination);
        base.OnDestroy();
    }
}
