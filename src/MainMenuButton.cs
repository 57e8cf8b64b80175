using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This component can be added to any button that's part of the main menu, it'll connect it up to mainmenu to take over it's handling
/// </summary>
public class MainMenuButton : MonoBehaviour
{
    public Level SelectLevel;
    public string LoadScene;

    private void Start()
    {
        // Requires a Button on the same object; clicks hand SelectLevel to LevelManager for
        // loading.
        GetComponent<Button>().onClick.AddListener(ClickButton);
    }

    public void ClickButton()
    {
        LevelManager.Instance.LoadingScene(SelectLevel, 0);
    }
}
