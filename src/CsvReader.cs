/*
 * Base for line-based file parsers: ReadFile calls Init, then passes each trimmed UTF-8 line that
 * is neither blank nor starts with ';' to the subclass's GetItem. Any exception is written to the
 * console and makes ReadFile return false.
 */
using System;

public abstract class CsvReader
{

    private String _fileName = String.Empty;
    public String FileName { get { return _fileName; } }

    protected virtual void Init() { }

    protected abstract void GetItem(string line, int lineNumber);

    protected CsvReader() { }

    public bool ReadFile(String fileName_)
    {
        Init();

        // Stored before the file is opened, so Refresh retries the same name even after a failed
        // read.
        _fileName = fileName_;
        try
        {
            // Skipped lines are counted too, so GetItem receives the physical 1-based line number.
            int lineCnt = 1;
            string s = "";

            System.IO.StreamReader sr = new System.IO.StreamReader(fileName_, System.Text.Encoding.UTF8);

            using (sr)
            {
                do
                {
                    s = sr.ReadLine();
                    if (s != null) s = s.Trim();
                    if (string.IsNullOrEmpty(s) == false && s.Length > 0 && s[0] != ';')
                    {
                        GetItem(s, lineCnt);
                    }
                    lineCnt++;
                } while (s != null);
                sr.Close();
                return true;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("{0}\n", e.Message);

            return false;
        }
    }

    public void Refresh()
    {
        ReadFile(_fileName);
    }

}
