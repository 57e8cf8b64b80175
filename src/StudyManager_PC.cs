/*
 * Starts the background music and plays the StepUp sound when the scene starts.
 */
using UnityEngine;

public class StudyManager_PC : Manager
{
    protected override void Start()
    {
        BGMusicManager.BGMusicStart();
        PlayUISound("StepUp");
    }
}
