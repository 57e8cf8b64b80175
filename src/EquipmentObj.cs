/*
 * Makes an equipment item fly toward the main camera while spinning, once it is clicked.
 * CheckIsClear only records the start time, position and distance, and sets UsedOnce. Update then
 * moves the item each frame. When the item comes within 0.5 units of the camera, Update hides it
 * and reports a correct answer.
 */
using UnityEngine;

public class EquipmentObj : ClickedObj
{
    public GameObject CameraRig;
    public bool UsedOnce;
    protected float journeyLength;
    protected float moveStartTime;
    protected float wearingTimer;
    protected Vector3 currentPosition;
    protected float spinSpeed;
    public PC_PracticeToolTip ToolTip;


    public virtual void Awake()
    {
        CameraRig = Camera.main.gameObject;
    }


    public override void CheckIsClear()
    {
        journeyLength = Vector3.Distance(transform.position, CameraRig.transform.position); //시작위치에서 ***까지 얼마나 거리가 남았나를 갱신
        moveStartTime = Time.time; //시작 했을 때 시간 값

        currentPosition = transform.position;

        UsedOnce = true;
        ToolTip.gameObject.SetActive(false);
        spinSpeed = 360f;
        wearingTimer = 0.0f;

    }

    protected virtual void Update()
    {
        if (UsedOnce)
        {
            transform.GetComponent<Collider>().enabled = false;
            MoveToCertainPlace(moveStartTime, journeyLength, currentPosition, CameraRig.transform.position);

            if (Vector3.Distance(transform.position, Camera.main.transform.position) < 0.5f)
            {
                UsedOnce = false;
                gameObject.SetActive(false);
                CheckObjAnswerDelegate(this.gameObject, true);
            }
        }

    }

    public override void Init()
    {
        base.Init();
        Highlighting(ObjectQuestData.IsHighlight);
    }

    public override void SetObjectData()
    {
        // Quest data and the Korean and English names come from the GUI manager's rows whose
        // target name equals this GameObject's name. If several rows match, the last one wins.
        IsGetQuestData = true;
        GUIManager_PC.Instance.GetQuestData(ref ObjectQuestData, gameObject.name);

        Debug.Log("*****ObjectName : " + ObjectQuestData.TargetObjectName);

        for (int i = 0; i < GUIManager_PC.Instance.CsvObejctDatas.Count; ++i)
        {
            if (GUIManager_PC.Instance.CsvObejctDatas[i].TargetObjectName == gameObject.name)
            {
                ObjectName = new ObjectName(GUIManager_PC.Instance.CsvObejctDatas[i].KR_name,
                    GUIManager_PC.Instance.CsvObejctDatas[i].EN_name);
            }
        }
    }

    protected void MoveToCertainPlace(float startingTime, float JourLength, Vector3 currPosition, Vector3 NexPosition)
    {
        // Spins about the local z axis at spinSpeed degrees per second, which is one turn per
        // second at 360.
        transform.Rotate(new Vector3(0f, 0f, spinSpeed * Time.deltaTime));

        float speed = 1.5f;
        // Moves at 1.5 units per second. With a start distance of 3, the fraction reaches 1 after
        // 2 seconds, and from then on Lerp holds the item at the camera's current position.
        float fractionOfJourney = (Time.time - startingTime) * speed;
        fractionOfJourney = fractionOfJourney / JourLength;
        transform.position = Vector3.Lerp(currPosition, NexPosition, fractionOfJourney);
    }
}
