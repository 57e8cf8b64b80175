/// <summary>
/// The top menu button an alert row belongs to: HOME goes to HomeMenu_PC, CLOSE quits.
/// </summary>
public enum TopButtonFunc
{
    HOME,
    CLOSE
}
