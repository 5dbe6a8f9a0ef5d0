// Replacement for the bl_MiniMap library: the minimap keeps its target, and each item puts an icon
// for its object on the minimap.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    GameObject icon;

    void Start()
    {
        icon = new GameObject(gameObject.name + "Icon");
        icon.transform.parent = FindObjectOfType<bl_MiniMap>().transform;
    }

    public void DestroyItem(bool immediate)
    {
        Destroy(icon);
    }
}
