/*
 * Serializable pair of Korean and English display names for one object.
 */
using UnityEngine;

[System.Serializable]
public struct ObjectName
{
    public string KR_Name;
    public string EN_Name;

    public ObjectName(string kr_name, string en_name)
    {
        this.KR_Name = kr_name;
        this.EN_Name = en_name;
    }
}
