/*
 * Loads named scenes through this object's SteamVR_LoadLevel component, clearing AppSingleton's
 * RealMenuOpened flag before each load; the object itself persists across scene loads.
 */
using UnityEngine;

public class LevelSwitch : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to run Start; later instances leave it unchanged but still
    /// persist.
    /// </summary>
    static LevelSwitch s = null;

    void Start()
    {
        if (s == null) s = this;
        DontDestroyOnLoad(gameObject);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GoToStudyRoom()
    {
		AppSingleton.Instance.RealMenuOpened = false;
		// Trigger loads whatever levelName holds, so the name must be set first.
		GetComponent<SteamVR_LoadLevel>().levelName = "StudyRoom";
        GetComponent<SteamVR_LoadLevel>().Trigger();
    }

	public void GoToPracticeRoom(string SceneName)
	{
		Debug.Log("GoToPracticeRoom SceneName = " + SceneName);

		AppSingleton.Instance.RealMenuOpened = false;
		GetComponent<SteamVR_LoadLevel>().levelName = SceneName;
		GetComponent<SteamVR_LoadLevel>().Trigger();
	}

	public void GoToHomeMenu()
	{
		AppSingleton.Instance.RealMenuOpened = false;
		GetComponent<SteamVR_LoadLevel>().levelName = "HomeMenu";
		GetComponent<SteamVR_LoadLevel>().Trigger();
	}

	public void GoToTutorial()
	{
		AppSingleton.Instance.RealMenuOpened = false;
		GetComponent<SteamVR_LoadLevel>().levelName = "Tutorial";
		GetComponent<SteamVR_LoadLevel>().Trigger();
	}
}
