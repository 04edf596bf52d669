using UnityEngine;

/// <summary>
/// The main menu's fade, through which the game quits.
/// </summary>
public class s_MM_Fade : MonoBehaviour
{
    public static s_MM_Fade instance = null;

    void Awake()
    {
        instance = this;
    }

    public void Quit()
    {
        Application.Quit();
    }
}
