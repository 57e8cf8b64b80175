/*
 * Each frame, sets which pointers are active from the shared RealMenuOpened flag in AppSingleton:
 * while it is set, this object's SteamVR pointers are enabled and both controllers' VRTK pointers
 * disabled, otherwise the reverse.
 */
using UnityEngine;
using U3D.SteamVR.UI;
using VRTK;

public class CheckUpdate : MonoBehaviour
{
	/// <summary>
	/// Both must be assigned and carry a VRTK_Pointer, because Update reads them every frame.
	/// </summary>
	public GameObject ControllerLeft, ControllerRight;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if (AppSingleton.Instance.RealMenuOpened)
		{
			SteamVRPointer[] pointers = transform.GetComponents<SteamVRPointer>();
			foreach (SteamVRPointer pointer in pointers)
			{
				pointer.enabled = true;
			}

			ControllerLeft.GetComponent<VRTK_Pointer>().enabled = false;
			ControllerRight.GetComponent<VRTK_Pointer>().enabled = false;

		}
		else
		{
			
			SteamVRPointer[] pointers = transform.GetComponents<SteamVRPointer>();
			foreach (SteamVRPointer pointer in pointers)
			{
				pointer.enabled = false;
			}

			ControllerLeft.GetComponent<VRTK_Pointer>().enabled = true;  // 컨트롤러 왼쪽
			ControllerRight.GetComponent<VRTK_Pointer>().enabled = true;  // 컨트롤러 오른쪽

		}




	}
}
