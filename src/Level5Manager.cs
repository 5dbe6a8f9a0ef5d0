/*
 * Runs a three-stage level in which the player drives a tank, then a car, then flies an aircraft,
 * each stage ending when Destination raises onEnteringDestination with its number. Start shows
 * tank controls, points the RCC camera at the tank, hides the aircraft's AutoCam and destinations
 * 2 and 3, and parks the aircraft by disabling its input and freezing its Rigidbody. Stage 1 hands
 * control to the car; stage 2 frees the aircraft, swaps both the control panel and the camera
 * system, deactivates the ground vehicles and clears dropBombs; stage 3 disables flight input and
 * records the win.
 */
using Cinemachine;
using UnityEngine;
using UnityStandardAssets.Cameras;

public class Level5Manager : Level1Manager
{
    public GameObject car;
    public GameObject tank;
    public GameObject aircraft;

    RCC_Camera cam;
    AutoCam aircraftCam;

    public GameObject destination1, destination2, destination3;

    // Use this for initialization
    void Start()
    {
         // Both are set before base.Start() so the base setup begins with the tank as target.
         bombDropper.target = tank.transform;
        minimap.m_Target = tank;
        base.Start();

        Destination.onEnteringDestination += ReachedDestination;
        GamePlayManager.Instance.carControls.SetActive(false);
        GamePlayManager.Instance.tankControls.SetActive(true);
        cam = FindObjectOfType<RCC_Camera>();
        // Looked up while still active; FindObjectOfType skips inactive objects, so this must come
        // before the SetActive(false) below.
        aircraftCam = FindObjectOfType<AutoCam>();

        cam.SetPlayerCar(tank);
        aircraftCam.gameObject.SetActive(false);
        destination2.SetActive(false);
        destination3.SetActive(false);

        aircraft.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneUserControl4Axis>().enabled = false;
        // FreezeAll keeps the aircraft fixed in place until stage 2 releases it.
        aircraft.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

    }

    void ReachedDestination(int destinationNumber)
    {
        Debug.Log("Reached destination : " + destinationNumber);

        switch (destinationNumber)
        {
            case 1:
                tank.GetComponent<RTCTankController>().canControl = false;
                tank.GetComponent<Hit>().enabled = false;

                car.GetComponent<RCC_CarControllerV3>().canControl = true;
                car.GetComponent<RCC_CarControllerV3>().StartEngine();

                bombDropper.target = car.transform;
                minimap.m_Target = car;

                cam.SetPlayerCar(car);

                GamePlayManager.Instance.carControls.SetActive(true);
                GamePlayManager.Instance.tankControls.SetActive(false);

                destination1.SetActive(false);
                destination2.SetActive(true);
                break;
            case 2:

                // Constraints are lifted before input is enabled so the aircraft can actually
                // move.
                aircraft.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;

                GamePlayManager.Instance.carControls.SetActive(false);
                GamePlayManager.Instance.aircraftControls.SetActive(true);
                aircraft.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneUserControl4Axis>().enabled = true;

                // The RCC camera is turned off and AutoCam takes over, following the aircraft's
                // transform.
                cam.gameObject.SetActive(false);
                aircraftCam.gameObject.SetActive(true);
                aircraftCam.SetTarget(aircraft.transform);

                destination2.SetActive(false);
                destination3.SetActive(true);

                // Ground vehicles are no longer needed once flight starts.
                car.SetActive(false);
                tank.SetActive(false);
                minimap.m_Target = aircraft;

                // Bombing stops for the flight stage.
                dropBombs = false;
                break;
            case 3:
                aircraft.GetComponent<UnityStandardAssets.Vehicles.Aeroplane.AeroplaneUserControl4Axis>().enabled = false;
                MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
                GamePlayManager.Instance.GameWin();
                break;

        }

    }

    private void OnDestroy()
    {
        // Drops the static event subscription before the base cleanup.
        Destination.onEnteringDestination -= ReachedDestination;
        base.OnDestroy();
    }

   
}
