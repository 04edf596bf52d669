using UnityEngine;

/// <summary>
/// A dialog's text, with the dialog's scale and the template that names its "msg_open_" clip.
/// </summary>
public class txt_Message : txt_Text
{
    public Vector2 scale;
    public string template;

    public txt_Message(string iText, string iTemplate, float iScale = 1f) : base(iText, 4f, 1, true)
    {
        template = iTemplate;
        scale = new Vector2(iScale, iScale);
    }
}
