/*
 * Holds at most one current placeable object. It spawns or adopts a model, tints its child meshes
 * green or red with an outline shader, turns it through its Rigidbody while a turn is requested,
 * and restores saved colours on release. Colours are cached by mesh name when a tint is first
 * applied and read back for state 0, so a tint must come before a restore.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using VRTK;

public class GroundPlacementController : Singleton<GroundPlacementController>
{
	[SerializeField]
	GameObject placebleObjectPrefab;
	GameObject currentPlacebleObject;

	float mouseWheelRotation;

	[SerializeField]
	KeyCode newObjectHotKey = KeyCode.F1;
	KeyCode rotateHotKey = KeyCode.R;
	KeyCode removeObjectHotKey = KeyCode.F;

	public bool isGripObject = false;

	/// <summary>
	/// True while an object is held as the current placeable object.
	/// </summary>
	public bool isCPO
	{
		get
		{
			return currentPlacebleObject != null ? true : false;
		}
	}

	public bool isGround = false;
	public bool isMoveObjectCollision = false;

	List<GameObject> m_CreateModelList = new List<GameObject>();
	/// <summary>
	/// Original _Color values per child mesh name, one per material index.
	/// </summary>
	Dictionary<string, Color[]> m_ColorDic = new Dictionary<string, Color[]>();
	public bool isReuseDelay = false;
	public bool isShowInven;
	public bool isRot = false;

	GameObject m_VRTK_Camera;

	private void Awake()
	{
		// GameObject.Find returns null when no object named [CameraRig] exists, and the
		// .gameObject access then throws.
		m_VRTK_Camera = GameObject.Find("[CameraRig]").gameObject;
	}

	Quaternion rot = new Quaternion();

	public void TurnPlaceObject(Quaternion q)
	{
		isRot = true;
		rot = q;
	}

	public void TurnPlaceObjectStop()
	{
		isRot = false;
	}

	void Update()
	{
		if (currentPlacebleObject != null)
		{
			// An object that has fallen to y ≤ -100 is destroyed and the slot cleared, so a new
			// one can be placed.
			if (currentPlacebleObject.transform.position.y <= -100)
			{
				Destroy(currentPlacebleObject);
				currentPlacebleObject = null;
			}
		}

		if (currentPlacebleObject != null && isRot)
		{
			// The delta is applied again every frame until TurnPlaceObjectStop, so a 1° yaw turns
			// the object about 60° per second at 60 fps.
			currentPlacebleObject.GetComponent<Rigidbody>().MoveRotation(currentPlacebleObject.transform.rotation * rot);
		}
	}

	int stateNum = -1;
	/// <summary>
	/// State 0 restores cached colours, 1 tints green and 2 red, each on direct children with a
	/// MeshRenderer only. States 1 and 2 store colours just when the name has no entry, so the
	/// first colours saved survive repeated tinting. State 0 needs an entry for every name, then
	/// clears the cache.
	/// </summary>
	public void Set3DModelColorChange(int num)
	{
		// 0 기본 컬러
		// 1 초록 컬러
		// 2 빨강 컬러

		if (stateNum == num)
		{
			return;
		}

		if (currentPlacebleObject == null)
		{
			return;
		}

		for (int i = 0; i < currentPlacebleObject.transform.childCount; i++)
		{
			// Reading materials gives this renderer its own material instances, so shared
			// materials are untouched.
			MeshRenderer meshRender = currentPlacebleObject.transform.GetChild(i).GetComponent<MeshRenderer>();
			if (currentPlacebleObject.transform.GetChild(i).GetComponent<MeshRenderer>() != null)
			{
				Color[] colors = new Color[meshRender.materials.Length];

				if (num == 0)
				{
					colors = m_ColorDic[meshRender.name];

					for (int j = 0; j < meshRender.materials.Length; j++)
					{
						meshRender.materials[j].shader = Shader.Find("Standard");
						meshRender.materials[j].SetColor("_Color", colors[j]);
					}
				}
				if (num == 1)
				{
					for (int j = 0; j < meshRender.materials.Length; j++)
					{
						colors[j] = meshRender.materials[j].GetColor("_Color");
						meshRender.materials[j].shader = Shader.Find("Toon/Lit Outline");
						meshRender.materials[j].SetColor("_Color", Color.green);
						meshRender.materials[j].SetColor("_OutlineColor", Color.green);
					}

					// Children with the same name share one entry, and the first one stored wins.
					if (!m_ColorDic.ContainsKey(meshRender.name))
					{
						m_ColorDic.Add(meshRender.name, colors);
					}

				}
				if (num == 2)
				{
					for (int j = 0; j < meshRender.materials.Length; j++)
					{
						colors[j] = meshRender.materials[j].GetColor("_Color");
						meshRender.materials[j].shader = Shader.Find("Toon/Lit Outline");
						meshRender.materials[j].SetColor("_Color", Color.red);
						meshRender.materials[j].SetColor("_OutlineColor", Color.red);
					}

					if (!m_ColorDic.ContainsKey(meshRender.name))
					{
						m_ColorDic.Add(meshRender.name, colors);
					}
				}
			}
		}

		if (num == 0)
		{
			m_ColorDic.Clear();
		}
	}

	/// <summary>
	/// Does nothing when no object is held; otherwise it also drops the colour cache and resets the
	/// grip and reuse-delay flags.
	/// </summary>
	public void DestroyCurrentObject()
	{
		if (currentPlacebleObject != null)
		{
			if (m_CreateModelList.Contains(currentPlacebleObject))
			{
				m_CreateModelList.Remove(currentPlacebleObject);
			}
			Destroy(currentPlacebleObject);
			m_ColorDic.Clear();
			currentPlacebleObject = null;
			isGripObject = false;
			isReuseDelay = false;
		}
	}

	/// <summary>
	/// Acts only when nothing is held: it spawns a copy of obj at the active controller (right wins
	/// if both are active), lifts it to y = 1, tints it green and hides each active controller's
	/// critical menu. The ViveController must sit on the controller's second child.
	/// </summary>
	public void SetSelectObject(GameObject obj, SteamVR_ControllerManager controller)
	{
		if (currentPlacebleObject == null)
		{
			placebleObjectPrefab = obj;
			currentPlacebleObject = Instantiate(placebleObjectPrefab);

			if (controller.left.activeSelf)
			{
				currentPlacebleObject.transform.position = controller.left.transform.position;
			}
			if (controller.right.activeSelf)
			{
				currentPlacebleObject.transform.position = controller.right.transform.position;
			}

			currentPlacebleObject.transform.position = new Vector3(currentPlacebleObject.transform.position.x, 1, currentPlacebleObject.transform.position.z);

			if(!m_CreateModelList.Contains(currentPlacebleObject))
			{
				m_CreateModelList.Add(currentPlacebleObject);
			}
			
			Set3DModelColorChange(1);
			if (controller.left.activeSelf)
			{
				controller.left.transform.GetChild(1).GetComponent<ViveController>().CriticalMenuHide();
			}
			if (controller.right.activeSelf)
			{
				controller.right.transform.GetChild(1).GetComponent<ViveController>().CriticalMenuHide();
			}
		}
	}

	/// <summary>
	/// Adopts obj itself, not a copy, so a later DestroyCurrentObject destroys that very object.
	/// </summary>
	public void SetResetObject(GameObject obj)
	{
		if (currentPlacebleObject == null)
		{
			placebleObjectPrefab = obj;
			currentPlacebleObject = placebleObjectPrefab;

			if (!m_CreateModelList.Contains(currentPlacebleObject))
			{
				m_CreateModelList.Add(currentPlacebleObject);
			}

			Set3DModelColorChange(1);
		}
	}

	/// <summary>
	/// Always restores the held object's colours and clears the slot. If the left button went down
	/// this frame while isGround is set, it also switches off the collision-check child and starts
	/// the 0.1 s reuse delay.
	/// </summary>
	public void ReleaseSelfClicked()
	{
		GameObject releasedObject = currentPlacebleObject;
		Set3DModelColorChange(0);
		currentPlacebleObject = null;

		if (Input.GetMouseButtonDown(0) && isGround == true)
		{
			isReuseDelay = true;

			Set3DModelColorChange(0);
			releasedObject.GetComponent<CollisionCheck>().MakeColCheckChild(false);
			currentPlacebleObject = null;
			isGripObject = false;
			StartCoroutine(DelayReUse());
		}
	}

	/// <summary>
	/// The wait is 0.1 seconds.
	/// </summary>
	IEnumerator DelayReUse()
	{
		yield return new WaitForSeconds(0.1f);
		isReuseDelay = false;
	}

	/// <summary>
	/// Sets the layer on every transform, roots included, under each tracked object.
	/// </summary>
	void currentPlacebleObjectChangeLayer(int num)
	{
		for (int i = 0; i < m_CreateModelList.Count; i++)
		{
			Transform[] childrens = m_CreateModelList[i].GetComponentsInChildren<Transform>();

			foreach (Transform child in childrens)
			{
				child.gameObject.layer = num;
			}
		}
	}

	void RotateFromMouseWheel()
	{
		if (currentPlacebleObject != null)
		{
			currentPlacebleObject.transform.rotation *= Quaternion.Euler(0, 90, 0);
		}

	}

	/// <summary>
	/// Raycasts from the mouse: a Floor or Wall hit sets isGround and tints green when no move
	/// collision is flagged, or clears it and tints red. A MoveObj hit on mouse-up becomes current
	/// only if nothing is held, no reuse delay runs and the inventory is hidden.
	/// </summary>
	void MoveCurrentPlaceObjectToMouse()
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo))
		{
			if(hitInfo.transform.tag == "Floor")
			{
				if (currentPlacebleObject == null)
				{
					return;
				}

				isGround = true;
				
				if(!isMoveObjectCollision)
				{
					Set3DModelColorChange(1);
				}
				else
				{
					isGround = false;
					Set3DModelColorChange(2);
				}
			}

			if (hitInfo.transform.tag == "Wall")
			{
				if (currentPlacebleObject == null)
				{
					return;
				}

				isGround = false;

				if (!isMoveObjectCollision)
				{
					isGround = true;
					Set3DModelColorChange(1);
				}
				else
				{
					Set3DModelColorChange(2);
				}
			}

			if (hitInfo.transform.tag == "StaticObj")
			{
			}

			if (hitInfo.transform.tag == "MoveObj")
			{
				if ((currentPlacebleObject == null) && Input.GetMouseButtonUp(0) && isReuseDelay == false && isShowInven == false)
				{
					Debug.Log("재선택: " + hitInfo.transform.name);
					
					currentPlacebleObject = hitInfo.transform.gameObject;
					currentPlacebleObject.GetComponent<CollisionCheck>().MakeColCheckChild(true);

					isGripObject = true;
				}
			}
		}
	}

	/// <summary>
	/// R turns the held object 90° about Y; F destroys it.
	/// </summary>
	private void HandleNewObjectHotKey()
	{
		if (Input.GetKeyDown(rotateHotKey))
		{
			RotateFromMouseWheel();
		}

		if (Input.GetKeyDown(removeObjectHotKey))
		{
			DestroyCurrentObject();
		}
	}


}
