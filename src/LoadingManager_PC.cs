using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Shows a timed loading bar, then loads Login_PC after loadingTime seconds.
/// </summary>
public class LoadingManager_PC : MonoBehaviour {
    AsyncOperation async;
    public GameObject LoadingWheel;
    public AsyncOperation sceneAO; // present "loading..." to user.
    const float LOAD_READY_PERCENTAGE = 0.9f; // SceneManager, AsyncOperation has no nessorary class to check utill load completion except this way. "if progress value is over 90%, Independent loading complete => loading complete!"
    float z = 0;

    public float loadingProcess;
    public Image FilledImage;

    public float loadingTime = 5f;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadingSceneRealProgress("Login_PC"));
    }

    public void SetFilledImage()
    {
        FilledImage.fillAmount = loadingProcess / loadingTime;
    }

    // Update is called once per frame
    void Update()
    {
        if (async != null)
        {
        }

        loadingProcess = loadingProcess + Time.deltaTime;

        SetFilledImage();
    }

    IEnumerator LoadALevel(string levelName)
    {
        yield return async;
    }

    IEnumerator LoadingSceneRealProgress(string sceneName)
    {
        // The wait comes first, so loading only starts after the full delay no matter how fast the
        // scene is.
        yield return new WaitForSeconds(loadingTime);

        sceneAO = SceneManager.LoadSceneAsync(sceneName);
        sceneAO.allowSceneActivation = false; // when progress reach 90%, not change automatically yet.

        while (!sceneAO.isDone)
        {
            // With activation held back, progress stops at 0.9, so that value means the load is
            // ready.
            if (sceneAO.progress >= LOAD_READY_PERCENTAGE) // if complete => Activate scene manully.
            {
                sceneAO.allowSceneActivation = true;
            }

            Debug.Log(sceneAO.progress);
            yield return null;
        }
    }

    void RotateRight()
    {
        if (!LoadingWheel)
        {
            return;
        }
        Debug.Log("RotateRight - " + LoadingWheel.GetComponent<RectTransform>().localRotation.z);
        Quaternion currentRot = LoadingWheel.GetComponent<RectTransform>().localRotation;
        currentRot.z-= 0.01f;
        z -= 1;
        LoadingWheel.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, LoadingWheel.GetComponent<RectTransform>().localRotation.z + z));
    }
}
