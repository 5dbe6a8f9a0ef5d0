/*
 * Keeps this object on its target's position and rotation every frame. Each DropBomb call marks a
 * random spot around the target, waits dropDelay seconds, then fires a projectile from the gun,
 * which is placed above that spot. The spot is picked in this object's local space, so the ranges
 * move and turn with the target. Nothing is spawned when the downward ray finds no ground.
 */
using System.Collections;
using UnityEngine;

public class BombDropper : MonoBehaviour
{
    [HideInInspector]
    public Transform target;
    public float minXRange, maxXRange, minZRange, maxZRange;
    public float dropDelay;
    public float bulletVelocity;
    public Transform gun;
    public GameObject bombSign;
    public GameObject bullet;
    // Gun controller
    public AudioClip fireSoundClip;
    private AudioSource fireSoundSource;

    private void Update()
    {
        transform.SetPositionAndRotation(target.position, target.rotation);
    }

    public void DropBomb()
    {
        StartCoroutine(DropBombRoutine());
    }

    IEnumerator DropBombRoutine()
    {
        // The 20 is a local height above the target, and the ray below searches 500 units downward
        // from there.
        Vector3 targetPos = new Vector3(Random.Range(minXRange, maxXRange), 20, Random.Range(minZRange, maxZRange));
        gun.position = transform.TransformPoint(targetPos);
        RaycastHit hit;
        if (Physics.Raycast(gun.position, Vector3.down, out hit, 500))
        {
            GameObject bombQuad = Instantiate(bombSign, new Vector3(hit.point.x, hit.point.y + 0.1f, hit.point.z), bombSign.transform.rotation, gun);
            iTween.ScaleAdd(bombQuad, new Vector3(5, 5, 0), 5f);
            yield return new WaitForSeconds(dropDelay);
            Rigidbody shot = Instantiate(bullet.GetComponent<Rigidbody>(), gun.position, bullet.transform.rotation);
            shot.AddForce(gun.forward * bulletVelocity, ForceMode.VelocityChange);
            fireSoundSource = RTCCreateAudioSource.NewAudioSource(gameObject, "FireSound", 30, 1f, fireSoundClip, false, true, true, 38050);
            Destroy(bombQuad, 0.8f);
        }
    }
}
