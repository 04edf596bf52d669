using UnityEngine;

/// <summary>
/// Tutorial hints, shown while the Tutorial option is on.
/// </summary>
public class s_Tutorial : MonoBehaviour
{
    static s_Tutorial instance = null;

    public GameObject hint;

    void Awake()
    {
        instance = this;
    }

    public static void CheckForTutorialAction(TTutorialAction iAction)
    {
        if (s_SaveData.tutorial)
        {
            instance.hint.SetActive(true);
            s_Text.AssignText(instance.hint, s_Text.tutorial_hints[(int)iAction]);
        }
    }
}
