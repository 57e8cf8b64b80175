// Stand-in for the HighlightingSystem plug-in's controller scripts (global namespace, as the scripts
// name them): HighlighterController (MouseOver/NoTarget), FlashingController and
// CompoundObjectController, which drive the object's Highlighter.
using System.Collections;
using HighlightingSystem;
using UnityEngine;

public class HighlighterController : MonoBehaviour
{
    public Color mouseOverColor = Color.red;

    protected Highlighter h;

    protected virtual void Awake()
    {
        Ensure();
    }

    private void Ensure()
    {
        if (h != null) return;
        h = GetComponent<Highlighter>();
        if (h == null) h = gameObject.AddComponent<Highlighter>();
    }

    protected virtual void Start() { }

    /// <summary>The pointer is on the object: one-frame highlight in mouseOverColor.</summary>
    public void MouseOver()
    {
        Ensure();
        h.On(mouseOverColor);
    }

    /// <summary>The object is not (or no longer) a target: highlighting off.</summary>
    public void NoTarget()
    {
        Ensure();
        h.Off();
    }
}

public class FlashingController : HighlighterController
{
    public Color flashingStartColor = Color.blue;
    public Color flashingEndColor = Color.cyan;
    public float flashingDelay = 2.5f;
    public float flashingFrequency = 2f;

    protected override void Start()
    {
        base.Start();
        StartCoroutine(DelayFlashing());
    }

    /// <summary>Starts flashing after flashingDelay seconds.</summary>
    protected IEnumerator DelayFlashing()
    {
        yield return new WaitForSeconds(flashingDelay);
        h.FlashingOn(flashingStartColor, flashingEndColor, flashingFrequency);
    }
}

public class CompoundObjectController : HighlighterController
{
}
