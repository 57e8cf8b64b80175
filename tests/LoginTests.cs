/*
 * Drives the loading scenes and the login flow end to end. Each test builds its objects inactive
 * through Host, points the request objects at its own LmsServer, then runs frames until the scene
 * changes or the request manager has nothing pending. BuildLoginScene fills the shared fields
 * (panels, input fields, texts, API manager) that LogIn and the assertions use, so it must run
 * first. The server's Requests and Records logs last for the whole test even when the scene is
 * rebuilt, so the assertions can check the order of calls across several logins. The last test
 * drives WebHTTPRequestManager directly, with its own handler and a listener that never answers.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using TorvaTec.VTModule;
using TorvaTec.WebHTTP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The loading screen and the Login_PC scene against the LMS stand-in (a fresh server for each test).
public class LoginTests : System.IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own server with empty
    /// Requests and Records, and Dispose stops it afterwards.
    /// </summary>
    readonly LmsServer.Server server = LmsServer.Server.Start(0);
    public void Dispose() { server.Stop(); }

    GameObject loginPanel, confirmPanel;
    VTLogin login;
    VTConfirm confirm;
    VTTrainingData data;
    LoginAPIManager api;
    InputField id, pwd, code;
    Text loginText, greeting, confirmText;

    static string Scene { get { return SceneManager.GetActiveScene().name; } }
    /// <summary>
    /// True once no request is pending; Host.Until(Idle, n) runs frames until then, so anything
    /// asserted afterwards sees every answer already handled.
    /// </summary>
    static bool Idle() { return WebHTTPRequestManager.instance.IsRequestListEmpty(); }

    /// <summary>
    /// The new object is active at once, but under a parent made inactive by Host.Make its Awake
    /// and OnEnable wait until that parent is activated.
    /// </summary>
    static T Child<T>(string name, GameObject parent) where T : Component { return Host.Child(name, parent, typeof(T)).GetComponent<T>(); }

    /// <summary>
    /// The path is appended to server.Url with no separator, so "member/login" is logged by the
    /// server as "POST /member/login"; the object goes into the manager's field named by field.
    /// </summary>
    void Request<T>(GameObject manager, string field, string path, HTTPRequestMethod method, string name) where T : VTRequestObjectAbstract
    {
        var r = Child<T>(name, manager);
        Host.Set(r, "m_URL", server.Url + path);
        Host.Set(r, "m_requestMethod", method);
        Host.Set(r, "m_requestName", name);
        Host.Set(r, "m_timeOut", 5f);
        Host.Set(manager.GetComponent<VTRequestObjectManager>(), field, r);
    }

    // Login_PC: the request objects pointing at the server, both panels, the training data, the API manager.
    void BuildLoginScene()
    {
        // Reset empties the scene but not the server, so a second call within one test starts new
        // objects while server.Requests keeps the earlier calls.
        Host.Reset("Login_PC");
        // Every object is made inactive so that all serialized fields are set before any Awake or
        // OnEnable runs; they are switched on together below.
        var http = Host.Make("WebHTTPRequestManager", null, typeof(WebHTTPRequestManager));
        var requests = Host.Make("VTRequestObjectManager", null, typeof(VTRequestObjectManager));
        Request<VTLoginRequestObject>(requests, "m_memberLoginRequest", "member/login", HTTPRequestMethod.Post, "MemberLogin");
        Request<VTInfoViewRequestObject>(requests, "m_memberInfoViewRequest", "member/info", HTTPRequestMethod.Post, "MemberInfoView");
        Request<VTInfoViewRequestObject>(requests, "m_adminInfoViewRequest", "admin/info", HTTPRequestMethod.Post, "AdminInfoView");
        Request<VTServerTimeRequestObject>(requests, "m_serverTimeRequest", "time", HTTPRequestMethod.Get, "GetServerTime");
        Request<VTInsertTrainingDataRequestObject>(requests, "m_insertTrainingDataRequest", "training/insert", HTTPRequestMethod.Post, "InsertTrainingData");
        Request<VTSelectTrainingDataRequestObject>(requests, "m_selectTrainingDataRequest", "training/select", HTTPRequestMethod.Post, "SelectTrainingData");

        loginPanel = Host.Make("VTLogin", null, typeof(VTLogin));
        login = loginPanel.GetComponent<VTLogin>();
        Host.Set(login, "m_contentsID", "CHEM-LAB-PC");
        // The assignment inside the call keeps the InputField for LogIn to type into.
        Host.Set(login, "m_accessCodeField", code = Child<InputField>("AccessCode", loginPanel));
        Host.Set(login, "m_idField", id = Child<InputField>("ID", loginPanel));
        Host.Set(login, "m_passwordField", pwd = Child<InputField>("Password", loginPanel));
        Host.Set(login, "m_debugText", loginText = Child<Text>("DebugText", loginPanel));
        confirmPanel = Host.Make("VTConfirm", null, typeof(VTConfirm));
        confirm = confirmPanel.GetComponent<VTConfirm>();
        Host.Set(confirm, "m_greetingText", greeting = Child<Text>("GreetingText", confirmPanel));
        Host.Set(confirm, "m_debugText", confirmText = Child<Text>("DebugText", confirmPanel));

        var dataGo = Host.Make("VTTrainingData", null, typeof(VTTrainingData));
        data = dataGo.GetComponent<VTTrainingData>();
        var cam = Host.Make("Main Camera", null, typeof(Camera));
        var apiGo = Host.Make("LoginAPIManager", null, typeof(LoginAPIManager));
        api = apiGo.GetComponent<LoginAPIManager>();
        Host.Set(api, "m_login", login);
        Host.Set(api, "m_confirm", confirm);
        Host.Set(api, "m_trainingData", data);
        // EndTrainingInsertsTheRecordAndSelectsItBack expects three counters, obj001Cnt to
        // obj003Cnt, in the stored record.
        Host.Set(api, "maxInteraction", 3);
        api.m_Camera = cam;
        // The two panels are not in this list; the tests only read their activeSelf after a login.
        foreach (var go in new[] { http, requests, dataGo, cam, apiGo }) go.SetActive(true);
        // A tenth of a second of frames lets the activated components start before the first
        // login.
        Host.Frames(0.1f);
    }

    // Types the credentials, clicks login and runs frames until the login (and the view it starts) answered.
    void LogIn(string user, string password)
    {
        id.text = user;
        pwd.text = password;
        // The access code is the same for every login; only the id and password differ between
        // tests.
        code.text = "AC101";
        login.OnClickLoginButton();
        // Until returns false when five seconds pass first, so a stalled request fails the test
        // instead of hanging it.
        Assert.True(Host.Until(Idle, 5));
    }

    [Fact]
    public void LoadingScreenFillsItsBarThenLoadsLogin()
    {
        Host.Reset("Loading_PC");
        var go = Host.Make("LoadingManager", null, typeof(LoadingManager_PC));
        var pc = go.GetComponent<LoadingManager_PC>();
        pc.FilledImage = Host.Make("FilledImage", go, typeof(Image)).GetComponent<Image>();
        // With loadingTime 2, one second of frames should leave the bar about half full (1 / 2 =
        // 0.5), and the 0.45 to 0.55 range allows for frame steps; Until's 1.2 seconds bring the
        // total to 2.2, past the loading time.
        pc.loadingTime = 2f;
        go.SetActive(true);
        Host.Frames(1f);
        Assert.InRange(pc.FilledImage.fillAmount, 0.45f, 0.55f);
        Assert.Equal("Loading_PC", Scene);
        Assert.True(Host.Until(() => Scene == "Login_PC", 1.2f));

        Host.Reset("Loading");
        var vr = Host.Make("LoadingManager", null, typeof(LoadingManager));
        vr.GetComponent<LoadingManager>().loadingTime = 1f;
        vr.SetActive(true);
        // With loadingTime 1 the scene must still be Loading at 0.9 seconds and must switch to
        // Login within 0.3 more, by 1.2 seconds in all.
        Host.Frames(0.9f);
        Assert.Equal("Loading", Scene);
        Assert.True(Host.Until(() => Scene == "Login", 0.3f));
    }

    [Fact]
    public void LogInWrongPasswordStaysGoodOneReachesConfirm_ButtonsFollowLanguage()
    {
        BuildLoginScene();
        LogIn("trainee", "wrong");
        // A wrong password keeps the login panel up, keeps the confirm panel hidden and shows the
        // message in the login debug text.
        Assert.True(loginPanel.activeSelf);
        Assert.False(confirmPanel.activeSelf);
        Assert.Equal("Wrong password.", loginText.text);

        LogIn("trainee", "trainee123");
        Assert.False(loginPanel.activeSelf);
        Assert.True(confirmPanel.activeSelf);
        Assert.Equal("김민지님, 환영합니다!", greeting.text);
        // The expected date is the value the server itself stores for the trainee, so the test
        // does not depend on when it runs.
        Assert.Equal("마지막 접속일 : " + server.Members.First(m => m.LoginId == "trainee").LastLogin, confirmText.text);

        foreach (var korean in new[] { true, false })
        {
            Host.Reset("Login_PC");
            // Reset clears PlayerPrefs, so the language flag is set after it and before the
            // manager is activated.
            PlayerPrefs.SetInt("isKorean", korean ? 1 : 0);
            var ui = Host.Make("LoginUIManager", null, typeof(LoginUIManager), typeof(TextReader)).GetComponent<LoginUIManager>();
            ui.LoginButton = Host.Make("LoginButton", null, typeof(Image), typeof(Button));
            ui.StartButton = Host.Make("StartButton", null, typeof(Image), typeof(Button));
            ui.TR = ui.GetComponent<TextReader>();
            ui.gameObject.SetActive(true);
            Host.Frames(0.02f);
            string lang = korean ? "kr" : "eng";
            foreach (var b in new[] { ui.LoginButton, ui.StartButton })
            {
                // The names given to Make pick the expected prefix: for Korean the login button
                // should show Login_kr_normal and swap to Login_kr_over when highlighted.
                string kind = b.name == "LoginButton" ? "Login_" : "Start_";
                Assert.Equal(kind + lang + "_normal", b.GetComponent<Image>().sprite.name);
                Assert.Equal(kind + lang + "_over", b.GetComponent<Button>().spriteState.highlightedSprite.name);
            }
        }
    }

    [Fact]
    public void ConfirmAsksTheViewOfTheMembersKind_ViewButtonStartsContent()
    {
        BuildLoginScene();
        LogIn("instructor", "instructor123");
        Assert.Equal("이준호님, 환영합니다!", greeting.text);
        // Rebuilding gives a new scene against the same server, so the request log checked below
        // spans both logins.
        BuildLoginScene();
        LogIn("admin", "admin123");
        Assert.Equal("관리자님, 환영합니다!", greeting.text);
        // Only the prefix is checked, as the admin's stored date is not read from the server here.
        Assert.StartsWith("마지막 접속일 : 20", confirmText.text);
        // Each login is followed by the info view for its kind: the member view for the
        // instructor, the admin view for the admin.
        Assert.Equal(new[] { "POST /member/login", "POST /member/info", "POST /member/login", "POST /admin/info" }, server.Requests);

        confirm.OnClickViewButton();
        Assert.True(Host.Until(Idle, 5));
        Assert.False(loginPanel.activeSelf || confirmPanel.activeSelf);
        Assert.Equal("HomeMenu_PC", Scene);
        // Skip(4) drops the four login-time calls; the time and training-select requests may
        // finish in either order, so they are sorted ("GET" before "POST") before comparing.
        Assert.Equal(new[] { "GET /time", "POST /training/select" }, server.Requests.Skip(4).OrderBy(r => r));
        // The view button must also have left a start time in the training data.
        Assert.NotEqual(0L, Host.Get<SVirtualTrainingData>(data, "m_trainingData").startTime);
    }

    [Fact]
    public void EndTrainingInsertsTheRecordAndSelectsItBack()
    {
        BuildLoginScene();
        LogIn("trainee", "trainee123");
        confirm.OnClickViewButton();
        Assert.True(Host.Until(Idle, 5));
        // Read before EndTraining so the inserted record can be checked against it.
        long start = Host.Get<SVirtualTrainingData>(data, "m_trainingData").startTime;
        // Object 0 is counted twice and object 2 once, which gives obj001Cnt=2, obj002Cnt=0 and
        // obj003Cnt=1 below.
        api.ActiveObject(0);
        api.ActiveObject(0);
        api.ActiveObject(2);

        // Cleared so that the log search below sees only what EndTraining produces.
        Debug.ClearLogs();
        api.EndTraining();
        Assert.True(Host.Until(Idle, 5));
        // Exactly one record must have been inserted for the training.
        var r = Assert.Single(server.Records);
        Assert.Equal(new[] { "M0001", "LEC-101", "CHEM-LAB-PC", api.AccessInfo }, new[] { r.MemberId, r.LectureId, r.ContentsId, r.AccessInfo });
        Assert.Equal(start, r.LogStart);
        // LogTotal must lie between the start time and 60000 past it.
        Assert.InRange(r.LogTotal, start, start + 60000);
        Assert.Equal("obj001Cnt=2 obj002Cnt=0 obj003Cnt=1", string.Join(" ", r.Counts.Select(kv => kv.Key + "=" + kv.Value)));
        // The select comes last, after the insert, reading the record back.
        Assert.Equal("POST /training/select", server.Requests.Last());
        Assert.Contains(Debug.logs, l => l.StartsWith("< Select Training Data [ 0 ] >") && l.Contains("member_id : M0001"));
    }

    /// <summary>
    /// Turns each outcome into one string, "ok" or "fail" with the request name and the body or
    /// message, so the test can check them whatever order they arrive in.
    /// </summary>
    sealed class Handler : IHTTPRequestEvent
    {
        public readonly List<string> results = new List<string>();
        public void OnHTTPRequestSuccess(WebHTTPResponse r) { results.Add("ok " + r.RequestName + " " + r.DataAsString); }
        public void OnHTTPRequestFail(WebHTTPResponse r) { results.Add("fail " + r.RequestName + " " + r.ResultMessage); }
    }

    [Fact]
    public void RequestManagerRefusesAPendingName_TimeoutAndHttpErrorFail()
    {
        Host.Reset("Login_PC");
        Host.Make("WebHTTPRequestManager", null, typeof(WebHTTPRequestManager)).SetActive(true);
        var h = new Handler();
        Assert.True(new WebHTTPRequest(server.Url + "time", HTTPRequestMethod.Get, "Early", 5f, h).SendRequest());   // before the manager's Start
        Host.Frames(0.02f);
        var silent = new TcpListener(IPAddress.Loopback, 0);   // takes the connection, never answers
        silent.Start();
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
        string silentUrl = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/time";
        var post = new Dictionary<string, string>();
        Assert.True(new WebHTTPRequest(server.Url + "time", HTTPRequestMethod.Get, "Time", 5f, h).SendRequest());
        // The same name is refused while the first Time request is pending: SendRequest returns
        // false and logs the error checked below.
        Assert.False(new WebHTTPRequest(server.Url + "time", HTTPRequestMethod.Get, "Time", 5f, h).SendRequest());
        // A POST to a path the server does not serve, expected to fail with Web Load Error.
        Assert.True(new WebHTTPRequest(server.Url + "nowhere", HTTPRequestMethod.Post, "Missing", 5f, h, post).SendRequest());
        // A 0.2-second timeout against the silent listener, expected to fail with Time Out.
        Assert.True(new WebHTTPRequest(silentUrl, HTTPRequestMethod.Get, "Silent", 0.2f, h).SendRequest());
        // One second is enough for the 0.2-second timeout to expire and every answer to be
        // handled.
        Assert.True(Host.Until(Idle, 1));
        silent.Stop();

        // The four answers come in whatever order the network gives them.
        Assert.Equal(4, h.results.Count);
        Assert.Contains(h.results, s => s.StartsWith("ok Early {\"result\":\"SUCCESS\""));
        Assert.Contains(h.results, s => s.StartsWith("ok Time {\"result\":\"SUCCESS\""));
        Assert.Contains(h.results, s => s.StartsWith("fail Missing") && s.Contains("Web Load Error"));
        Assert.Contains(h.results, s => s.StartsWith("fail Silent") && s.Contains("Time Out"));
        Assert.Contains(Debug.errors, e => e.Contains("[ Time ] is already processing"));
        // Once the Silent request has failed, its name is free again, so the same name is
        // accepted.
        Assert.True(new WebHTTPRequest(silentUrl, HTTPRequestMethod.Get, "Silent", 0.2f, h).SendRequest());
    }
}
