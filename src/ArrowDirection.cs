/// <summary>
/// Where the guide arrow of a step points; parsed from the step CSV, empty means NONE.
/// </summary>
public enum ArrowDirection
{
    NONE,
    UP,
    DOWN,
    LEFT,
    RIGHT
}
