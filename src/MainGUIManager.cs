/*
 * Replaces the base text loading for the main menu. Only the common CSV is read, from the
 * "Tutorial/" subfolder, so no main step rows exist and EndStepCount is not set. The saved Korean
 * flag decides both the language and AppSingleton's FirstTimeExecute.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainGUIManager : GUIManager_PC
{
    public Button TutorialBtn;

    protected override void LoadText()
    {
        defaultTextPath = Application.dataPath + "/Resources/Texts/";
        if (PlayerPrefs.HasKey("isKorean") && PlayerPrefs.GetInt("isKorean") == 1)
        {
            AppSingleton.Instance.FirstTimeExecute = true;
            Language = Language.Kor;
        }
        else
        {
            AppSingleton.Instance.FirstTimeExecute = false;
            Language = Language.En;
        }
        // Unlike the base version, this reads CommonTextPath without an empty check.
        PC_Reader.Instance.ReadFile(defaultTextPath + "Tutorial/" + CommonTextPath);
        for (int i = 0; i < PC_Reader.Instance.resultListString.Count; i++)
        {
            string[] columns = PC_Reader.Instance.resultListString[i].Split(',');
            CommonCsvReaderDatas.Add(new CsvCommonReaderContent(columns[0], columns[1],
                columns[2].Replace('^', ','), columns[3].Replace('^', ','), columns[4])); // DB에 넣기
        }

        // TutorialBtn must have a Highlighting2DUI component, and it is highlighted only when
        // Korean was saved.
        if (AppSingleton.Instance.FirstTimeExecute)
        {
            TutorialBtn.GetComponent<Highlighting2DUI>().isHighlighting = true;
        }
    }
}
