/*
 * Runs a four-stage relay in which the player drives tank1, then tank2, then car1, then car2, each
 * stage ending when Destination raises onEnteringDestination with that stage's number. Start shows
 * the tank controls, activates all four vehicles, puts the camera on tank1, locks tank2 and car2,
 * and leaves only destination1 visible. Each case of ReachedDestination hands input, camera, bomb
 * target and minimap focus from the current vehicle to the next and swaps the active marker. Stage
 * 4 clears dropBombs, marks the level completed and calls GameWin, and OnDestroy drops the static
 * subscription.
 */
using Cinemachine;
using UnityEngine;

public class Level4Manager : Level1Manager
{
    public GameObject car1;
    public GameObject car2;

    public GameObject tank1;
    public GameObject tank2;

    RCC_Camera cam;

    public GameObject destination1, destination2, destination3, destination4;

    // Use this for initialization
    void Start()
    {
        // Set before base.Start() runs, so the target is already tank1 during the base setup.
        bombDropper.target = tank1.transform;
        
        base.Start();
        // The event is static, so this handler must be removed in OnDestroy or the destroyed
        // manager would stay subscribed.
        Destination.onEnteringDestination += ReachedDestination;


        GamePlayManager.Instance.carControls.SetActive(false);
        GamePlayManager.Instance.tankControls.SetActive(true);

        cam = FindObjectOfType<RCC_Camera>();

        tank1.SetActive(true);
        tank2.SetActive(true);
        car1.SetActive(true);
        car2.SetActive(true);

        cam.SetPlayerCar(tank1);

        // Only destination1 stays active, so the markers appear one at a time as each stage ends.
        destination2.SetActive(false);
        destination3.SetActive(false);
        destination4.SetActive(false);

        // tank2 and car2 are active but locked until their own stage begins.
        tank2.GetComponent<RTCTankController>().canControl = false;
        car2.GetComponent<RCC_CarControllerV3>().canControl = false;

        minimap.m_Target = tank1;

    }

    /// <summary>
    /// For example, destinationNumber 2 locks tank2, swaps the tank panel for the car panel and
    /// gives car1 the camera and bomb target; values other than 1–4 change nothing.
    /// </summary>
    void ReachedDestination(int destinationNumber)
    {
        Debug.Log("Reached destination : "+destinationNumber);

        switch(destinationNumber)
        {
            case 1:
                // The finished vehicle stops taking input and its Hit component is disabled.
                tank1.GetComponent<RTCTankController>().canControl = false;
                tank1.GetComponent<Hit>().enabled = false;

                tank2.SetActive(true);
                tank2.GetComponent<RTCTankController>().canControl = true;

                bombDropper.target = tank2.transform;
                minimap.m_Target = tank2;

                cam.SetPlayerCar(tank2);
                destination1.SetActive(false);
                destination2.SetActive(true);
                break;
            case 2:
                tank2.GetComponent<RTCTankController>().canControl = false;
                tank2.GetComponent<Hit>().enabled = false;

                // The next vehicle is a car, so the on-screen panel switches from tank controls to
                // car controls.
                GamePlayManager.Instance.tankControls.SetActive(false);
                GamePlayManager.Instance.carControls.SetActive(true);

                car1.GetComponent<RCC_CarControllerV3>().canControl = true;
                // canControl alone does not start the car; StartEngine is called so it can drive
                // at once.
                car1.GetComponent<RCC_CarControllerV3>().StartEngine();
                cam.SetPlayerCar(car1);

                bombDropper.target = car1.transform;
                

                minimap.m_Target = car1;
                destination2.SetActive(false);
                destination3.SetActive(true);
                break;
            case 3:
                car1.GetComponent<RCC_CarControllerV3>().canControl = false;
                car1.GetComponent<Hit>().enabled = false;

                car2.GetComponent<RCC_CarControllerV3>().canControl = true;
                car2.GetComponent<RCC_CarControllerV3>().StartEngine();
              

                cam.SetPlayerCar(car2);

                bombDropper.target = car2.transform;
                minimap.m_Target = car2;

                destination3.SetActive(false);
                destination4.SetActive(true);
                break;
            case 4:
                car2.GetComponent<RCC_CarControllerV3>().canControl = false;

                destination4.SetActive(false);
                
                // Clears the base class's dropBombs flag now that the last stage is reached.
                dropBombs = false;


                // Completion is recorded before GameWin is called.
                MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, true);
                GamePlayManager.Instance.GameWin();
                break;

        }

    }
    private void OnDestroy()
    {
        Destination.onEnteringDestination -= ReachedDestination;
        base.OnDestroy();
    }

}
