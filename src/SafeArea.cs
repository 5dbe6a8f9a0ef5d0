/*
 * Raises the static OnPlayerEnter and OnPlayerExit events when a collider tagged Player enters or
 * leaves this trigger.
 */
using UnityEngine;



public class SafeArea : MonoBehaviour {

    public delegate void SafeAreaHandler();
    public static event SafeAreaHandler OnPlayerEnter;
    public static event SafeAreaHandler OnPlayerExit;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            // The ?. skips the call when nothing is subscribed.
            OnPlayerEnter?.Invoke();
        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            OnPlayerExit?.Invoke();
        }
    }
}
