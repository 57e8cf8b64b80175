/// <summary>
/// What the user must do with a quest target; parsed from the quest CSV's third column.
/// </summary>
public enum Content_Action
{
    USECLICK,   // click the object (and look at it in the 3D viewer)
    CLICK,      // press a UI button
    APPROACH,   // walk into the object's area
    APPEAR,     // the object appears
    DISAPPEAR   // the object disappears
}
