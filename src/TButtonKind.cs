/// <summary>
/// Button kinds; a dialog receives each click's kind, and Continue goes to the map.
/// </summary>
public enum TButtonKind
{
    Yes,
    No,
    Ok,
    Cancel,
    Continue
}
