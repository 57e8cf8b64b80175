/*
 * Shows one arrow per training step. Start subscribes StepCheck to
 * GUIManager_PC.CheckAllFrameEvent, and each step row sets the arrow's direction, visibility and
 * position.
 */
using UnityEngine;

public class ArrowManager : MonoBehaviour
{
	public GameObject Arrows;

	// Use this for initialization
	void Start()
	{
		GUIManager_PC.Instance.CheckAllFrameEvent += StepCheck;
	}

	private void StepCheck(CsvReaderContent frame)
	{
		// The art points right at zero rotation, so z is RIGHT 0, UP 90, LEFT 180 and DOWN -90.
		switch (frame.arrowDirection)
		{
			case ArrowDirection.NONE:
				Arrows.SetActive(false);
				break;
			case ArrowDirection.UP:
				Arrows.transform.rotation = Quaternion.Euler(0, 0, 90);
				Arrows.SetActive(true);
				break;
			case ArrowDirection.DOWN:
				Arrows.transform.rotation = Quaternion.Euler(0, 0, -90);
				Arrows.SetActive(true);
				break;
			case ArrowDirection.LEFT:
				Arrows.transform.rotation = Quaternion.Euler(0, 0, 180);
				Arrows.SetActive(true);
				break;
			case ArrowDirection.RIGHT:
				Arrows.transform.rotation = Quaternion.Euler(0, 0, 0);
				Arrows.SetActive(true);
				break;
		}
		// The position is applied even when the direction is NONE and the arrow is hidden.
		transform.position = frame.arrowPostion;
	}
}
