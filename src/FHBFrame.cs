/*
 * Holds a Korean and English message pair, and a frame whose Init skips the base text setup and
 * instead parses the scene's CSV rows into answer page numbers and message pairs. Its
 * ButtonImageChange is empty, so the header image is left as it is.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using Lean;
using Lean.Touch;

/// <summary>
/// Filled from a "Korean|English" CSV cell: the part before the first bar goes to KR and the next
/// part to EN.
/// </summary>
[Serializable]
public struct MSDS_Waring_String
{
    public string KR;
    public string EN;
    public MSDS_Waring_String(string kr, string en)
    {
        KR = kr;
        EN = en;
    }
}

public class FHBFrame : DefaultFrame
{
    public List<int> CorrectPageNum = new List<int>();
    public List<MSDS_Waring_String> Msds_waring_strings = new List<MSDS_Waring_String>();   

    protected override void ButtonImageChange()
    {
    }

    public override void Init(CsvReaderContent csvReaderContent)
    {
        LoadText();
    }

    public virtual void LoadText()
    {
        // Both lists are cleared first, so repeated Init calls do not append duplicates; with
        // empty ScenData they stay empty.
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
                        foreach (string a in Temp_String)
                        {
                            // Page numbers in the CSV count from 1 and are stored from 0, so "3,5"
                            // becomes 2 and 4. A non-numeric entry makes int.Parse throw
                            // FormatException.
                            CorrectPageNum.Add(int.Parse(a) - 1);
                        }
                        break;
                    
                    case 1: // 올바른 대처 출력 텍스트.
                        string[] ContentSplit = CsvString[i].Split('|');
                        // A cell without a '|' has no second part, and ContentSplit[1] then throws
                        // IndexOutOfRangeException. Rows after index 2 are ignored.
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
}
