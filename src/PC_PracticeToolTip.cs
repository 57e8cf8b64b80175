/*
 * Builds a world-space tooltip from its public settings. Assigning DisplayText turns literal
 * backslash-n sequences into line breaks and calls ResetTooltip, which colours the container,
 * writes the text onto the front and reverse labels, and sets up the LineRenderer child. Update
 * then redraws the connector line every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using VRTK;

public class PC_PracticeToolTip : MonoBehaviour
{
  
    /// <summary>
    /// Stays null until DisplayText is set, and ResetTooltip needs it set.
    /// </summary>
    private string displayText = null;
    public string DisplayText
    {
        get
        {
            return displayText;
        }
        set
        {
            // A null value throws here; the two characters backslash and n in a text file become a
            // real line break.
            displayText = value.Replace("\\n", "\n");
            ResetTooltip();
        }
    }


    public int fontSize = 14;
    public Vector2 containerSize = new Vector2(1f, 1f);
    public Transform drawLineFrom = null;
    public Transform drawLineTo = null;
    public float lineWidth = 0.001f;

    public bool alwaysFaceHeadset = false;

    public Color fontColor = Color.black;
    public Color containerColor = Color.black;
    public Color lineColor = Color.black;

    protected LineRenderer line = null;

    public int scenarionum;

    public virtual void ResetTooltip()
    {
        SetContainer();

        Debug.Log("Reset Tooltip");
        SetText("UITextFront");
        SetText("UITextReverse");
        SetLine();
    }

    // Update is called once per frame
    public void Update()
    {
        DrawLine();
    }

    protected virtual void SetContainer()
    {
        Transform uiContainer = transform.Find("TooltipCanvas/UIContainer");
        uiContainer.GetComponent<Image>().color = containerColor;
    }

    protected virtual void SetText(string name)
    {
        Text uiText = transform.Find("TooltipCanvas/UIContainer/" + name).GetComponent<Text>();
        uiText.material = Resources.Load("UIText") as Material;
        // Replacing again changes nothing, because the setter has already converted the sequences.
        uiText.text = displayText.Replace("\\n", "\n");
        uiText.color = fontColor;
        uiText.fontSize = fontSize;
    }

    protected virtual void SetLine()
    {
        line = transform.Find("Line").GetComponent<LineRenderer>();
        line.material = Resources.Load("TooltipLine") as Material;
        line.material.color = lineColor;
        line.startColor = lineColor;
        line.endColor = lineColor;
        line.startWidth = lineWidth;
        line.endWidth = lineWidth;

        // When no start transform is given, the line starts at the tooltip itself.
        if (drawLineFrom == null)
        {
            drawLineFrom = transform;
        }
    }

    protected virtual void DrawLine()
    {
        // Nothing is drawn until SetLine has run and an end transform has been assigned.
        if (drawLineTo != null && line != null)
        {
            line.SetPosition(0, drawLineFrom.position);
            if (drawLineTo != null)
            {
                line.SetPosition(1, drawLineTo.position);
            }
        }
    }
}
