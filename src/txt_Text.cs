/// <summary>
/// A text of the game with its format.
/// </summary>
public class txt_Text
{
    public string text;
    public float fontSize;
    public float spacing = 0f;
    public float leading = 0f;
    /// <summary>
    /// 0 left, 1 center, 2 right.
    /// </summary>
    public int alignmentX;
    /// <summary>
    /// 0 top, 1 middle, 2 bottom.
    /// </summary>
    public int alignmentY = 1;
    public bool wordWrap;

    public txt_Text(string iText = "", float iFontSize = 5f, int iAlignmentX = 1, bool iWordWrap = false)
    {
        text = iText;
        fontSize = iFontSize;
        alignmentX = iAlignmentX;
        wordWrap = iWordWrap;
    }
}
