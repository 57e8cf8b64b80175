/*
 * Quest frame whose Init sets the localized text, releases UI_IsOpen and, on a first entry,
 * rebuilds the CSV-driven targets. CheckAnswer advances only once every registered target has
 * reported a correct answer.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

public class FHFTQFrame : FHQFrame
{

    public override void Init(CsvReaderContent csvReaderContent)
    {

        // Input is released at once, unlike the base Init, and no button images are swapped.
        Manager.Instance.UI_IsOpen = false;

        switch (GUIManager_PC.Instance.Language)
        {
            case Language.Kor:
                text.text = csvReaderContent.Text.Replace(@"\n", "\n");
                break;
            case Language.En:
                text.text = csvReaderContent.En_Text.Replace(@"\n", "\n");
                break;
        }
        
        if (GUIManager_PC.Instance.IsLanguageInitBool == false)
        {
            OnClearSeletedQuestObj();
            FHQInit();
        }
    }

    public override void CheckAnswer(GameObject Obj, bool IsClear)
    {
        if (AnswerDictionary.ContainsKey(Obj.name))
        {
            // A later wrong report for the same object sets its entry back to false.
            AnswerDictionary[Obj.name] = IsClear;
       
            Dictionary<string, bool>.Enumerator LengthCheck = AnswerDictionary.GetEnumerator();

            // Dictionary 형식의 AnswerDictionary의 Value 값이  True면 Frame_True_Check = True가 된다.
            bool Frame_True_Check = true;
            while (LengthCheck.MoveNext())
            {
                var Check = LengthCheck.Current;

                Frame_True_Check &= Check.Value;
            }

            // Example: with targets A and B, A true and B false gives false; when B also reports
            // true, the result is true and the step advances.
            if (Frame_True_Check)
            {
                GUIManager_PC.Instance.QuestNumber += 1;
                OnClearSeletedQuestObj();
                Manager.Instance.NextStep();
            }

        }
        else
        {
            Debug.LogError("*****정답 값에 없는 오브젝트입니다.");
        }
    }
}
