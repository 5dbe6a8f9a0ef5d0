// Replacements for the vehicle and camera libraries: Realistic Car Controller (RCC_CarControllerV3,
// RCC_Camera), Realistic Tank Controller (RTCTankController) and the standard assets' aircraft
// control and AutoCam. With no input device here, a controller only keeps whether it may be driven.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning;

    public void StartEngine()
    {
        engineRunning = true;
    }
}

public class RTCTankController : MonoBehaviour
{
    public bool canControl = true;
}

// Follows the player's vehicle from TPSHeight above it.
public class RCC_Camera : MonoBehaviour
{
    public float TPSHeight = 8;
    public GameObject playerCar;

    public void SetPlayerCar(GameObject player)
    {
        playerCar = player;
    }

    void Update()
    {
        if (playerCar)
        {
            transform.position = playerCar.transform.position + Vector3.up * TPSHeight;
        }
    }
}

namespace UnityStandardAssets.Cameras
{
    // Follows its target.
    public class AutoCam : MonoBehaviour
    {
        public Transform target;

        public void SetTarget(Transform newTransform)
        {
            target = newTransform;
        }

        void Update()
        {
            if (target)
            {
                transform.SetPositionAndRotation(target.position, target.rotation);
            }
        }
    }
}

namespace UnityStandardAssets.Vehicles.Aeroplane
{
    // Switched on while the player flies the aircraft.
    public class AeroplaneUserControl4Axis : MonoBehaviour
    {
    }
}
