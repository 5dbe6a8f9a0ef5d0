/*
 * Destroys this object when it collides with anything tagged Player or PlayerMizzile.
 */
using UnityEngine;

public class HelicopterDamage : MonoBehaviour {

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "PlayerMizzile"|| col.gameObject.tag == "Player")
        {
            Destroy(gameObject);
        }

    }
}
