using System.IO;
using UnityEngine;

/// <summary>
/// Keeps per-user completion flags for 8 theory and 8 practice scenarios, 1 for done and 0 for not,
/// in two text files named after ID.
/// </summary>
public class ScenarioPrefManager : MonoBehaviour
{
    // Holds Player Name & ID
    public static string ID = "tempID";
    public static int[] TheoryScenarioFinishSave = new int[8];
    public static int[] PracticeScenarioFinishSave = new int[8];

    // Use this for initialization
    void Start ()
    {
        ReadScenarioSave();
    }

    // Write ScenarioFinish status to Text.
    // If the scenario was cleared successfully, write 1. Else, write 0.
    public static void WriteScenarioSave()
    {
        // Write TheorySene Save
        string path = Application.dataPath + "/Resources/Texts/ScenarioSave/" + ID + "_" + "Theory.txt";
        // Deletes the old file before writing, so a crash in between leaves no file, and the next
        // ReadScenarioSave then starts the player over.
        if(File.Exists(path))
        {
            File.Delete(path);
        }

        StreamWriter writer = File.CreateText(path);

        for (int i = 0; i < TheoryScenarioFinishSave.Length; i++)
        {
            writer.WriteLine(TheoryScenarioFinishSave[i]);
        }

        writer.Close();

        // Write PracticeScene Save
        path = Application.dataPath + "/Resources/Texts/ScenarioSave/" + ID + "_" + "Practice.txt";
        if (File.Exists(path))
        {
            File.Delete(path);
        }

        writer = File.CreateText(path);

        for (int i = 0; i < PracticeScenarioFinishSave.Length; i++)
        {
            writer.WriteLine(PracticeScenarioFinishSave[i]);
        }

        writer.Close();
    }

    // Read ScenarioFinish status to Text.
    // If the scenario was cleared successfully, read 1. Else, read 0.
    public static void ReadScenarioSave()
    {
        // Read TheorySene Save
        string path = Application.dataPath + "/Resources/Texts/ScenarioSave/" + ID + "_" + "Theory.txt";
        // A player without a save yet starts with no scenario done, and the files are written.
        if (!File.Exists(path))
        {
            TheoryScenarioFinishSave = new int[8];
            PracticeScenarioFinishSave = new int[8];
            WriteScenarioSave();
        }
        // The file must hold at least 8 integer lines. A short file (ReadLine returns null) or a
        // non-number line throws, and the reader is left open.
        StreamReader reader = new StreamReader(path);

        for (int i = 0; i < TheoryScenarioFinishSave.Length; i++)
        {
            TheoryScenarioFinishSave[i] = int.Parse(reader.ReadLine());
            Debug.Log("TheoryScenarioSave Read " + i + " = " + TheoryScenarioFinishSave[i]);
        }

        reader.Close();

        //Read PracticeScene Save
        path = Application.dataPath + "/Resources/Texts/ScenarioSave/" + ID + "_" + "Practice.txt";
        reader = new StreamReader(path);

        for (int i = 0; i < PracticeScenarioFinishSave.Length; i++)
        {
            PracticeScenarioFinishSave[i] = int.Parse(reader.ReadLine());
            Debug.Log("PracticeScenarioSave Read " + i + " = " + PracticeScenarioFinishSave[i]);
        }

        reader.Close();
    }
}
