using System;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

[Serializable]
public class PC_MouseLock : MouseLook
{
	public override void UpdateCursorLock()
	{
		//if the user has chosen to lock the cursor at runtime, lock it.
		if (lockCursor)
			PC_CharaterLockUpdateTest();
	}

	/// <summary>
	/// Applies the stored lock state on every FixedUpdate while lockCursor is set, so a lock
	/// written by SetCursorLock takes effect on the next tick.
	/// </summary>
	public void PC_CharaterLockUpdateTest()
	{
		if (m_cursorIsLocked)
		{
			Cursor.lockState = CursorLockMode.Locked;
			Cursor.visible = false;
		}
		else if (!m_cursorIsLocked)
		{
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}
	public override void SetCursorLock(bool IsLocked)
	{
		m_cursorIsLocked = IsLocked;
		if (!IsLocked)
		{
			CursorManager.Instance.DefaultCursorImage();
			Cursor.lockState = CursorLockMode.None;
			Cursor.visible = true;
		}
	}
}
