/*
 * Waits loadingTime seconds after Start, then loads the "Login" scene asynchronously, holding
 * activation until progress reaches 0.9 and logging progress each frame. loadingProcess counts
 * seconds since updates began.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadingManager : MonoBehaviour
{
	AsyncOperation async = null;
	public AsyncOperation sceneAO = null;

	/// <summary>
	/// Unity's async load reports 0.9 once loading is done but activation is held, so progress
	/// stops here while allowSceneActivation is false.
	/// </summary>
	const float LOAD_READY_PERCENTAGE = 0.9f;

	public GameObject LoadingWheel;

	float z;
	public float loadingProcess = 0;
	public float loadingTime = 5;

	// Use this for initialization
	void Start ()
	{
		
		StartCoroutine(LoadingSceneRealProgress("Login"));
	}

	// Update is called once per frame
	void Update ()
	{
		if (async != null)
		{
		}

		loadingProcess += Time.deltaTime;
		
	}
	IEnumerator LoadALevel(string levelName)
	{

		yield return async;
	}

	IEnumerator LoadingSceneRealProgress(string sceneName)
	{
		yield return new WaitForSeconds(loadingTime);

		sceneAO = SceneManager.LoadSceneAsync(sceneName);
		sceneAO.allowSceneActivation = false;

		while (!sceneAO.isDone)
		{
			if (sceneAO.progress >= LOAD_READY_PERCENTAGE)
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
		Quaternion rot = LoadingWheel.GetComponent<RectTransform>().localRotation;

		rot.z -= 0.01f;
		z -= 1.0f;
		// Each call lowers z by 1, turning the wheel a further degree about Z.
		LoadingWheel.GetComponent<RectTransform>().localRotation = Quaternion.Euler(new Vector3(0, 0, LoadingWheel.GetComponent<RectTransform>().localRotation.z + z));
	}
}
