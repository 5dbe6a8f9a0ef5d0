/*
 * Subtracts each hit from health, calls game over at zero or below, and shows the remaining health
 * on the bar.
 */
using UnityEngine;
using UnityEngine.Profiling;

public class AircraftHealth : MonoBehaviour
{
    public float health = 25;

    public void ApplyDamage(float damage)
    {
        this.health -= damage;
        if (this.health <= 0f)
        {
            GamePlayManager.Instance.GameOver();
        }
        GameViewManager.Instance.aircraftHealthBar.value = this.health;
    }
}
