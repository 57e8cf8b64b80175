/*
 * Singleton line reader on the [LevelManager] object: ReadFile loads a UTF-8 text file into
 * resultListString, one trimmed line per entry, skipping blank lines and lines that start with
 * ';'.
 */
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;

public class PC_Reader : MonoBehaviour
{

    public List<string> resultListString = new List<string>();
    private static PC_Reader _instance = null;

    public static PC_Reader Instance
    {
        get
        {
            // Looked up once and cached; if no [LevelManager] object exists, GameObject.Find
            // returns null and GetComponent throws.
            if (_instance == null)
            {
                GameObject obj = GameObject.Find("[LevelManager]");
                _instance = obj.GetComponent<PC_Reader>();
            }
            return _instance;
        }
    }
    string _fileName = string.Empty;

    public string FileName { get { return _fileName; } }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool ReadFile(string fileName_)
    {
        try
        {
            string str;
            StreamReader reader = new StreamReader(fileName_, Encoding.UTF8);
            // The list is cleared only after the file opens, so a missing file leaves the previous
            // contents, and a failure partway through leaves a partial list.
            resultListString.Clear();

            using (reader)
            {
                do
                {
                    str = reader.ReadLine();
                    if (str != null)
                    {
                        str = str.Trim();
                    }

                    // Example: the lines "  a ", "", "; note", "b" give ["a", "b"]. The null
                    // returned at end of file is skipped by the same test.
                    if (string.IsNullOrEmpty(str) || str.Length == 0 || str[0] == ';')
                    {
                    }
                    else
                    {
                        resultListString.Add(str);
                    }

                } while (str != null);
                reader.Close();
                return true;
            }
        }
        catch (Exception e)
        {
            // Any exception, such as a missing file or a bad path, is logged and reported as false
            // instead of being thrown.
            Debug.Log(e.Message);
            Console.WriteLine("{0}\n", e.Message);
            return false;
        }
    }
}
