/*
 * A modal panel that shows one of a list of 3D objects, chosen by GameObject name, with a title in
 * the current language. SetActive_3D_Object opens the container, sets Manager.UI_IsOpen, stores
 * the quest data and names, activates matching objects and fills the title. CloseButton undoes
 * this and raises CloseBtnEvent with true. Start registers Init with GUIManager_PC, so the title
 * is refreshed when that manager runs its checks.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Obj3DViewer : MonoBehaviour
{
    /// <summary>
    /// CloseButton invokes this with true, the value listeners get when the viewer closes.
    /// </summary>
    public delegate void Obj3DViewer_CloseBtn(bool IsActive);
    public event Obj3DViewer_CloseBtn CloseBtnEvent;

    public List<GameObject> Obj3DList;
    public GameObject ShowContent;
    public Text TargetObjectName;

    /// <summary>
    /// The object activated last; CloseButton deactivates it.
    /// </summary>
    GameObject SeletedObject;
    
    CsvQuestContent TargetObjectData;
    ObjectName TargetObjectNames;
    
    [TextArea]
    [Tooltip("첫번째 자식인 Content는 ClikedObj를 클릭 시 액티브가 된다.")]
    public string Notes = "첫번째 자식인 Content는 ClikedObj를 클릭 시 액티브가 된다.";

    void Start()
    {
        Register_Init();
    }

    /// <summary>
    /// 게임 전체 카운트에 반영하는 이니셜
    /// </summary>
    public void Register_Init()
    {
        // Init is overloaded, so the same method group can be passed where a handler with no
        // parameters or one taking a CsvReaderContent is expected.
        GUIManager_PC.Instance.RegistrationStepObjCheck(Init);
        GUIManager_PC.Instance.CheckAllFrameEvent += Init;
    }

    public void Active3DObject(string ObjectName)
    {
        // Every list entry with that name is activated; with duplicates SeletedObject ends on the
        // last one, and with no match it keeps its previous value.
        for (int i = 0; i < Obj3DList.Count; i++)
        {
            if (Obj3DList[i].name == ObjectName)
            {
                Obj3DList[i].SetActive(true);
                SeletedObject = Obj3DList[i];
            }
        }
    }

    /// <summary>
    /// Turns the viewer on (UI open, so input handlers that read UI_IsOpen treat it as modal), then
    /// shows the object and its title.
    /// </summary>
    public void SetActive_3D_Object(CsvQuestContent csvQuestContent, ObjectName objectName)
    {
        ViewerActive(true);
        TargetObjectData = csvQuestContent;
        TargetObjectNames = objectName;

        for (int i = 0; i < Obj3DList.Count; i++)
        {
            // The object is matched on the quest data's TargetObjectName, not on the objectName
            // argument, which only supplies the title text.
            if (Obj3DList[i].name == TargetObjectData.TargetObjectName)
            {
                Obj3DList[i].SetActive(true);
                SeletedObject = Obj3DList[i];
            }
        }
        // This runs after ViewerActive(true), so ShowContent is active and Init fills the title.
        Init();
    }

    /// <summary>
    /// Viewer안에 Close버튼에서 호출할 메소드
    /// </summary>
    public void CloseButton()
    {
        // In the tutorial this button does nothing, so the viewer stays open.
        if (LevelManager.Instance.level != Level.TUTO)
        {
            SeletedObject.SetActive(false);
            ViewerActive(false);
            CloseBtnEvent(true); //이벤트 던져주기
        }
    }
    /// <summary>    
    /// 최상위 컨테이너를 키거나 끄는 메소드 -> 외부에서 제어할 대상
    /// </summary>
    /// <param name="IsActive"></param>
    public void ViewerActive(bool IsActive)
    {
        ShowContent.SetActive(IsActive);
        // The UI_IsOpen flag always matches the container's visibility, because opening and
        // closing both go through here.
        Manager.Instance.UI_IsOpen = IsActive;
    }
    public bool IsActiveSelf()
    {
        return ShowContent.activeSelf;
    }

    public void Init()
    {
        // While hidden, the title is not touched; a Language value other than Kor or En also
        // leaves it unchanged.
        if (ShowContent.activeSelf)
        {
            switch (GUIManager_PC.Instance.Language)
            {
                case Language.Kor:
                    TargetObjectName.text = TargetObjectNames.KR_Name;
                    break;
                case Language.En:
                    TargetObjectName.text = TargetObjectNames.EN_Name;
                    break;
            }
        }
    }
    /// <summary>
    /// The argument is ignored; this overload only exists to fit the registration signature.
    /// </summary>
    public void Init(CsvReaderContent csvReaderContent)
    {
        Init();
    }
}
