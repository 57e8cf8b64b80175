/*
 * Lets the player drag a hazard label around the scene, or cycle its picture with short clicks.
 * Holding the mouse for more than 0.3 seconds starts a drag that turns physics off and shows the
 * data view image. Releasing after that restores physics and the tooltip. A release before 0.3
 * seconds instead advances to the next of five label sprites, shown on both images. The chosen
 * index is what bottles read when the label touches them.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;


public class DragObj : DefaultObj
{
    protected Vector3 dist;
    protected float posX;
    protected float posY;

    protected Rigidbody rigidbody;
    protected BoxCollider Collider;
    protected Vector3 DefaultPos;

    public PC_PracticeToolTip tooltip;

    public Image DataViewImg;
    public Image MSDSMarkerImg;
    protected bool IsCheckTime;
    protected float CheckTime;
    public int ImageChangeNum;
    public List<Sprite> GHSLabelImageSprite = new List<Sprite>();
    bool Once = true;

    // Use this for initialization
    protected override void Start()
    {
        base.Start();
        DefaultPos = transform.position;
        rigidbody = transform.GetComponent<Rigidbody>();
        Collider = transform.GetComponent<BoxCollider>();

        tooltip.DisplayText = "MSDSLabel";

        LoadSprite();
    }

    void OnMouseDown() //마우스 키를 누르면
    {
        if (!Manager.Instance.UI_IsOpen)
        {
            IsCheckTime = true;
        }

    }

    void OnMouseDrag()
    {
        if (!Manager.Instance.UI_IsOpen && CheckTime > 0.3f)
        {
            if (Once == true)
            {

                MouseDownInit();
                Once = false;
            }

            // posX and posY keep the cursor's offset from the object's screen point at grab time,
            // and dist.z keeps its depth. This way the object follows the cursor without jumping
            // or changing its distance from the camera.
            Vector3 currentpos = new Vector3(Input.mousePosition.x - posX, Input.mousePosition.y - posY, dist.z);
            Vector3 position = Camera.main.ScreenToWorldPoint(currentpos);
            transform.position = position;
        }
    }

    protected void MouseDownInit()
    {
        dist = Camera.main.WorldToScreenPoint(transform.position);
        posX = Input.mousePosition.x - dist.x;
        posY = Input.mousePosition.y - dist.y;
        // While dragged, the body is kinematic and its collider is a trigger, so gravity and
        // collisions do not fight the mouse.
        rigidbody.useGravity = false;
        rigidbody.isKinematic = true;
        Collider.isTrigger = true;
        tooltip.gameObject.SetActive(false);
        DataViewImg.gameObject.SetActive(true);
    }

    void OnMouseUp()
    {
        if (!Manager.Instance.UI_IsOpen)
        {
            if (CheckTime < 0.3f)
            {
                ImageChange();
                CheckTime = 0;
                IsCheckTime = false;

            }
            else
            {
                DragObj_Init();
                Once = true;
            }
        }
    }

    public void DragObj_Init()
    {
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        Collider.isTrigger = false;
        tooltip.gameObject.SetActive(true);
        DataViewImg.gameObject.SetActive(false);
        IsCheckTime = false;
        CheckTime = 0;
    }

    public void ImageChange()
    {
        // The post-increment cycles through 1, 2, 3, 4, 0: at 4 the test passes, the value becomes
        // 5, and it is then reset to 0.
        if (ImageChangeNum++ >= 4)
        {
            ImageChangeNum = 0;
        }

        DataViewImg.sprite = GHSLabelImageSprite[ImageChangeNum];
        MSDSMarkerImg.sprite = GHSLabelImageSprite[ImageChangeNum];
    }

    public void LoadSprite()
    {
        // Loads sprites _01 to _05 into indices 0 to 4, which matches the range ImageChange
        // produces.
        for (int i = 1; i < 6; ++i)
        {
            GHSLabelImageSprite.Add(Resources.Load<Sprite>("Scenario2/GHS_Page/SN2_GHS_Label_0" + i));
        }
    }

    protected virtual void Update()
    {
        if (IsCheckTime)
        {
            CheckTime += Time.deltaTime;
        }
    }

    public override void CheckIsClear()
    {

    }

    public virtual void OnDefaultPos()
    {
        transform.position = DefaultPos;
        tooltip.gameObject.SetActive(true);
    }
}
