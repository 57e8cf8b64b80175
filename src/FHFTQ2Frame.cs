/*
 * Label-matching quest step. Init sets the localized text, loads the answer pages and two messages
 * from the scene CSV, and on a first entry registers CheckAnswer on each object in TargetObjs. Any
 * answer starts ViewWaringMessage, which reports it to Practice2Manager and shows the matching
 * message for six seconds with the UI blocked. It then returns the dragged label to its start
 * position. Only a correct answer raises QuestNumber and advances the step; after a wrong one the
 * user can try again.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHFTQ2Frame : FHQFrame
{
    public MSDS_WaringMessage_PC WaringMessage;

    public List<DefaultObj>            TargetObjs;

    public DragObj Label;

    public List<int> CorrectPageNum = new List<int>();
    public List<MSDS_Waring_String> Msds_waring_strings = new List<MSDS_Waring_String>();
    
    public override void Init(CsvReaderContent csvReaderContent)
    {
        // UI_IsOpen is released only while the MSDS viewer is hidden, so an open viewer keeps
        // input blocked.
        if (!NitricAcidMSDSScript_PC.Instance.gameObject.activeSelf)
        {
            Manager.Instance.UI_IsOpen = false;
        }
        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                text.text = csvReaderContent.Text.Replace(@"\n", "\n");
                break;
            case Language.En:
                text.text = csvReaderContent.En_Text.Replace(@"\n", "\n");
                break;
        }

        LoadText();

        if (GUIManager_PC.Instance.IsLanguageInitBool == false)
        {
            OnClearSeletedQuestObj();
            FHQInit();
        }
    }

    protected override void FHQInit()
    {
        // Answers are keyed by the names of the inspector-assigned TargetObjs instead of the CSV
        // quest list used by FHQFrame. Two targets with the same name make Add throw
        // ArgumentException.
        AnswerDictionary.Clear();
        for (int i = 0; i < TargetObjs.Count; ++i)
        {
            AnswerDictionary.Add(TargetObjs[i].gameObject.name, false);
        }
        SetTargetObjectActive();
    }

    protected override void SetTargetObjectActive()
    {
        // Unlike the base version, this neither activates the objects nor records them in
        // SeletedQuestObj, and it does not call QuestFrameObjectCheck.
        foreach (DefaultObj t in TargetObjs)
        {
            t.RegisterObjAnswer(CheckAnswer);
        }
    }

    /// <summary>
    /// The answer dictionary is not consulted; each report from a target is handled on its own.
    /// </summary>
    public override void CheckAnswer(GameObject Obj, bool IsClear)
    {
        StartCoroutine(ViewWaringMessage(IsClear));
    }

    public virtual IEnumerator ViewWaringMessage(bool IsClear)
    {
        Practice2Manager.Instance.CheckLabelEvent(IsClear);
        // Index 0 is the correct-answer message and index 1 the wrong one, both loaded by
        // LoadText, so rows 1 and 2 of ScenData must exist.
        WaringMessage.Active(IsClear? Msds_waring_strings[0] : Msds_waring_strings[1]);
        Manager.Instance.UI_IsOpen = true;

        yield return new WaitForSeconds(6f);
        Label.OnDefaultPos();
        WaringMessage.Disabled();
        Manager.Instance.UI_IsOpen = false;

        // On a wrong answer the coroutine ends here, leaving the step active with the label back
        // in place.
        if (IsClear)
        {
            GUIManager_PC.Instance.QuestNumber += 1;
            OnClearSeletedQuestObj();
            Manager.Instance.NextStep();
        }
    }

    public virtual void LoadText()
    {
        CorrectPageNum.Clear();
        Msds_waring_strings.Clear();

        if (GUIManager_PC.Instance.ScenData.Count != 0)
        {
            List<string> CsvString = GUIManager_PC.Instance.ScenData;
            for (int i = 0; i < CsvString.Count; i++)
            {
                switch (i)
                {
                    case 0: // 페이지 번호
                        string[] Temp_String = CsvString[i].Split(',');
                        foreach(string a in Temp_String)
                        {
                            // Stored from 0, as in FHBFrame, so "2" becomes 1.
                            CorrectPageNum.Add(int.Parse(a) - 1);
                        }
                        break;

                    case 1: // 올바른 대처 출력 텍스트.
                        string[] ContentSplit = CsvString[i].Split('|');
                        Msds_waring_strings.Add(new MSDS_Waring_String(ContentSplit[0], ContentSplit[1]));
                        break;
                    case 2: // 잘못된 대처 출력 텍스트
                        ContentSplit = CsvString[i].Split('|');
                        Msds_waring_strings.Add(new MSDS_Waring_String(ContentSplit[0], ContentSplit[1]));
                        break;
                }
            }
        }
    }

    private GameObject Contents;
    public virtual void DisableContent(bool IsActive)
    {
        if (Contents == null)
        {
            // Found once by child name and cached; if there is no "Contents" child, Find returns
            // null and .gameObject throws.
            Contents = transform.Find("Contents").gameObject;
        }
        // IsActive is passed straight through: true shows the content and false hides it.
        Contents.SetActive(IsActive);
    }
}
