/// <summary>
/// The part of the program a scene belongs to. The names are parsed from the common alert CSV with
/// Enum.Parse, so they must match its Level column.
/// </summary>
public enum Level
{
    MAIN,       // HomeMenu_PC
    TUTO,       // Tutorial_PC
    TRAINING,   // Practice_ScenarioN_PC
    THEORY      // StudyRoom_PC
}
