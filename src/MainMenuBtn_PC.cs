/*
 * Wires a scenario button to the main menu so that a click resumes time and loads the scenario
 * whose number is encoded in the object's name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainMenuBtn_PC : MonoBehaviour {

	int scenarionum;
	MainMenuManager_PC mainMenuManager;

	void OnEnable () {
		// Takes the third character of the object's name as the scenario number, so a name whose
		// third character is '3' yields 3. A shorter name, or a non-digit in that position,
		// throws.
		scenarionum = int.Parse (this.gameObject.name.Substring (2, 1));

		// Removed first so that enabling the button again keeps one listener.
		this.gameObject.GetComponent<Button> ().onClick.RemoveListener(this.OnClick);
		this.gameObject.GetComponent<Button> ().onClick.AddListener(this.OnClick);

		mainMenuManager = GameObject.Find("[MainMenu]").GetComponent<MainMenuManager_PC>();
	}

	public void OnClick() {
		Manager.Instance.StartTime ();

		mainMenuManager.LoadScenarioScene (scenarionum);
	}
}
