/*
 * Unity component that loads a text file as a list of lines: ReadFile opens it as UTF-8, empties
 * resultListString and appends each trimmed line that is not blank and does not start with ';'.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class TextReader : MonoBehaviour {

	private String _fileName = String.Empty;
	public String FileName { get { return _fileName; } }

	public string defaultTextPath;

	public List<string> resultListString = new List<string> ();

	// Use this for initialization
	void Start () {
		defaultTextPath = Application.dataPath + "/Texts/";
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public bool ReadFile(String fileName_)
	{
		try
		{
			string s = "";

			StreamReader sr = new System.IO.StreamReader(fileName_, System.Text.Encoding.UTF8);

			// This runs only after the stream has opened, so a missing file leaves the previous
			// lines in place.
			resultListString.Clear ();

			using (sr)
			{
				do
				{
					s = sr.ReadLine();
					if (s != null) s = s.Trim();
					if (string.IsNullOrEmpty(s) == false && s.Length > 0 && s[0] != ';')
					{
						resultListString.Add (s);
					}
				} while (s != null);
				sr.Close();
				return true;
			}
		}
		catch (Exception e)
		{
			Debug.Log (e.Message);
			Console.WriteLine("{0}\n", e.Message);

			return false;
		}
	}
}
