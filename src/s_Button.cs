using UnityEngine;

/// <summary>
/// A labelled button; a click goes to the owner that assigned it.
/// </summary>
public class s_Button : MonoBehaviour
{
    /// <summary>
    /// Hash of the element the pointer was last over, so that hover sounds play on arrival only.
    /// </summary>
    public static int lastOverButtonHash = 0;

    public TButtonKind kind;
    private GameObject owner;

    public void AssignButton(txt_Text iText, GameObject iOwner)
    {
        s_Text.AssignText(gameObject, iText);
        owner = iOwner;
    }

    /// <summary>
    /// A dialog takes the kinds it handles and is closed here for the others (Ok, Cancel); the
    /// results' Continue goes on to the map.
    /// </summary>
    public void OnClick()
    {
        var message = owner.GetComponent<s_Message>();

        if (message != null)
        {
            if (!message.OnClick(kind))
                message.Close();
        }
        else if (kind == TButtonKind.Continue)
            s_IGM.instance.Map();
    }
}
