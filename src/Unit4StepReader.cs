/*
 * Parses a sectioned CSV fault file into fault data and pages. GetItem acts as a small state
 * machine: a line starting with '#' picks the current section, and some of these headers carry a
 * value after '='. Every other line is split on commas and read as a row of the current section.
 * Page rows become Unit4StepPageItem objects grouped under the key from the latest #PAGE header,
 * and the public getters read and flatten those groups afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// Please refer the "4_Step.csv" 
public class Unit4StepPageList : List<Unit4StepPageItem>
{
}

public class Unit4StepReader : CsvReader
{
	private enum CVSBLOCK
	{
		Unkown,
		Action,
		FaultCode,
		FaultLevel,
		Sympton,
		Cause,
		FailCause,
		Correct,
		Page,
	}

	/// <summary>
	/// Holds the current section. Rows under Unkown, FaultCode, FaultLevel or Sympton match no
	/// switch case and are ignored.
	/// </summary>
	private CVSBLOCK parseBlock;

	private List<Unit4StepActionItem> _actions = new List<Unit4StepActionItem>();
	private string _faultCode = string.Empty;
	private string _faultLevel = string.Empty;
	private string _sympton = string.Empty;
	private List<string> _Causes = new List<string>();
	private List<string> _FailCauses = new List<string>();
	private List<string> _Corrects = new List<string>();
	/// <summary>
	/// Page groups keyed by the text after '=' in #PAGE. Each row is appended to the group of the
	/// latest header.
	/// </summary>
	private Dictionary<string, Unit4StepPageList> _PageBlock = new Dictionary<string, Unit4StepPageList>();
	private string _pageBlockIndex = string.Empty;

	public int PageCount			{ get { return _PageBlock.Count; } }
	public string FailtCode			{ get { return _faultCode; } }
	public string FailtLevel		{ get { return _faultLevel; } }
	public string Sympton			{ get { return _sympton; } }
	public int CauseCount			{ get { return _Causes.Count; } }
	public string GetCause(int index)
	{
		string result = string.Empty;

		// An index at or past the count returns an empty string instead of throwing.
		if (this.CauseCount > index)
		{
			result = _Causes[index];
		}

		return result;
	}

	public int CorrectCount			{ get { return _Corrects.Count; } }
	public string GetCorrect(int index)
	{
		string result = string.Empty;

		if (this.CorrectCount > index)
		{
			result = _Corrects[index];
		}

		return result;
	}

	
	public string GetPageBlockKey(int index)
	{
		string result = string.Empty;

		if (index >= 0 && index < _PageBlock.Keys.Count)
		{
			// The keys are copied out and indexed in the dictionary's own enumeration order, so
			// index n is the n-th group in that order, not a page number.
			string[] keys = new string[_PageBlock.Keys.Count];
			_PageBlock.Keys.CopyTo(keys, 0);
			result = keys[index];
		}

		return result;
	}

	public bool GetPageBlock(int index, ref Unit4StepPageList block)
	{
		bool result = false;

		string key = this.GetPageBlockKey(index);
		// When no group matches the key, block is left untouched and false is returned.
		if (_PageBlock.ContainsKey(key))
		{
			block = _PageBlock[key];
			result = true;
		}

		return result;
	}

	public void GetConnectionPageBlock(out List<Unit4StepPageItem> _blocks)
	{
		_blocks = new List<Unit4StepPageItem>();

		foreach(var item in _PageBlock)
		{
			foreach(var block in item.Value)
			{
				// A page is added once per CON in its action list, so actions CON|CS|CON add the
				// same page twice.
				for(int j=0;j<block.Actions.Count;j++)
				{
					if(block.Actions[j] == Unit4StepActionItem.Unit4StepAction.CON)
					{
						_blocks.Add(block);
					}
				}
			}
		}
	}

	public void GetTestPageBlock(out List<Unit4StepPageItem> _blocks)
	{
		_blocks = new List<Unit4StepPageItem>();

		foreach(var item in _PageBlock)
		{
			foreach(var block in item.Value)
			{
				_blocks.Add(block);
			}
		}
	}

	public string[] GetAllCauseMainKeys()
	{
		List<string> keys = new List<string>();

		foreach (var item in _PageBlock)
		{
			foreach (var block in item.Value)
			{
				if (block.Mainkeys != null)
				{
					foreach (var key in block.Mainkeys)
					{
						if (string.IsNullOrEmpty(key) == false)
						{
							keys.Add(key);
						}
					}
				}
			}
		}

		return keys.ToArray();
	}

	protected override void GetItem(string line, int lineNumber)
	{
		string[] datas = null;
		line = line.Trim();

		try
		{
			// The checks run in order and use Contains, so the first header name found anywhere in
			// the line wins. A '#' line that matches nothing keeps the previous section.
			if(line[0] == '#')
			{
				if (line.Contains("#ACTION"))
				{
					parseBlock = CVSBLOCK.Action;
				}
				else if (line.Contains("#FAULTCODE"))
				{
					parseBlock = CVSBLOCK.FaultCode;

					// Only the text between the first and second '=' is kept, so "#FAULTCODE =
					// A=B" gives "A".
					datas = line.Split(new char[] { '=' });
					if (datas.Length >= 2)
					{
						_faultCode = datas[1].Trim();
					}
					else
					{
						Debug.LogError(" #FAULTCODE must have '= string index' " + line);
					}
				}
				else if (line.Contains("#FAULTLEVEL"))
				{
					parseBlock = CVSBLOCK.FaultLevel;

					datas = line.Split(new char[] { '=' });
					if (datas.Length >= 2)
					{
						_faultLevel = datas[1].Trim();
					}
					else
					{
						Debug.LogError(" #FAULTLEVEL must have '= string index' " + line);
					}
				}
				else if (line.Contains("#SYMPTON"))
				{
					parseBlock = CVSBLOCK.Sympton;

					datas = line.Split(new char[] { '=' });
					if (datas.Length < 2)
					{
						Debug.LogError(" #SYMPTON must have '= string index' " + line);
					}
					else
					{
						_sympton = datas[1].Trim();
					}
				}
				else if (line.Contains("#CORRECT"))
				{
					parseBlock = CVSBLOCK.Correct;
				}
				else if (line.Contains("#CAUSE"))
				{
					parseBlock = CVSBLOCK.Cause;
				}
				else if (line.Contains("#FAILCAUSE"))
				{
					parseBlock = CVSBLOCK.FailCause;
				}
				else if (line.Contains("#PAGE"))
				{
					parseBlock = CVSBLOCK.Page;

					datas = line.Split(new char[] { '=' });
					if (datas.Length >= 2)
					{
						// This value is not trimmed, so "#PAGE = 1" stores the key " 1" with its
						// leading space.
						_pageBlockIndex = datas[1];
					}
					else
					{
						Debug.LogError(" #PAGE must have '= string index' " + line);
					}
				}
			}
			else
			{
				datas = line.Split(new char[] { ',' });

				switch (parseBlock)
				{
				case CVSBLOCK.Action:
					// Action rows need an index, an action name and a button name. Enum.Parse
					// throws on an unknown name, and the catch below logs it.
					if (datas.Length >= 3)
					{
						_actions.Add(new Unit4StepActionItem(Convert.ToInt32(datas[0].Trim()),
								(Unit4StepActionItem.Unit4StepAction)Enum.Parse(typeof(Unit4StepActionItem.Unit4StepAction), datas[1].Trim()),
								datas[2].Trim()));
					}
					break;

				case CVSBLOCK.Cause:
					if (datas.Length >= 2)
					{
						_Causes.Add(datas[1].Trim());
					}
					break;

				case CVSBLOCK.FailCause:
					if (datas.Length >= 2)
					{
						_FailCauses.Add(datas[1].Trim());
					}
					break;

				case CVSBLOCK.Correct:
					if (datas.Length >= 2)
					{
						_Corrects.Add(datas[1].Trim());
					}
					break;

				case CVSBLOCK.Page:
					// A page row needs nine columns. The ninth, after the info number, becomes the
					// TCMS fault code, and any extra columns are ignored.
					if (datas.Length >= 9)
					{
						int n = 0;
						//#PAGE, Index, NextMinTime, NarrationFilename-First, NarrationFilename-Second, Action, MajorKey, CorrectNum, InfoNum 

						Unit4StepPageItem item
							= new Unit4StepPageItem(Convert.ToInt32(datas[n++].Trim()), float.Parse(datas[n++].Trim()),
								datas[n++].Trim(), datas[n++].Trim().Split(new char[] { '|' }).ToList<string>(),
								SetStepActions(datas[n++].Trim()), datas[n++].Trim(),
								Convert.ToInt32(datas[n++].Trim()), Convert.ToInt32(datas[n++].Trim()),
								datas[n++].Trim()
							);

						if (_PageBlock.ContainsKey(_pageBlockIndex) == false)
						{
							// The first row after a new #PAGE header creates that header's group.
							_PageBlock[_pageBlockIndex] = new Unit4StepPageList();
						}

						var block = _PageBlock[_pageBlockIndex];
						if (block != null)
						{
							block.Add(item);
						}
						else
						{
							Debug.Log("Block is Empty :" + line);
						}
					}
					else
					{
                        Debug.LogError("Unit4 Step Reader Page Columm is less '" + 9 + "' [ " + lineNumber + " ] : " + line);
					}
					break;
				}
			}
		}
		catch (Exception e)
		{
			// A bad number or action name drops only this line, and parsing goes on with the next
			// one.
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// Turns a '|' list of action names into enum values, so "CON | CS" gives [CON, CS]. An empty
	/// or unknown name throws.
	/// </summary>
	public List<Unit4StepActionItem.Unit4StepAction> SetStepActions(string _Actions)
	{
		string[] str_actions = _Actions.Split(new char[] { '|' });
		List<Unit4StepActionItem.Unit4StepAction> actions = new List<Unit4StepActionItem.Unit4StepAction>();

		for ( int j = 0; j < str_actions.Length; j++)
		{
			actions.Add((Unit4StepActionItem.Unit4StepAction)Enum.Parse(typeof(Unit4StepActionItem.Unit4StepAction), str_actions[j].Trim()));
		}

		return actions;
	}

}
