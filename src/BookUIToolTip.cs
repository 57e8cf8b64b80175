/*
 * Sets up a world-space tooltip and keeps its connector line drawn. Setting DisplayText calls
 * ResetTooltip, which colours the container, fills both the front and reverse Text labels, and
 * configures the LineRenderer. Update then redraws the line each frame from drawLineFrom to
 * drawLineTo. ResetTooltip expects child objects at "TooltipCanvas/UIContainer" (holding
 * "UITextFront" and "UITextReverse") and "Line", and the "UIText" and "TooltipLine" materials
 * under Resources. When no line target is set and the tooltip has a parent, it finds the scenario
 * book's "File_New" child and moves itself next to that book.
 */
using UnityEngine;
using UnityEngine.UI;

public class BookUIToolTip : MonoBehaviour {
    /// <summary>
    /// Private, so in this class it changes only through DisplayText, which rebuilds the tooltip on
    /// every assignment.
    /// </summary>
    private string displayText;

    public int fontSize = 14;

    public Vector2 containerSize = new Vector2(1, 1);

    public float lineWidth = 0.001f;

    public Transform drawLineFrom;
    public Transform drawLineTo;


    public Color fontColor = Color.black;
    public Color containerColor = Color.black;
    public Color lineColor = Color.black;

    public bool alwaysFaceHeadset;

    /// <summary>
    /// Used to build the lookup name "Book_Scenario" + this number. For example, 3 searches for
    /// "Book_Scenario3".
    /// </summary>
    public int scenarionum;

    /// <summary>
    /// Assigned in SetLine. DrawLine uses it as soon as drawLineTo is set, so ResetTooltip has to
    /// run before that happens.
    /// </summary>
    protected LineRenderer line;

    public string DisplayText {
        get {
            return displayText;
        }
        set {
            displayText = value;
            ResetTooltip();
        }
    }

    void Update() {
        DrawLine();
    }

    public virtual void ResetTooltip() {

        SetContainer();
        Debug.Log("Reset Tooltip");
        SetText("UITextFront");
        SetText("UITextReverse");
        // SetLine runs before the target lookup below, so drawLineFrom already defaults to this
        // transform when the target is filled in.
        SetLine();

        if(drawLineTo == null) {
            if(transform.parent != null) {
                drawLineTo = GameObject.Find("Book_Scenario" + scenarionum).transform.Find("File_New");
                // Places the tooltip at the book's world position offset by -0.2 on x and 0.6 on
                // y.
                transform.position = new Vector3(-0.2f, 0.6f, 0) + drawLineTo.parent.position;
            }
        }
    }

    #region UI
    protected virtual void SetContainer() {
        Transform containerTransform = transform.Find("TooltipCanvas/UIContainer");
        containerTransform.GetComponent<Image>().color = containerColor;
    }

    protected virtual void SetText(string name) {
        Text text = transform.Find("TooltipCanvas/UIContainer/" + name).GetComponent<Text>();
        text.material = Resources.Load ("UIText") as Material;
		// Turns literal backslash-n pairs (for example, typed into the inspector) into real line
		// breaks, so "A\nB" shows on two lines.
		text.text = displayText.Replace("\\n", "\n");
        text.color = fontColor;
        text.fontSize = fontSize;
    }

    protected virtual void SetLine() {
        line = transform.Find("Line").GetComponent<LineRenderer>();
        line.material = Resources.Load ("TooltipLine") as Material;
		line.material.color = lineColor;
        line.startColor = lineColor;
        line.endColor = lineColor;
        line.startWidth = lineWidth;
        line.endWidth = lineWidth;        

        // Without an explicit start point, the line starts at the tooltip itself.
        if(drawLineFrom == null) {
            drawLineFrom = transform;
        }
    }

    protected virtual void DrawLine() {
        if(drawLineTo != null) {
            line.SetPosition(0, drawLineFrom.position);
            if (drawLineTo != null) {
                line.SetPosition(1, drawLineTo.position);
            }
        }
    }
    #endregion

}
