using UnityEngine;

/// <summary>
/// State shared by the scripts, and the pointer dispatch: each frame the object under the pointer
/// gets LightUp and UpdateMouse(point), and OnClick on a press.
/// </summary>
public class s_Common : MonoBehaviour
{
    /// <summary>
    /// Panel states: 0 hidden, 1 opening, 2 open, 3 closing.
    /// </summary>
    public static int isMessageNow = 0;
    public static int isOptionsNow = 0;
    public static int isPopupNow = 0;
    public static int isResultMessageNow = 0;

    public static bool locationsStartAnimation = false;
    public static bool debugPopupDisabled = false;

    /// <summary>
    /// True while the pointer is free: no panel is opening or closing.
    /// </summary>
    public static bool CheckMouseBlock()
    {
        foreach (int state in new[] { isMessageNow, isOptionsNow, isPopupNow, isResultMessageNow })
            if (state == 1 || state == 3)
                return false;
        return true;
    }

    void Update()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var hit = Physics2D.OverlapPoint(point);

        // Over nothing, so the next element reached counts as an arrival.
        if (hit == null)
        {
            s_Button.lastOverButtonHash = 0;
            return;
        }

        hit.gameObject.SendMessage("LightUp");
        hit.gameObject.SendMessage("UpdateMouse", point);
        if (Input.GetMouseButtonDown(0))
            hit.gameObject.SendMessage("OnClick");
    }
}
