/*
 * Quest step with a retry on error. Init sets the localized text, loads page numbers and one
 * warning message from the scene CSV, and on a first entry rebuilds the CSV-driven targets through
 * FHQFrame.FHQInit. A correct answer advances PracticeDefaultManager at once. A wrong one shows
 * the warning for six seconds with input blocked and plays a wrong-answer narration, then hands
 * control to Practice5Manager.WrongAnswer.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHFTQ5Frame : FHQFrame
{
    public MSDS_WaringMessage_PC WaringMessage;

    public List<MSDS_Waring_String> Msds_waring_strings = new List<MSDS_Waring_String>();
    public List<int> CorrectPageNum = new List<int>();

    /// <summary>
    /// Unlike FHQFrame.Init, this does not set UI_IsOpen or swap button images.
    /// </summary>
    public override void Init(CsvReaderContent csvReaderContent)
    {
        Debug.LogWarning(gameObject.name + " : Init");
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

    public override void CheckAnswer(GameObject Obj, bool IsClear)
    {
        // As in FHFTQ2Frame, the answer dictionary is bypassed and each report is handled at once.
        StartCoroutine(ViewWaringMessage(IsClear));
    }

    public virtual IEnumerator ViewWaringMessage(bool IsClear)
    {
        if (IsClear)
        {
            // A correct answer does not raise QuestNumber or unregister the targets here.
            PracticeDefaultManager.Instance.NextStep();
        }
        else
        {
            // Only one message is loaded, so index 0 is the warning shown for a wrong answer.
            WaringMessage.Active(Msds_waring_strings[0]);
            Manager.Instance.UI_IsOpen = true;
            Practice5Manager.Instance.WrongAnswerNarration();
            yield return new WaitForSeconds(6f);
            WaringMessage.Disabled();
            Manager.Instance.UI_IsOpen = false;
            // Clears the page list after a wrong answer; LoadText fills it again on the next Init.
            CorrectPageNum.Clear();
            Practice5Manager.Instance.WrongAnswer();
        }
    }

    public virtual void LoadText()
    {
        Msds_waring_strings.Clear();
        CorrectPageNum.Clear();

        if (GUIManager_PC.Instance.ScenData.Count != 0)
        {
            List<string> CsvString = GUIManager_PC.Instance.ScenData;
            for (int i = 0; i < CsvString.Count; i++)
            {
                switch (i)
                {
                    case 0: // 페이지 번호
                        string[] Temp_String = CsvString[i].Split(',');
                        foreach (string a in Temp_String)
                        {
                            // Unlike FHBFrame and FHFTQ2Frame, page numbers are kept as written
                            // with nothing subtracted, so "3" stays 3.
                            CorrectPageNum.Add(int.Parse(a));
                        }
                        break;
                    case 1: // 올바른 대처 출력 텍스트.
                        // Only row 1 is read as a message and later rows are skipped; a cell
                        // without '|' throws on ContentSplit[1].
                        string[] ContentSplit = CsvString[i].Split('|');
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
            // Cached after the first lookup of the "Contents" child.
            Contents = transform.Find("Contents").gameObject;
        }
        Contents.SetActive(IsActive);
    }
}
