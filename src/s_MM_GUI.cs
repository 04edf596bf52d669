using UnityEngine;

/// <summary>
/// The main menu's GUI root.
/// </summary>
public class s_MM_GUI : MonoBehaviour
{
    public static s_MM_GUI instance = null;

    public s_ChooseProfile chooseProfile;

    void Awake()
    {
        instance = this;
    }
}
