/*
 * Runs a two-stage level: the player drives the tank to destination1, then switches to the car and
 * drives it to destination2 to win. Destinations report through the static event, and each stage
 * retargets the bomb dropper, the minimap and the camera.
 */
using UnityEngine;

public class Level2Manager : Level1Manager {
    public GameObject car, tank;
    RCC_Camera cam;
    public GameObject destination1, destination2;

    void Start()
    {
        // This is set before base.Start starts the first drop, so bombing follows this tank
        // instead of the one Awake found.
        bombDropper.target = tank.transform;
        base.Start();
        Destination.onEnteringDestination += new Destination.DestinationHandler(ReachedDestination);
        GamePlayManager.Instance.carControls.SetActive(false);
        GamePlayManager.Instance.tankControls.SetActive(true);
        cam = FindObjectOfType<RCC_Camera>();
        tank.SetActive(true);
        // The car stays inactive until the tank stage is done.
        car.SetActive(false);
        cam.SetPlayerCar(tank);
        destination2.SetActive(false);
        minimap.m_Target = tank;
    }
    void ReachedDestination (int destinationNumber)
    {
        Debug.Log("Reached destination : " + destinationNumber);
        switch (destinationNumber)
        {
            case 1:
                tank.GetComponent<RTCTankController>().canControl = false;
                // The tank stays active but without control, while the car is switched on below.
                tank.GetComponent<Hit>().enabled = false;
                car.SetActive(true);
                minimap.m_Target = car;
                car.GetComponent<RCC_CarControllerV3>().canControl = true;
                car.GetComponent<RCC_CarControllerV3>().StartEngine();
                bombDropper.target = car.transform;
                cam.SetPlayerCar(car);
                GamePlayManager.Instance.carControls.SetActive(true);
                GamePlayManager.Instance.tankControls.SetActive(false);              
                destination1.SetActive(false);
                destination2.SetActive(true);
                break;
            case 2:
                car.GetComponent<RCC_CarControllerV3>().canControl = false;
                // Clearing dropBombs lets the running loop end after its current wait and stops
                // safe-area exits from starting another.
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
