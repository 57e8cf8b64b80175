/*
 * Plain data record filled by the constructor in one step. It describes an entry by key, group,
 * position and target object, plus an optional jump to a group, a page or back, and a display
 * name.
 */
using System;

public class Unit4StepLayerItem
{
	public enum Jumptype
	{
		NONE = 0,
		GROUP,
		PAGE,
		BACK,
	}

	public String Key = String.Empty;
	public String TargetObjName = String.Empty;
	public int Group = 0;
	public int FocusIdx = 0;
	public float XPos = 0.0f;
	public float YPos = 0.0f;
	public Jumptype JmpType = Jumptype.NONE;
	public int JmpGroupIndex = 0;
	/// <summary>
	/// Defaults to -1, unlike the other numeric fields that default to 0. The constructor
	/// overwrites it in every case.
	/// </summary>
	public int JmpIndex = -1;
	public string DisplayName = String.Empty;

	public Unit4StepLayerItem(string key, int group, int focusIdx, float xpos, float ypos,
			string targetObjName, Jumptype jmpType, int jmpGroupIndex, int jmpIndex,
			string displayName
		)
	{
		this.Key = key;
		this.Group = group;
		this.FocusIdx = focusIdx;
		this.XPos = xpos;
		this.YPos = ypos;
		this.TargetObjName = targetObjName;
		this.JmpType = jmpType;
		this.JmpGroupIndex = jmpGroupIndex;
		this.JmpIndex = jmpIndex;
		this.DisplayName = displayName;
	}
}
