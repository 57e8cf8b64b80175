// Stand-in for the learning-management web server that the game's request objects (src/TorvaTec/VTModule)
// talk to. It keeps its members (members.csv beside its binaries) and the training records it is sent, in
// memory, and answers in the JSON shapes of the VTJson*Result types: result is "SUCCESS", or "FAIL" with a
// message. Set these URLs as the request objects' m_URL (form fields as the objects post them):
//   POST /member/login     contentsId, accessCode, loginId, loginPwd
//                          -> result, message, memberId, memberFg, lectureId, accessInfo
//   POST /member/info      memberId of kind Q or I   -> result, message,
//   POST /admin/info       memberId of any other kind   memberInfo { memberNm, memberPhone, memberEmail, statusNm, memberFgNm, lastLogin }
//   GET  /time             -> result, data { time }   (now, epoch milliseconds)
//   POST /training/insert  lectureId, contentsId, accessInfo, memberId, logstartDt, logtotalDt, training_value,
//                          obj001Cnt, obj002Cnt, ... -> result, message
//   POST /training/select  memberId -> result, message,
//                          data [ { memberId, lectureId, contentsId, accessInfo, logstartDt { time }, logtotalDt { time }, trainingValue } ]
// Usage: LmsServer [port]   (default 8080), serving http://127.0.0.1:<port>/ until Ctrl+C.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace LmsServer
{
    public sealed class Member
    {
        public string LoginId, LoginPwd, MemberId, MemberFg, MemberFgNm, MemberNm, MemberPhone, MemberEmail, StatusNm, LectureId, AccessCode;
        public string LastLogin = "-";
    }

    public sealed class TrainingRecord
    {
        public string MemberId, LectureId, ContentsId, AccessInfo;
        public long LogStart, LogTotal;
        public int TrainingValue;
        /// <summary>Interaction counts by field name (obj001Cnt, ...).</summary>
        public SortedDictionary<string, int> Counts = new SortedDictionary<string, int>();
    }

    public sealed class Server
    {
        readonly TcpListener m_listener;
        readonly object m_lock = new object();
        readonly List<Member> m_members;
        readonly List<TrainingRecord> m_records = new List<TrainingRecord>();
        readonly List<string> m_requests = new List<string>();
        int m_logins;

        /// <summary>Writes a line per request to the console.</summary>
        public bool Log;

        /// <summary>The port listened on (the free one chosen when started with port 0).</summary>
        public int Port { get { return ((IPEndPoint)m_listener.LocalEndpoint).Port; } }

        public string Url { get { return "http://127.0.0.1:" + Port + "/"; } }

        public List<Member> Members { get { lock (m_lock) return m_members.ToList(); } }

        public List<TrainingRecord> Records { get { lock (m_lock) return m_records.ToList(); } }

        /// <summary>"METHOD /path" of every request received, in order.</summary>
        public List<string> Requests { get { lock (m_lock) return m_requests.ToList(); } }

        Server(int port, string membersFile)
        {
            m_members = File.ReadAllLines(membersFile).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")).Select(l =>
            {
                string[] c = l.Split(',');
                return new Member { LoginId = c[0], LoginPwd = c[1], MemberId = c[2], MemberFg = c[3], MemberFgNm = c[4], MemberNm = c[5],
                    MemberPhone = c[6], MemberEmail = c[7], StatusNm = c[8], LectureId = c[9], AccessCode = c[10] };
            }).ToList();
            m_listener = new TcpListener(IPAddress.Loopback, port);
        }

        /// <summary>Starts serving on 127.0.0.1:port (0 picks a free port) with the members of membersFile
        /// (default: members.csv beside the binaries).</summary>
        public static Server Start(int port, string membersFile = null)
        {
            Server server = new Server(port, membersFile ?? Path.Combine(AppContext.BaseDirectory, "members.csv"));
            server.m_listener.Start();
            Task.Run(server.AcceptLoop);
            return server;
        }

        public void Stop() { m_listener.Stop(); }

        async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try { client = await m_listener.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(client));
            }
        }

        // One request per connection: read the head and Content-Length body, answer, close.
        void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    List<byte> data = new List<byte>();
                    byte[] buffer = new byte[8192];
                    string[] head = null;
                    int headEnd = -1, length = 0, n;
                    while (head == null || data.Count < headEnd + length)
                    {
                        if ((n = stream.Read(buffer, 0, buffer.Length)) <= 0) return;
                        data.AddRange(buffer.Take(n));
                        if (head == null && (headEnd = IndexOfHeadEnd(data)) >= 0)
                        {
                            head = Encoding.ASCII.GetString(data.Take(headEnd).ToArray()).Split("\r\n");
                            string len = head.Where(h => h.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)).Select(h => h.Substring(15).Trim()).FirstOrDefault();
                            length = len == null ? 0 : int.Parse(len);
                        }
                    }
                    string[] line = head[0].Split(' ');
                    string[] target = line[1].Split('?');
                    Dictionary<string, string> form = ParseForm(target.Length > 1 ? target[1] : "");
                    foreach (var kv in ParseForm(Encoding.UTF8.GetString(data.Skip(headEnd).Take(length).ToArray()))) form[kv.Key] = kv.Value;

                    object answer = Handle(line[0], target[0], form);
                    byte[] body = Encoding.UTF8.GetBytes(answer == null ? "Not Found" : JsonSerializer.Serialize(answer));
                    string reply = "HTTP/1.1 " + (answer == null ? "404 Not Found" : "200 OK") + "\r\nContent-Type: " + (answer == null ? "text/plain" : "application/json")
                        + "; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
                    stream.Write(Encoding.ASCII.GetBytes(reply));
                    stream.Write(body);
                }
                catch (Exception e) { Console.Error.WriteLine("LmsServer: " + e.Message); }
            }
        }

        static int IndexOfHeadEnd(List<byte> d)
        {
            for (int i = 3; i < d.Count; i++) if (d[i - 3] == '\r' && d[i - 2] == '\n' && d[i - 1] == '\r' && d[i] == '\n') return i + 1;
            return -1;
        }

        static Dictionary<string, string> ParseForm(string s)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (string pair in s.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                form[WebUtility.UrlDecode(eq < 0 ? pair : pair.Substring(0, eq))] = eq < 0 ? "" : WebUtility.UrlDecode(pair.Substring(eq + 1));
            }
            return form;
        }

        static object Fail(string message) { return new { result = "FAIL", message = message }; }

        static long Now() { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(); }

        /// <summary>The answer to a request; null for an unknown path (404).</summary>
        object Handle(string method, string path, Dictionary<string, string> form)
        {
            string id;
            form.TryGetValue("memberId", out id);
            lock (m_lock)
            {
                m_requests.Add(method + " " + path);
                if (Log) Console.WriteLine(method + " " + path + " " + string.Join("&", form.Where(kv => kv.Key != "loginPwd").Select(kv => kv.Key + "=" + kv.Value)));
                Member member = m_members.FirstOrDefault(m => m.MemberId == id);
                switch (path)
                {
                    case "/member/login":
                        return Login(form);
                    case "/member/info":
                    case "/admin/info":
                        if (member == null) return Fail("Unknown member ID.");
                        if ((member.MemberFg == "Q" || member.MemberFg == "I") != (path == "/member/info"))
                            return Fail(path == "/member/info" ? "Not a member: use the admin view." : "Not an admin: use the member view.");
                        return new { result = "SUCCESS", message = "", memberInfo = new { memberNm = member.MemberNm, memberPhone = member.MemberPhone,
                            memberEmail = member.MemberEmail, statusNm = member.StatusNm, memberFgNm = member.MemberFgNm, lastLogin = member.LastLogin } };
                    case "/time":
                        return new { result = "SUCCESS", data = new { time = Now() } };
                    case "/training/insert":
                        return Insert(form, member);
                    case "/training/select":
                        if (member == null) return new { result = "FAIL", message = "Unknown member ID.", data = new object[0] };
                        return new { result = "SUCCESS", message = "", data = m_records.Where(r => r.MemberId == id).Select(r => new { memberId = r.MemberId,
                            lectureId = r.LectureId, contentsId = r.ContentsId, accessInfo = r.AccessInfo, logstartDt = new { time = r.LogStart },
                            logtotalDt = new { time = r.LogTotal }, trainingValue = r.TrainingValue }).ToArray() };
                }
                return null;
            }
        }

        object Login(Dictionary<string, string> form)
        {
            string loginId, pwd, code, contents;
            form.TryGetValue("loginId", out loginId);
            form.TryGetValue("loginPwd", out pwd);
            form.TryGetValue("accessCode", out code);
            form.TryGetValue("contentsId", out contents);
            Member m = m_members.FirstOrDefault(x => x.LoginId == loginId);
            if (string.IsNullOrEmpty(loginId) || m == null) return Fail("Unknown member ID.");
            if (m.LoginPwd != pwd) return Fail("Wrong password.");
            if (!string.IsNullOrEmpty(code) && m.AccessCode != "" && code != m.AccessCode) return Fail("Wrong access code.");
            m.LastLogin = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return new { result = "SUCCESS", message = "", memberId = m.MemberId, memberFg = m.MemberFg, lectureId = m.LectureId,
                accessInfo = (++m_logins).ToString() };
        }

        object Insert(Dictionary<string, string> form, Member member)
        {
            if (member == null) return Fail("Unknown member ID.");
            TrainingRecord r = new TrainingRecord { MemberId = member.MemberId };
            string value;
            form.TryGetValue("lectureId", out r.LectureId);
            form.TryGetValue("contentsId", out r.ContentsId);
            form.TryGetValue("accessInfo", out r.AccessInfo);
            if (!form.TryGetValue("logstartDt", out value) || !long.TryParse(value, out r.LogStart)
                || !form.TryGetValue("logtotalDt", out value) || !long.TryParse(value, out r.LogTotal))
                return Fail("logstartDt and logtotalDt must be epoch milliseconds.");
            if (form.TryGetValue("training_value", out value) && !int.TryParse(value, out r.TrainingValue)) return Fail("Bad training_value.");
            foreach (var kv in form.Where(kv => kv.Key.StartsWith("obj") && kv.Key.EndsWith("Cnt")))
            {
                int count;
                if (!int.TryParse(kv.Value, out count)) return Fail("Bad " + kv.Key + ".");
                r.Counts[kv.Key] = count;
            }
            m_records.Add(r);
            return new { result = "SUCCESS", message = "" };
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            Server server = Server.Start(args.Length > 0 ? int.Parse(args[0]) : 8080);
            server.Log = true;
            Console.WriteLine("LMS stand-in listening on " + server.Url + " with " + server.Members.Count + " members (Ctrl+C stops)");
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
