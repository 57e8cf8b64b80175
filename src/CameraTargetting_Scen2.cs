/*
 * Casts the mouse position into both the UI and the physics scene on each call. The topmost UI
 * result switches the cursor between the button image and the default image. A hit on the target
 * layers within targetingRayLength records the hit collider's transform. It relies on the
 * inherited cam, ped and GraphicRayCaster fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;


public class CameraTargetting_Scen2 : CameraTargeting
{
	public CameraTargetting_Scen2()
	{}

	public override void TargetingRaycast() //Main Camera에 붙여놓고 실행할 레이캐스팅
	{
		Transform carTargetting = null;//아직 쓰지 않음.

		if (cam != null)
		{
			RaycastHit hit;
			Ray ray = cam.ScreenPointToRay(Input.mousePosition);
			Debug.DrawRay(ray.origin, ray.direction * 10, Color.red);

			ped.position = (Vector2)Input.mousePosition;

			List<RaycastResult> results = new List<RaycastResult>();
			GraphicRayCaster.Raycast(ped, results);
			// When the pointer is over no UI graphic, the cursor image is left as it was rather
			// than reset.
			if (results.Count != 0)
			{
				GameObject ResultObj = results[0].gameObject;
				if (ResultObj.CompareTag("button"))
				{
					CursorManager.Instance.SetCursorImage();
				}
				else
				{
					CursorManager.Instance.DefaultCursorImage();
				}
			}

			if (Physics.Raycast(ray, out hit, targetingRayLength, targetObjectLayerMask))//targettingobjectlayermask는 타겟팅할 오브젝트만 체크박스에 체크함.
			{
				if (Input.GetMouseButton(0)) //좌클릭
				{
				}
				carTargetting = hit.collider.transform;
			}
		}
	}
}
