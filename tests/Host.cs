// Plays the host's part in the tests: builds a scene's objects inactive, sets their serialized fields
// by reflection as the scene would, and reads private state back.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
    const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

    /// <summary>An empty scene named sceneName: every object, input, time and PlayerPrefs cleared.</summary>
    public static void Reset(string sceneName)
    {
        PlayerLoop.Reset(sceneName);
    }

    /// <summary>An inactive GameObject (under parent if given) with the components, ready to have its fields set.</summary>
    public static GameObject Make(string name, GameObject parent = null, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>An active GameObject under parent with the components (Awake and OnEnable run now if the parent is active).</summary>
    public static GameObject Child(string name, GameObject parent, params Type[] components)
    {
        var go = Make(name, parent, components);
        go.SetActive(true);
        return go;
    }

    /// <summary>The scenario save files of a fresh user, with theory scenario theoryDone (1-based; 0 for none) marked done.</summary>
    public static void ResetSaves(int theoryDone = 0)
    {
        for (int i = 0; i < 8; i++) { ScenarioPrefManager.TheoryScenarioFinishSave[i] = i + 1 == theoryDone ? 1 : 0; ScenarioPrefManager.PracticeScenarioFinishSave[i] = 0; }
        ScenarioPrefManager.WriteScenarioSave();
    }

    /// <summary>Line n (1-based) of the Theory or Practice save file of the test user.</summary>
    public static string SaveLine(string kind, int n)
    {
        return File.ReadAllLines(Application.dataPath + "/Resources/Texts/ScenarioSave/tempID_" + kind + ".txt")[n - 1];
    }

    public static T Add<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    static MemberInfo Find(Type t, string name)
    {
        for (; t != null; t = t.BaseType)
        {
            var f = t.GetField(name, All | BindingFlags.DeclaredOnly);
            if (f != null) return f;
            var p = t.GetProperty(name, All | BindingFlags.DeclaredOnly);
            if (p != null) return p;
        }
        throw new MissingMemberException(name);
    }

    /// <summary>Sets a field (any access, base classes included) as the inspector would.</summary>
    public static void Set(object target, string name, object value)
    {
        var m = Find(target as Type ?? target.GetType(), name);
        var obj = target is Type ? null : target;
        if (m is FieldInfo f) f.SetValue(obj, value); else ((PropertyInfo)m).SetValue(obj, value);
    }

    public static T Get<T>(object target, string name)
    {
        var m = Find(target as Type ?? target.GetType(), name);
        var obj = target is Type ? null : target;
        return (T)(m is FieldInfo f ? f.GetValue(obj) : ((PropertyInfo)m).GetValue(obj));
    }

    public static void Frames(float seconds) { PlayerLoop.Run(seconds); }

    public static bool Until(Func<bool> condition, float maxSeconds = 30f) { return PlayerLoop.RunUntil(condition, maxSeconds); }
}
