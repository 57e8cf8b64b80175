/// <summary>
/// One value per step panel (DefaultFrame subclass). The names are parsed from the Frame column of
/// the step and alert CSVs with Enum.Parse. Keep this order equal to GUIManager_PC.Frames.
/// </summary>
public enum Frame
{
    FHT,        // TutorialFHT: start of the tutorial or of a scenario
    FHTI,       // TutorialFHTI: information pages
    FHA,        // FHAFrame: animation
    FHB,        // FHBFrame: MSDS book
    FHQ,        // FHQFrame: quest
    FHQN,       // FHQNFrame: quest without text
    FHSN,       // FHSNFrame: narration only
    FHFTQ,      // FHFTQFrame: quest open at once
    FHFTQ2,     // FHFTQ2Frame: GHS label quest
    FHFTQ5,     // FHFTQ5Frame: bottle quest
    FHTIP,      // FHTIPFrame: Home/Exit alert
    FHW         // FHWFrame: incident response
}
