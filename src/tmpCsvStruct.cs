/*
 * Builds typed row structs from CSV cell strings. Enum columns are parsed by exact member name,
 * vectors arrive as three '|'-separated numbers, and number columns go through int.Parse or
 * float.Parse. A malformed cell throws from the parse call inside the constructor.
 */
using System;
using UnityEngine;

[Serializable]
public struct CsvReaderContent
{
    public string Number;
    public Frame Frame;
    public string Text;
    public string En_Text;
    public string Content;
    public ArrowDirection arrowDirection;
    public Vector3 arrowPostion;

    public CsvReaderContent(string number, string frame, string text, string en_text, string content, string arrowdir, string arrowpos)
    {
        Number = number;
        Frame = (Frame)Enum.Parse(typeof(Frame), frame);
        Text = text;
        En_Text = en_text;
        Content = content;
        // An empty direction cell becomes ArrowDirection.NONE instead of a parse error.
        arrowDirection = !string.IsNullOrEmpty(arrowdir) ? (ArrowDirection)Enum.Parse(typeof(ArrowDirection), arrowdir) : ArrowDirection.NONE;

        // "1|2.5|0" gives (1, 2.5, 0) and an empty cell gives the zero vector; a cell with fewer
        // than three parts throws.
        if (!string.IsNullOrEmpty(arrowpos))
        {
            var tmpPosition = arrowpos.Split('|');
            arrowPostion = new Vector3(float.Parse(tmpPosition[0]), float.Parse(tmpPosition[1]), float.Parse(tmpPosition[2]));
        }
        else
        {
            arrowPostion = new Vector3(0f, 0f, 0f);
        }
    }
}

[Serializable]
public struct CsvCommonReaderContent
{
    public Level Level;
    public Frame Frame;
    public string Text;
    public string En_Text;
    public TopButtonFunc Content;


    public CsvCommonReaderContent(string _level, string frame, string text, string en_text, string content)
    {
        // All three enum cells must match a member name exactly, because Enum.Parse without the
        // ignoreCase argument is case-sensitive.
        Level = (Level)Enum.Parse(typeof(Level), _level);
        Frame = (Frame)Enum.Parse(typeof(Frame), frame);
        Text = text;
        En_Text = en_text;
        Content = (TopButtonFunc)Enum.Parse(typeof(TopButtonFunc), content);
    }
}

[Serializable]
public struct CsvQuestContent
{
    public int? Number;
    public string TargetObjectName;
    public Content_Action Content_Action;
    public Vector3 Postion;
    public Quaternion Rotation;
    public bool IsHighlight;

    public CsvQuestContent(string number, string targetObjectName, string content_Action, string postion, string rotation, string isHighlight)
    {
        Number = int.Parse(number);
        TargetObjectName = targetObjectName;
        Content_Action = (Content_Action)Enum.Parse(typeof(Content_Action), content_Action);

        var Arr1 = postion.Split('|');
        Postion = new Vector3(float.Parse(Arr1[0]), float.Parse(Arr1[1]), float.Parse(Arr1[2]));

        var Arr2 = rotation.Split('|');
        // Rotation cells are Euler angles in degrees, so "0|90|0" turns 90 degrees around Y.
        Rotation = Quaternion.Euler(float.Parse(Arr2[0]), float.Parse(Arr2[1]), float.Parse(Arr2[2]));

        // Only the exact text "TRUE" sets the flag; "true" or "1" both give false.
        IsHighlight = isHighlight == "TRUE" ? true : false;
    }
}

[Serializable]
public struct CsvObjectDataContent
{
    public int Number;
    public string TargetObjectName;
    public string KR_name;
    public string EN_name;

    public CsvObjectDataContent(string number, string targetObjectName, string kr_name, string en_name)
    {
        // A non-numeric number cell throws here.
        Number = int.Parse(number);
        TargetObjectName = targetObjectName;
        KR_name = kr_name;
        EN_name = en_name;
    }
}
