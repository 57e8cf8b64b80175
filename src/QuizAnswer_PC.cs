/*
 * Represents one quiz answer row: child 0 holds the answer Text, and child 1 is the check mark to
 * show or hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuizAnswer_PC : MonoBehaviour
{

    public void SetText(string Text)
    {
        transform.GetChild(0).GetComponent<Text>().text = Text;
    }

    public void SetCheckMark(bool IsActive)
    {
        transform.GetChild(1).gameObject.SetActive(IsActive);
    }
}
