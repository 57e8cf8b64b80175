/*
 * Main-menu Manager: Start only starts background music, and two button handlers forward THEORY or
 * TRAINING to mainMenuManager_PC.
 */
using UnityEngine;

public class PC_MainManager : Manager {
	public MainMenuManager_PC mainMenuManager_PC;
    protected override void Start()
    {
        BGMusicManager.BGMusicStart();
    }
    public void TheoryButton()
    {
        mainMenuManager_PC.SetMainMenu(Level.THEORY);
    }
    public void TraingButton()
    {
        mainMenuManager_PC.SetMainMenu(Level.TRAINING);
    }
}
