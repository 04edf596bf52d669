/// <summary>
/// The missions a level plays, named after "level" in host commands.
/// </summary>
public enum TMission
{
    Quest,
    Nestlings,
    SeaNestlings,
    Fire,
    Boxes,
    Boss,
    Snowman,
    Figure
}
