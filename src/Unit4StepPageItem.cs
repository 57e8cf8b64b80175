/*
 * Data record for one page row, built by Unit4StepReader from a CSV line. Only the main key string
 * is reshaped on the way in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Unit4StepPageItem
{
	public int                    Index = 0;
	public float                  NextTime = 0.0f;
	public string                 NarrationFilenameFirst = String.Empty;
	/// <summary>
	/// Holds the second narration column after the reader splits it on '|'.
	/// </summary>
	public List<string>           NarrationFilenameSecond = null;
	public List<Unit4StepActionItem.Unit4StepAction>      Actions = null;
	public string[]               Mainkeys = null;
	public int                    CorrectNum = 0;
	public int						  InfoNum = 0;
	public string 					TCMSFaultCode = string.Empty;

	public Unit4StepPageItem(int index, float nextTime,
			string narrationFilenameFirst, List<string> narrationFilenameSecond,
			List<Unit4StepActionItem.Unit4StepAction> actions, string mainkey,
			int correctNum, int infoNum, string tcmsFaultCode
		)
	{
		this.Index = index;
		this.NextTime = nextTime;
		this.NarrationFilenameFirst = narrationFilenameFirst;
		this.NarrationFilenameSecond = narrationFilenameSecond;
		this.Actions = actions;
		// The main key is split on '|', so "A|B" gives {"A","B"}. Null or empty input leaves
		// Mainkeys null, and GetAllCauseMainKeys skips such pages.
		this.Mainkeys = string.IsNullOrEmpty(mainkey) ? null : mainkey.Split( new char[] { '|' } );
		this.CorrectNum = correctNum;
		this.InfoNum = infoNum;
		this.TCMSFaultCode = tcmsFaultCode;
	}	
}
