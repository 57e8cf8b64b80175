/*
 * Each frame this canvas is turned to share m_Camera's forward and up directions, so it stays
 * square to the view.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToolTipCanvasScript : MonoBehaviour
{
    public Camera m_Camera;

    void Start()
    {
    }

    //カメラの向きからCanvasの面が内枠から見て垂直になるように回転するよう設定
    void Update()
    {
        transform.LookAt(transform.position + m_Camera.transform.rotation * Vector3.forward,
                         m_Camera.transform.rotation * Vector3.up);
    }
}
