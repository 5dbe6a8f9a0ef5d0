// Replacement for the standard assets' image effects: ImageEffectBase makes its material from its
// shader on first use, and RenderDistortion hands the distortion to that material for the blit.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
    public Shader shader;
    Material made;

    public Material material
    {
        get
        {
            if (made == null)
            {
                made = new Material(shader);
            }
            return made;
        }
    }
}

public static class ImageEffects
{
    public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
    {
        material.SetFloat("_Angle", angle);
        material.SetVector("_Center", center);
        material.SetVector("_Radius", radius);
        Graphics.Blit(source, destination, material);
    }
}
