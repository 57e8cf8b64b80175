/*
 * Lets the player pick up a chemical bottle and drag it. This works only while no UI is open and
 * on the practice step where the manager accepts this object's name. Grabbing shows the chemical
 * info panel for the bottle's group and number and hides its tooltip. Releasing hides the panel
 * and gives physics back. A chapter failure event puts the bottle back at its starting position
 * and rotation, until DisableInitPos unsubscribes it.
 */
using UnityEngine;

[RequireComponent(typeof(StudyCompoundObjectController))]
[RequireComponent(typeof(HighlighterController))]
public class Scen5DragObj : DefaultObj
{
    protected Vector3 dist;
    protected float posX;
    protected float posY;

    protected Rigidbody rigidbody;
    protected BoxCollider Collider;
    protected Vector3 DefaultPos;

    public PC_PracticeToolTip tooltip;

    protected Vector3 originalPosition;
    protected Quaternion originalRotation;
    protected HighlightEvent_Evbevio highlightingObject;
    protected ChemicalInfoMenuManager chemicalInfoMenuManager;

    public int GroupNum = -1;
    public int BottleNum = -1;
    bool IsCatch = false;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        SetNum();
        originalPosition = transform.position;
        originalRotation = transform.rotation;
        Practice5Manager.Instance.InitializeStatusEvnet += ChapterFailed_InitializeStatus;
        DefaultPos = transform.position;
        rigidbody = transform.GetComponent<Rigidbody>();
        Collider = transform.GetComponent<BoxCollider>();
        chemicalInfoMenuManager = GameObject.Find("[GUIManager]").transform.Find("ChemicalInfoMenu").GetComponent<ChemicalInfoMenuManager>();
    }

    void OnMouseDown() //마우스 키를 누르면
    {

        if (!Manager.Instance.UI_IsOpen && Practice5Manager.Instance.CheckCorrectStepObj(gameObject.name) == true)
        {
            IsCatch = true;
            // The cursor's offset from the object's screen point and the object's depth are stored
            // here, so OnMouseDrag moves the bottle without a jump.
            dist = Camera.main.WorldToScreenPoint(transform.position);
            posX = Input.mousePosition.x - dist.x;
            posY = Input.mousePosition.y - dist.y;
            // While held, the body is kinematic and its collider is a trigger, so gravity and
            // collisions do not pull it away from the cursor.
            rigidbody.useGravity = false;
            rigidbody.isKinematic = true;
            Collider.isTrigger = true;

            chemicalInfoMenuManager.SetActive(true);
            chemicalInfoMenuManager.SetImage(GroupNum, BottleNum);

            tooltip.gameObject.SetActive(false);
        }
    }

    void OnMouseUp()
    {

        if (!Manager.Instance.UI_IsOpen && Practice5Manager.Instance.CheckCorrectStepObj(gameObject.name) == true)
        {
            DragObj_Init();
            chemicalInfoMenuManager.SetActive(false);
        }
    }

    public void DragObj_Init()
    {
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        Collider.isTrigger = false;
    }

    void OnCollisionEnter(Collision collision)
    {
        IsCatch = false;

        // Landing on the Cart hides the tooltip, and landing anywhere else shows it again. Any
        // collision ends the caught state.
        if (collision.gameObject.name == "Cart")
        {
            tooltip.gameObject.SetActive(false);
        }
        else
        {
            tooltip.gameObject.SetActive(true);
        }
    }

    public override void CheckIsClear()
    {

    }

    protected virtual void Update()
    {
        if (IsCatch)
        {
            // Between a grab and the next collision, vertical motion keeps the tooltip hidden.
            if (rigidbody.velocity.y != 0.0f)
            {
                if (tooltip.gameObject.activeSelf)
                {
                    tooltip.gameObject.SetActive(false);
                }
            }
        }
    }

    void OnMouseDrag()
    {

        if (!Manager.Instance.UI_IsOpen && Practice5Manager.Instance.CheckCorrectStepObj(gameObject.name) == true)
        {
            Vector3 currentpos = new Vector3(Input.mousePosition.x - posX, Input.mousePosition.y - posY, dist.z);
            Vector3 position = Camera.main.ScreenToWorldPoint(currentpos);

            transform.position = position;
        }

    }
    protected void SetNum()
    {
        string sObjName = gameObject.name;
        // Names must end in digit, separator, digit. For a name ending "2_3", GroupNum becomes 2
        // and BottleNum becomes 3; only single digits are read.
        GroupNum = int.Parse(sObjName.Substring(sObjName.Length - 3, 1));
        BottleNum = int.Parse(sObjName.Substring(sObjName.Length - 1, 1));
    }

    public void InitializeStatus()
    {
        transform.position = originalPosition;
        transform.rotation = originalRotation;
    }

    public void ChapterFailed_InitializeStatus()
    {
        tooltip.gameObject.SetActive(false);
        transform.position = originalPosition;
        transform.rotation = originalRotation;
    }

    public void DisableInitPos()
    {
        // Once this bottle is accepted, a later chapter failure leaves it where it was placed.
        Practice5Manager.Instance.InitializeStatusEvnet -= ChapterFailed_InitializeStatus;
    }
}
