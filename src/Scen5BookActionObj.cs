/*
 * Opening the book marks it open, shows p_MSDS and calls BackToPrevPosition after 0.1 seconds;
 * registering answers does nothing.
 */
using UnityEngine;

public class Scen5BookActionObj : PC_PracticeBookAction
{
    public override void RegisterObjAnswer(DefaultObj.CheckObjAnswer checkObjAnswer)
    {
    }

    public override void OpenBook()
    {
        BookIsOpened = true;
        p_MSDS.SetActive(true);
        Invoke("BackToPrevPosition", 0.1f);
    }
}
