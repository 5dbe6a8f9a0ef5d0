/*
 * Runs a five-stage level in which the player drives tank1, tank2, car1 and car2 in turn, then
 * flies the aircraft. Each Destination trigger raises its number through the static event.
 * ReachedDestination then hands control, the bomb dropper, the minimap and the camera to the next
 * vehicle and shows the next destination. Bombing from the base class continues through the ground
 * stages and stops at the aircraft stage.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Aeroplane;

public class Level10Manager : Level1Manager {
    public GameObject car1, car2, tank1, tank2, aircraft;
    RCC_Camera cam;
    AutoCam aircraftCam;
    public GameObject destination1, destination2, destination3, destination4, destination5;

    void Start()
    {
        // This is set before base.Start starts the first drop, replacing the tank that Awake found
        // with tank1.
        bombDropper.target = tank1.transform;
        minimap.m_Target = tank1;
        base.Start();
        Destination.onEnteringDestination += new Destination.DestinationHandler(ReachedDestination);
        GamePlayManager.Instance.carControls.SetActive(false);
        GamePlayManager.Instance.tankControls.SetActive(true);
        cam = FindObjectOfType<RCC_Camera>();
        aircraftCam = FindObjectOfType<AutoCam>();
        cam.SetPlayerCar(tank1);
        aircraftCam.gameObject.SetActive(false);
        destination2.SetActive(false);
        destination3.SetActive(false);
        destination4.SetActive(false);
        destination5.SetActive(false);
        // Every vehicle but tank1 starts without control, and the aircraft is frozen in place
        // until stage 4 releases it.
        tank2.GetComponent<RTCTankController>().canControl = false;
        car1.GetComponent<RCC_CarControllerV3>().canControl = false;
        car2.GetComponent<RCC_CarControllerV3>().canControl = false;
        aircraft.GetComponent<AeroplaneUserControl4Axis>().enabled = false;
        aircraft.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
    }
    void ReachedDestination(int destinationNumber)
    {
        Debug.Log("Reached destination : " + destinationNumber);
        // Numbers outside 1 to 5 match no case and change nothing.
        switch (destinationNumber)
        {
            case 1:
                tank1.GetComponent<RTCTankController>().canControl = false;
                tank1.GetComponent<Hit>().enabled = false;
                tank1.SetActive(false);
                tank2.GetComponent<RTCTankController>().canControl = true;
                bombDropper.target = tank2.transform;
                minimap.m_Target = tank2;
                cam.SetPlayerCar(tank2);
                // Hiding a reached destination runs its OnDisable, which removes its minimap item.
                destination1.SetActive(false);
                destination2.SetActive(true);
                break;
            case 2:
                tank2.GetComponent<RTCTankController>().canControl = false;
                tank2.GetComponent<Hit>().enabled = false;
                tank2.SetActive(false);
                car1.GetComponent<RCC_CarControllerV3>().canControl = true;
                car1.GetComponent<RCC_CarControllerV3>().StartEngine();
                bombDropper.target = car1.transform;
                minimap.m_Target = car1;
                cam.SetPlayerCar(car1);
                // From the car stage on, the on-screen car controls replace the tank controls.
                GamePlayManager.Instance.carControls.SetActive(true);
                GamePlayManager.Instance.tankControls.SetActive(false);
                destination2.SetActive(false);
                destination3.SetActive(true);
                break;
            case 3:
                car1.GetComponent<RCC_CarControllerV3>().canControl = false;
                car1.GetComponent<Hit>().enabled = false;
                car1.SetActive(false);
                car2.GetComponent<RCC_CarControllerV3>().canControl = true;
                car2.GetComponent<RCC_CarControllerV3>().StartEngine();
                bombDropper.target = car2.transform;
                minimap.m_Target = car2;
                cam.SetPlayerCar(car2);
                destination3.SetActive(false);
                destination4.SetActive(true);
                break;
            case 4:
                // Releasing all constraints lets the aircraft's rigidbody move, and the switch
                // from the RCC camera to the AutoCam follows it in flight.
                aircraft.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                GamePlayManager.Instance.carControls.SetActive(false);
                GamePlayManager.Instance.aircraftControls.SetActive(true);
                aircraft.GetComponent<AeroplaneUserControl4Axis>().enabled = true;
                cam.gameObject.SetActive(false);
                aircraftCam.gameObject.SetActive(true);
                aircraftCam.SetTarget(aircraft.transform);
                destination4.SetActive(false);
                destination5.SetActive(true);
                car1.SetActive(false);
                car2.SetActive(false);
                tank1.SetActive(false);
                tank2.SetActive(false);
                minimap.m_Target = aircraft;
                // Clearing dropBombs ends the running bomb loop after its current wait and keeps
                // StartBombs from starting another when the player leaves a safe area.
                dropBombs = false;
                break;
            case 5:
                // Flight input is turned off before GameWin, so the aircraft stops responding once
                // the level is won.
                aircraft.GetComponent<AeroplaneUserControl4Axis>().enabled = false;
                MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
                GamePlayManager.Instance.GameWin();
                break;
        }
    }
    private void OnDestroy()
    {
        // The event is static and would otherwise keep calling this destroyed manager; a new
        // delegate for the same instance and method removes the earlier one.
        Destination.onEnteringDestination -= new Destination.DestinationHandler(ReachedDestination);
        base.OnDestroy();
    }
}
