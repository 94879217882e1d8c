using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Launches the game through example's own scene code and drives it with console commands. The
/// scripts keep static state, so each launch clears it as a new process would.
/// </summary>
public static class Game
{
    public static StringWriter Out;

    /// <summary>Launches with the device's culture set to the given name (invariant by default).</summary>
    public static void Launch(bool keepPrefs = false, string culture = "")
    {
        CultureInfo.CurrentCulture = new CultureInfo(culture);
        foreach (Type type in typeof(UIManager).Assembly.GetTypes())
        {
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.FieldType == type && !field.IsLiteral && !field.IsInitOnly)
                {
                    field.SetValue(null, null);
                }
            }
        }
        UIManager.m_stack.Clear();
        PlayerLoop.Reset();
        if (!keepPrefs)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json"));
            PlayerPrefs.DeleteAll();
        }
        Out = new StringWriter();
        Console.SetOut(Out);
        Host.BuildScene();
    }

    /// <summary>Runs console commands and returns what they printed.</summary>
    public static string Run(params string[] commands)
    {
        return During(() =>
        {
            foreach (string command in commands)
            {
                Host.Execute(command);
            }
        });
    }

    /// <summary>Runs frames until the condition holds, for at most ten seconds.</summary>
    public static void WaitUntil(Func<bool> condition)
    {
        for (int frame = 0; frame < 300 && !condition(); frame++)
        {
            Run("wait 0.03");
        }
        Assert.True(condition());
    }

    /// <summary>What the action printed.</summary>
    public static string During(Action action)
    {
        int start = Out.GetStringBuilder().Length;
        action();
        return Out.ToString().Substring(start);
    }

    public static bool Shown(string path)
    {
        return Run("show " + path).Length > 0;
    }

    public static string TextOf(string path)
    {
        return Host.Find(path, 1).GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>A launch past the name entry and the first check-in, at the main menu.</summary>
    public static void LaunchAtMenu()
    {
        Launch();
        Run("type InputField Ann", "click okButton", "click signPanel/Bg/closeButton");
    }

    public static UIType Top { get { return UIManager.Instance.PeekUi().type; } }
}
