/*
 * Routes a button's clicks to the FHTIP frame. OnEnable wires the click and OnDisable clears it,
 * and the TopButtonFunc stored through SetAlertButton is passed to FrameCheck on each click.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlertButton : MonoBehaviour
{
    public FHTIPFrame AlertFrame;

    public TopButtonFunc Func;

    public void Start()
    {

    }

    public void SetAlertButton(TopButtonFunc _func)
    {
        Func = _func;
    }

    protected void OnEnable()
    {
        if (AlertFrame == null)
        {
            // Only runs when nothing was assigned in the Inspector. It expects a "Frames" object
            // with a child named "FHTIP".
            AlertFrame = GameObject.Find("Frames").transform.Find("FHTIP").GetComponent<FHTIPFrame>();
        }
        GetComponent<Button>().onClick.AddListener(OnClickActiveAlert);
    }

    protected void OnDisable()
    {
        // This clears the listener added in OnEnable, so repeated enable and disable cycles don't
        // stack click handlers.
        GetComponent<Button>().onClick.RemoveAllListeners();
    }

    public virtual void OnClickActiveAlert()
    {
        AlertFrame.FrameCheck(Func);
    }

}
