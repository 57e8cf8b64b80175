// The start example: plays the host's part for the Login_PC scene against the learning-management server
// (stubs/LmsServer). Usage: Start <server url> <login id> <password> <access code>
using System;
using System.Reflection;
using TorvaTec.VTModule;
using TorvaTec.WebHTTP;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    const BindingFlags Fields = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

    // The inspector's part: sets a serialized field, declared on the type or a base class.
    static void Set(object target, string name, object value)
    {
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(name, Fields | BindingFlags.DeclaredOnly);
            // The first type in the chain that declares the name wins, so a field redeclared on a
            // subclass is set there and not on its base.
            if (f != null) { f.SetValue(target, value); return; }
        }
        // A misspelled or renamed field stops the run here, instead of leaving the component with
        // its default value and failing later in a less obvious place.
        throw new MissingFieldException(name);
    }

    static GameObject Make(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        // Passing false keeps the child's local transform instead of its world position.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// The child is set active itself, but it stays inactive in the hierarchy until its parent is
    /// activated, so it still wakes only with its parent.
    /// </summary>
    static T Child<T>(string name, GameObject parent) where T : Component
    {
        GameObject go = Make(name, parent);
        go.SetActive(true);
        return go.AddComponent<T>();
    }

    static void Request<T>(GameObject manager, string field, string url, HTTPRequestMethod method, string name) where T : VTRequestObjectAbstract
    {
        T request = Child<T>(name, manager);
        Set(request, "m_URL", url);
        Set(request, "m_requestMethod", method);
        Set(request, "m_requestName", name);
        Set(request, "m_timeOut", 10f);
        Set(manager.GetComponent<VTRequestObjectManager>(), field, request);
    }

    public static int Main(string[] args)
    {
        // Exit codes: 2 is a usage error, 1 is a failed login or a missing start time, and 0 is
        // success.
        if (args.Length < 4)
        {
            Console.WriteLine("Usage: Start <server url> <login id> <password> <access code>");
            return 2;
        }
        string url = args[0].TrimEnd('/');
        Debug.echo = false;
        PlayerLoop.Reset("Login_PC");

        // The scene's objects, built inactive, their fields set as the scene sets them.
        GameObject http = Make("WebHTTPRequestManager");
        http.AddComponent<WebHTTPRequestManager>();
        GameObject requests = Make("VTRequestObjectManager");
        requests.AddComponent<VTRequestObjectManager>();
        Request<VTLoginRequestObject>(requests, "m_memberLoginRequest", url + "/member/login", HTTPRequestMethod.Post, "MemberLogin");
        // Member and admin login post to the same path; only the field and the request name
        // differ.
        Request<VTLoginRequestObject>(requests, "m_adminLoginRequest", url + "/member/login", HTTPRequestMethod.Post, "AdminLogin");
        Request<VTInfoViewRequestObject>(requests, "m_memberInfoViewRequest", url + "/member/info", HTTPRequestMethod.Post, "MemberInfoView");
        Request<VTInfoViewRequestObject>(requests, "m_adminInfoViewRequest", url + "/admin/info", HTTPRequestMethod.Post, "AdminInfoView");
        Request<VTServerTimeRequestObject>(requests, "m_serverTimeRequest", url + "/time", HTTPRequestMethod.Get, "GetServerTime");
        Request<VTInsertTrainingDataRequestObject>(requests, "m_insertTrainingDataRequest", url + "/training/insert", HTTPRequestMethod.Post, "InsertTrainingData");
        Request<VTSelectTrainingDataRequestObject>(requests, "m_selectTrainingDataRequest", url + "/training/select", HTTPRequestMethod.Post, "SelectTrainingData");

        GameObject loginPanel = Make("VTLogin");
        VTLogin login = loginPanel.AddComponent<VTLogin>();
        InputField accessCode = Child<InputField>("AccessCode", loginPanel), id = Child<InputField>("ID", loginPanel), password = Child<InputField>("Password", loginPanel);
        Text loginText = Child<Text>("DebugText", loginPanel);
        Set(login, "m_contentsID", "CHEM-LAB-PC");
        Set(login, "m_accessCodeField", accessCode);
        Set(login, "m_idField", id);
        Set(login, "m_passwordField", password);
        Set(login, "m_debugText", loginText);

        GameObject confirmPanel = Make("VTConfirm");
        VTConfirm confirm = confirmPanel.AddComponent<VTConfirm>();
        Text greeting = Child<Text>("GreetingText", confirmPanel), confirmText = Child<Text>("DebugText", confirmPanel);
        Set(confirm, "m_greetingText", greeting);
        Set(confirm, "m_debugText", confirmText);

        GameObject data = Make("VTTrainingData");
        VTTrainingData trainingData = data.AddComponent<VTTrainingData>();
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>();

        GameObject apiObject = Make("LoginAPIManager");
        LoginAPIManager api = apiObject.AddComponent<LoginAPIManager>();
        Set(api, "m_login", login);
        Set(api, "m_confirm", confirm);
        Set(api, "m_trainingData", trainingData);
        Set(api, "maxInteraction", 10);
        // m_Camera is public, so it is assigned directly without reflection.
        api.m_Camera = camera;

        // The login and confirm panels are left out of this list and stay inactive here; the
        // confirm panel's activeSelf later tells whether the login answer arrived.
        foreach (GameObject go in new[] { http, requests, data, camera, apiObject }) go.SetActive(true);
        PlayerLoop.Run(0.1f);

        // The user types and clicks login; the confirm panel shows when the member view answers.
        id.text = args[1];
        password.text = args[2];
        accessCode.text = args[3];
        login.OnClickLoginButton();
        // A confirm text that still starts with "Request" counts as an unanswered request, so the
        // wait goes on; a false result is reported as a failed login.
        if (!PlayerLoop.RunUntil(() => confirmPanel.activeSelf && !confirmText.text.StartsWith("Request"), 15f))
        {
            // The confirm panel's text is appended only when that panel was shown, which tells a
            // login failure apart from a later info-view failure.
            Console.WriteLine("Login failed: " + loginText.text + (confirmPanel.activeSelf ? " / " + confirmText.text : ""));
            return 1;
        }
        Console.WriteLine("Confirm panel: " + greeting.text + " | " + confirmText.text);

        // The view button starts the content: HomeMenu_PC loads and the training start time arrives.
        confirm.OnClickViewButton();
        // The record is a private struct field, so GetValue returns a boxed copy; it is read again
        // on each check to see new values.
        FieldInfo record = typeof(VTTrainingData).GetField("m_trainingData", Fields);
        PlayerLoop.RunUntil(() => ((SVirtualTrainingData)record.GetValue(trainingData)).startTime != 0, 15f);
        long start = ((SVirtualTrainingData)record.GetValue(trainingData)).startTime;
        Console.WriteLine("Scene loading: " + SceneManager.GetActiveScene().name);
        // startTime is read as epoch milliseconds and printed in local time, followed by the raw
        // number.
        Console.WriteLine("Training start time: " + (start == 0 ? "not received" : DateTimeOffset.FromUnixTimeMilliseconds(start).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss") + " (" + start + ")"));
        return start == 0 ? 1 : 0;
    }
}
