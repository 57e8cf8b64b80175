/*
 * Turns a clickable book into an opening animation followed by the MSDS panel. A quest check
 * starts Action when the current step matches, and Update waits 1.5 seconds before calling
 * OpenBook. OpenBook reports the first opening as an answer and shows the panel. It then schedules
 * BackToPrevPosition, which restores the saved pose and ends the timer.
 */
using UnityEngine;

public class PC_PracticeBookAction : ClickedObj {
    public bool UsedOnce;

    protected Vector3 prevPosition;
    protected Quaternion prevRotation;
    protected Vector3 upperPosition;
    public GameObject CameraEye;
    protected float journeyLength;
    protected float journeyLength2;
    protected float moveStartTime;

    public bool BookIsOpened;

    public bool IsOnceOpen;

    public GameObject p_ToolTip;
    public GameObject p_MSDS;
    protected float aniTime;

    public Animator OpeningAnimator;

    /// <summary>
    /// The list starts empty here, and nothing in this class reads or fills it.
    /// </summary>
    protected System.Collections.Generic.List<string> ScenarioTheme = new System.Collections.Generic.List<string>();


    public override void RegisterObjAnswer(CheckObjAnswer checkObjAnswer)
    {
        base.RegisterObjAnswer(checkObjAnswer);
    }

    /// <summary>
    /// Saves the pose that BackToPrevPosition restores and starts the Update timer through
    /// UsedOnce.
    /// </summary>
    public virtual void Action()
    {
        prevPosition = transform.position;
        prevRotation = transform.localRotation;
        journeyLength = Vector3.Distance(transform.position, CameraEye.transform.position);
        moveStartTime = Time.time;
        UsedOnce = true;

        OpeningAnimator.SetTrigger("Open");

        p_ToolTip.SetActive(false);
    }

    protected override void OnEnable()
    {
        base.OnEnable();
        p_ToolTip.SetActive(true);
    }


    /// <summary>
    /// Only the first opening reports a correct answer; later openings in scene 2 re-enable the
    /// FHFTQ2 content that CloseButton disabled. The restore runs 0.1 seconds later, which is well
    /// under the 1.5-second timer, so Update cannot open the book twice.
    /// </summary>
    public virtual void OpenBook()
    {
        BookIsOpened = true;
        Manager.Instance.UI_IsOpen = true;
        if (IsOnceOpen == false)
        {
            CheckObjAnswerDelegate(this.gameObject, true);
            IsOnceOpen = true;
        }
        else
        {
            if (PracticeDefaultManager.Instance.SceneNum == 2)
            {
                GameObject.Find("FHFTQ2").GetComponent<FHFTQ2Frame>().DisableContent(false);
            }
        }
        p_MSDS.SetActive(true);
        Invoke("BackToPrevPosition", 0.1f);

    }

    /// <summary>
    /// Starts Action only for a USECLICK step with a target name whose number matches the manager's
    /// current step.
    /// </summary>
    public override void CheckIsClear()
    {
        Manager.Instance.HaveItem = this;

        if (ObjectQuestData.TargetObjectName != string.Empty &&
            ObjectQuestData.Content_Action == Content_Action.USECLICK &&
            Manager.Instance.stepCount == ObjectQuestData.Number)
        {
            Action();
        }

    }

    /// <summary>
    /// Accumulates time only while UsedOnce is set and resets the timer each time it fires.
    /// </summary>
    protected virtual void Update()
    {
        if (UsedOnce)
        {
            aniTime += Time.deltaTime;

            if (aniTime > 1.5f)
            {
                aniTime = 0;
                OpenBook();
            }
        }

    }

    /// <summary>
    /// The fraction is elapsed time times speed over the distance. For example, a 1-unit journey at
    /// speed 0.5 is halfway after 1 second. Lerp clamps the fraction at 1.
    /// </summary>
    protected void MoveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition,
        Quaternion currRotation, Vector3 NexRotation)
    {
        float speed = 0.5f;
        float distCovered = (Time.time - startingTime) * speed;
        float fracJourney = distCovered / JourLength;

        transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
        transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);
    }

    /// <summary>
    /// Same as MoveToCertainPlace at twice the speed, so a 1-unit journey completes after 1 second.
    /// </summary>
    protected void RotateToUpperPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition,
        Quaternion currRotation, Vector3 NexRotation)
    {
        float speed = 1f;
        float distCovered = (Time.time - startingTime) * speed;
        float fracJourney = distCovered / JourLength;

        transform.position = Vector3.Lerp(currPosition, NexPosition, fracJourney);
        transform.localRotation = Quaternion.Lerp(currRotation, Quaternion.Euler(NexRotation), fracJourney);
    }

    protected void BackToPrevPosition()
    {
        Debug.Log("BackToPrevPosition");
        transform.position = prevPosition;
        transform.localRotation = prevRotation;
        // Re-enables the first collider found in the children so the book can be clicked again.
        transform.GetComponentInChildren<Collider>().enabled = true;
        UsedOnce = false;
        BookIsOpened = false;
        p_ToolTip.SetActive(false);
    }

    /// <summary>
    /// Fetches quest data keyed by this object's name, then takes the Korean and English names from
    /// the CSV rows with a matching target name. If several rows match, the last one wins.
    /// </summary>
    public override void SetObjectData()
    {
        IsGetQuestData = true;

        GUIManager_PC.Instance.GetQuestData(ref ObjectQuestData, this.gameObject.name);
        Debug.Log("*****ObjectName : " + ObjectQuestData.TargetObjectName);

        for (int i = 0; i < GUIManager_PC.Instance.CsvObejctDatas.Count; i++)
        {
            if (GUIManager_PC.Instance.CsvObejctDatas[i].TargetObjectName == this.gameObject.name)
            {
                this.ObjectName = new ObjectName(GUIManager_PC.Instance.CsvObejctDatas[i].KR_name,
                    GUIManager_PC.Instance.CsvObejctDatas[i].EN_name);
            }
        }
    }
}
