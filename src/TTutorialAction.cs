/// <summary>
/// Tutorial actions; only the popup opening is listed.
/// </summary>
public enum TTutorialAction
{
    PopupOpened
}
