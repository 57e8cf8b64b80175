using UnityEngine;

/// <summary>
/// Base of the scene managers that exist once (GroundPlacementController, GeneralManager,
/// QuestTargetManager). Instance is the active object of type T in the scene, looked up on first
/// use and again after that object is destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    Debug.LogWarning("Singleton : no active " + typeof(T).Name + " in the scene");
                }
            }
            return _instance;
        }
    }
}
