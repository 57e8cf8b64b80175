/*
 * Base class for quest objects. On enable it subscribes SetObjectData to GUIManager_PC's
 * GetObjectEvent and registers Init as a step check. On disable or destroy it unsubscribes and
 * turns highlighting off. SetObjectData loads the quest row and the Korean/English name that match
 * the GameObject's name, and sets IsGetQuestData so that CheckHighlightAction can act. Subclasses
 * implement CheckIsClear and report answers through CheckObjAnswerDelegate, which listeners attach
 * with RegisterObjAnswer.
 */
using UnityEngine;

public abstract class DefaultObj : MonoBehaviour
{
    public delegate void CheckObjAnswer(GameObject Obj, bool IsClear);

    protected Color touchHighlightColor;

    protected object objectHighlighter;
    protected bool IsClear;
    protected bool IsGetQuestData;
    public CheckObjAnswer CheckObjAnswerDelegate;

    public ObjectName ObjectName;

    public CsvQuestContent ObjectQuestData;

    public abstract void CheckIsClear();

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
        // Quest data arrives through GetObjectEvent. OnDisable drops this subscription, so it is
        // made on every enable.
        GUIManager_PC.Instance.GetObjectEvent += SetObjectData;
        GUIManager_PC.Instance.RegistrationStepObjCheck(Init);
    }

    protected virtual void OnDisable()
    {
        GUIManager_PC.Instance.GetObjectEvent -= SetObjectData;
        Highlighting(false);
    }

    protected virtual void OnDestroy()
    {
        GUIManager_PC.Instance.GetObjectEvent -= SetObjectData;
        Highlighting(false);
    }

    public virtual void SetObjectData()
    {
        // Set first; until this flag is true, CheckHighlightAction does nothing.
        IsGetQuestData = true;
        GUIManager_PC.Instance.GetQuestData(ref ObjectQuestData, this.gameObject.name);
        Debug.Log("*****ObjectName : " + ObjectQuestData.TargetObjectName);


        // Scans every object row. If several rows match the GameObject name, the last one wins; if
        // none matches, ObjectName keeps its previous value.
        for (int i = 0; i < GUIManager_PC.Instance.CsvObejctDatas.Count; i++)
        {
            if (GUIManager_PC.Instance.CsvObejctDatas[i].TargetObjectName == this.gameObject.name)
            {
                this.ObjectName = new ObjectName(GUIManager_PC.Instance.CsvObejctDatas[i].KR_name, GUIManager_PC.Instance.CsvObejctDatas[i].EN_name);
            }
        }
    }

    public virtual void Init()
    {
        IsClear = false;
        SetObjectData();
    }
    public virtual void Active() { }

    public virtual void ToggleHighlight(bool toggle) { }

    protected virtual void InitialiseHighlighter() { }

    public virtual void Highlighting(bool IsHighlight) { }

    public virtual void CheckHighlightAction()
    {
        if (transform.GetComponent<HighlighterController>() != null &&
            GUIManager_PC.Instance.CsvQuestContentDatas.Count > 0 && IsGetQuestData)
        {
            // Only the object whose quest number is the current one gets the lock-on cursor and
            // the MouseOver highlight; any other object gets LockNo and NoTarget.
            if (GUIManager_PC.Instance.QuestNumber == ObjectQuestData.Number)
            {
                CursorManager.Instance.LockOn();
                GetComponent<HighlighterController>().MouseOver();
            }
            else
            {
                CursorManager.Instance.LockNo();
                GetComponent<HighlighterController>().NoTarget();
            }
        }
    }

    public virtual void RegisterObjAnswer(CheckObjAnswer checkObjAnswer)
    {
        // Removing the handler before adding it keeps the same method from being attached twice,
        // so repeated registration still calls it once per answer.
        if (CheckObjAnswerDelegate != null)
        {
            CheckObjAnswerDelegate -= checkObjAnswer;
        }

        CheckObjAnswerDelegate += checkObjAnswer;
    }

    public virtual void DisRegisterObjAnswer(CheckObjAnswer checkObjAnswer)
    {
        if (CheckObjAnswerDelegate != null)
        {
            CheckObjAnswerDelegate -= checkObjAnswer;
        }
    }

    public virtual void SetActive(bool IsActive)
    {
        this.gameObject.SetActive(IsActive);
    }
}
