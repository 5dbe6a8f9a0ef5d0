/*
 * Turns this object toward its target every frame and, while shoot is set, fires a projectile
 * straight at the target each time loadingTime passes reloadTime, adding optional smoke and a fire
 * sound.
 */
using UnityEngine;

public class HelicopterGun : MonoBehaviour
{

    // Gun controller
    public bool shoot;
    public int bulletVelocity = 250;
    public float reloadTime = 3f;
    /// <summary>
    /// This starts equal to the default reloadTime, so the strict check fires on the first frame
    /// that adds any time.
    /// </summary>
    private float loadingTime = 3f;
    public Transform barrelOut;
    public Transform target;
    public GameObject bullet;
    AudioSource fireSoundSource;
    public AudioClip fireSoundClip;
    public GameObject fireSmoke;

    void Update()
    {
        Shooting();
        transform.LookAt(target);
    }

    void Shooting()
    {
        loadingTime += Time.deltaTime;
        if (shoot && loadingTime > reloadTime)
        {
            Rigidbody shot = Instantiate(bullet.GetComponent<Rigidbody>(), barrelOut.position, barrelOut.rotation);
            shot.AddForce((target.position - barrelOut.position).normalized * bulletVelocity, ForceMode.VelocityChange);
            if (fireSmoke)
            {
                Instantiate(fireSmoke, barrelOut.transform.position, barrelOut.transform.rotation);
            }
            fireSoundSource = RTCCreateAudioSource.NewAudioSource(gameObject, "FireSound", 30, 1f, fireSoundClip, false, true, true, 0);
            loadingTime = 0;
        }
    }

}
