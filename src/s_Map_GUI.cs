using UnityEngine;

/// <summary>
/// The map's GUI root.
/// </summary>
public class s_Map_GUI : MonoBehaviour
{
    public static s_Map_GUI instance = null;

    void Awake()
    {
        instance = this;
    }
}
