/*
 * Moves keyboard focus among the login input fields when Tab is pressed. It follows the selected
 * control's downward navigation link, and wraps to the first field when the next control down is
 * not an input field.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class InputNavigator : MonoBehaviour
{
    EventSystem system;
    InputField[] inputfieldArr;

    // Use this for initialization
    void Start()
    {
        system = EventSystem.current;
        inputfieldArr = new InputField[3];
        // Start expects scene objects with exactly these names. Index 0 is the wrap-around target
        // used in Update.
        inputfieldArr[0] = GameObject.Find("accessCode_InputField").GetComponent<InputField>();
        inputfieldArr[1] = GameObject.Find("ID_InputField").GetComponent<InputField>();
        inputfieldArr[2] = GameObject.Find("PW_InputField").GetComponent<InputField>();
    }

    // Update is called once per frame
    void Update()
    {
        // Tab Key
        if (Input.GetKeyDown(KeyCode.Tab) && system.currentSelectedGameObject != null)
        {
            Selectable next = system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
            if (next != null)
            {
                InputField inputfield = next.GetComponent<InputField>();
                if (inputfield != null)
                {
                    inputfield.OnPointerClick(new PointerEventData(system));  //if it's an input field, also set the text caret
                }
                else
                {
                    // When the control below is not an input field, focus returns to the first
                    // stored field instead, so Tab cycles through the fields. No simulated click
                    // is sent in that case.
                    next = inputfieldArr[0];
                }
                system.SetSelectedGameObject(next.gameObject, new BaseEventData(system));
            }
        }
    }
}
