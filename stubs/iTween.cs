// Replacement for the iTween library: a tween is a component on its target that adds its amount
// to the target's scale or rotation evenly over its time.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 amount;
    float time, elapsed;
    bool rotate;

    public static void ScaleAdd(GameObject target, Vector3 amount, float time)
    {
        Add(target, amount, time, false);
    }

    public static void RotateAdd(GameObject target, Vector3 amount, float time)
    {
        Add(target, amount, time, true);
    }

    static void Add(GameObject target, Vector3 amount, float time, bool rotate)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.amount = amount;
        tween.time = time;
        tween.rotate = rotate;
    }

    void Update()
    {
        float step = System.Math.Min(Time.deltaTime, time - elapsed);
        elapsed += step;
        Vector3 part = amount * (step / time);
        if (rotate)
        {
            transform.rotation = transform.rotation * Quaternion.Euler(part);
        }
        else
        {
            transform.localScale = transform.localScale + part;
        }
        enabled = elapsed < time;
    }
}
