/*
 * Handles the player vehicle's collisions and triggers. Striking an Enemy or WeaponBox object
 * throws the vehicle upward, takes control from its tank or car controller, and ends the game four
 * seconds later; a WeaponBox also spawns an explosion at the first contact point. Gate triggers
 * swing the gate's first child 90 degrees on entry and back on exit. Cargo triggers lower the
 * follow camera's height while the vehicle is inside.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.Vehicles.Aeroplane;

public class Hit : MonoBehaviour
{
    Rigidbody rb;
    RTCTankController tankController;
    RCC_CarControllerV3 carController;
    AeroplaneUserControl4Axis aircraftController;
    public GameObject weaponBoxExplosion;
    RCC_Camera rccCam;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        tankController = GetComponent<RTCTankController>();
        carController = GetComponent<RCC_CarControllerV3>();
        aircraftController = GetComponent<AeroplaneUserControl4Axis>();
        rccCam = FindObjectOfType<RCC_Camera>();
    }


    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "Enemy")
        {
            // Mass is set before the impulse, so 6000 upward always adds about 13.3 units per
            // second of vertical speed (6000 divided by 450).
            rb.mass = 450;
            rb.AddForceAtPosition(Vector3.up * 6000, transform.position, ForceMode.Impulse);
            if (tankController)
            {
                tankController.canControl = false;
            }
            if (carController)
            {
                carController.canControl = false;
            }
            StartCoroutine(GameOverRoutine());
        }
        else if (col.gameObject.tag == "WeaponBox")
        {
            rb.mass = 450;
            rb.AddForceAtPosition(Vector3.up * 6000, transform.position, ForceMode.Impulse);
            Instantiate(weaponBoxExplosion, col.contacts[0].point, transform.rotation);
            if (carController)
            {
                carController.canControl = false;
            }
            if (tankController)
            {
                tankController.canControl = false;
            }
            StartCoroutine(GameOverRoutine());
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Gate")
        {
            Debug.Log("Tweening");
            iTween.RotateAdd(col.transform.GetChild(0).gameObject, Vector3.up * 90, 4);
        }
        else if(col.gameObject.tag == "Cargo")
        {
            if (rccCam)
            {
                rccCam.TPSHeight = 2;
            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Gate")
        {
            // Adding -90 undoes the +90 from entry, so the gate ends where it began.
            iTween.RotateAdd(col.transform.GetChild(0).gameObject, Vector3.up * -90, 4);
        }
        else if (col.gameObject.tag == "Cargo")
        {
            if (rccCam)
            {
                rccCam.TPSHeight = 8;
            }
        }
    }

    IEnumerator GameOverRoutine()
    {
        // WaitForSeconds uses scaled time, so pausing also holds this delay.
        yield return new WaitForSeconds(4);
        GamePlayManager.Instance.GameOver();
    }
}
