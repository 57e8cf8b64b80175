using UnityEngine;

public class ControllerActionScript : MonoBehaviour
{
	public GameObject MainMenuUI;

	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Does nothing when MainMenuUI is not assigned. An open menu is closed through
	/// MainMenuManager, not only deactivated.
	/// </summary>
	public void MainMenuOnOff()
	{
		if (MainMenuUI && MainMenuUI.activeInHierarchy)
		{
			MainMenuUI.GetComponent<MainMenuManager>().CloseMainMenu();
		}
		else if (MainMenuUI && !MainMenuUI.activeInHierarchy)
		{
			MainMenuUI.SetActive(true);
		}
	}
}
