/*
 * Keeps the chosen level and scenario number across scenes and loads the matching scene. Start
 * marks the object DontDestroyOnLoad, so other classes can read level after a load, as IsTraining
 * does. Both LoadingScene overloads first deactivate the Manager and GUIManager_PC objects, but
 * only when both exist. The Level overload also picks the fade speed on the Fading component
 * before loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Written by LoadingScene before the scene loads, and read afterwards by other managers to
    /// choose per-level behavior.
    /// </summary>
    public Level level;
    public int scenarionum;

    public Fading fading;

    private static LevelManager _instance;
    public static LevelManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // If "[LevelManager]" is missing, the getter uses FOR
                // TEST/TestManagers/[LevelManager] instead.
                var target = GameObject.Find("[LevelManager]");
                if (target != null)
                {
                    _instance = target.GetComponent<LevelManager>();
                }
                else
                {
                    target = GameObject.Find("FOR TEST").transform.Find("TestManagers").transform.Find("[LevelManager]").gameObject;
                    _instance = target.GetComponent<LevelManager>();
                }
            }
            return _instance;
        }
    }

    public virtual void Start()
    {
        // Without this, level and scenarionum would be lost with the old scene.
        DontDestroyOnLoad(this.gameObject);
    }
    public virtual bool IsTraining()
    {
        // The tutorial counts as training here, so callers such as CursorManager treat both alike.
        return level == Level.TRAINING || level == Level.TUTO;
    }
    public void LoadingScene(Level SelectLevel, int Selectnum)
    {
        scenarionum = Selectnum;
        level = SelectLevel;
        // If only one of the two managers exists, neither is deactivated.
        if (Manager.Instance != null && GUIManager_PC.Instance != null)
        {
            Manager.Instance.gameObject.SetActive(false);
            GUIManager_PC.Instance.gameObject.SetActive(false);
        }
        switch (level)
        {
            case Level.MAIN:
                // The fade speed is set before LoadScene so the next fade uses it; only TRAINING
                // uses 0.1, the others 0.5.
                fading.fadeSpeed = 0.5f;
                SceneManager.LoadScene("HomeMenu_PC");
                break;
            case Level.TUTO:
                fading.fadeSpeed = 0.5f;
                SceneManager.LoadScene("Tutorial_PC");
                break;
            case Level.TRAINING:
                fading.fadeSpeed = 0.1f;
                // Selectnum 3 loads "Practice_Scenario3_PC".
                SceneManager.LoadScene("Practice_Scenario" + Selectnum + "_PC");
                break;
            case Level.THEORY:
                fading.fadeSpeed = 0.5f;
                SceneManager.LoadScene("StudyRoom_PC");
                break;
        }
    }
    /// <summary>
    /// Loads by scene name and leaves level and scenarionum unchanged.
    /// </summary>
    public void LoadingScene(string LoadingSceneName)
    {
        if (Manager.Instance != null && GUIManager_PC.Instance != null)
        {
            Manager.Instance.gameObject.SetActive(false);
            GUIManager_PC.Instance.gameObject.SetActive(false);
        }
        SceneManager.LoadScene(LoadingSceneName);
    }
}
