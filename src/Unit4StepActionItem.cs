using System;
using UnityEngine;

public class Unit4StepActionItem
{
	/// <summary>
	/// Names must match the CSV text exactly, since the reader converts them with Enum.Parse;
	/// reordering changes the integer values.
	/// </summary>
	public enum Unit4StepAction
	{
		NO = 0,		// Narration OFF
		CS,			// COMPLETE STEP
		RP,			// REPEAT PROCEDURE
		CG,			// CONTINUE GETTING INFORMATION
		RR,			// REPEAT RESPONSE
		CP,			// COMPLETE PROCEDURE
		AP,			// ABORT PROCEDURE
		RST,		// RESET

		RAU,		// RESET ALL UNIT
		TOU,		// TURN OFF UNIT
		CON,		// CONNECTION
		UOR,		// UNIT OR RESIST $(TEST)
		AL,			// ALARM $(LED_RST_BTN)
		UPG,		// UNIT POWER GAGE  $(C23v)
		CC,

		CRR,
		CL,			// Connect LED
		CR,			// Connect Resist
		RB,			// Remove Battery
		REP,		// ReverseEquipmentPolarity
		RS,			// Remove Seal
		CI,

		WW,			// wait wire
		AD,			// Auxilary	Device
		CF,			// Insert Coin, Choose Functions, Flip Switches
		IS,			// Insure Check and Use Breaker

		RC,			// Refer to Connection
		OP,			// Open Panel
		CT,
	}

	/// <summary>
	/// Index is the number in the first column of an #ACTION row.
	/// </summary>
	public int Index = 0;
	public Unit4StepActionItem.Unit4StepAction Action;
	public String ButtonName;

	public Unit4StepActionItem(int index, Unit4StepActionItem.Unit4StepAction action, String buttonName)
	{
		this.Index = index;
		this.Action = action;
		this.ButtonName = buttonName;
	}
}
