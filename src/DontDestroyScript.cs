/*
 * Keeps this GameObject alive across scene loads by marking it in Awake.
 */
using UnityEngine;

public class DontDestroyScript : MonoBehaviour
{

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
	}

	void Update()
	{
	}

}
