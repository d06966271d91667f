using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Typed commands: frames N, mouse down|up, key NAME, call TYPE METHOD, show, quit.
public static class Commands
{
    // A launch on a width x height screen, with the saved values kept in prefsFile when one is named.
    public static void Start(int width = 1280, int height = 800, string prefsFile = null)
    {
        ResetStatics();
        Host.Reset();
        Screen.width = width;
        Screen.height = height;
        if (prefsFile != null)
            PlayerPrefs.UseFile(prefsFile);
        Host.AddScene("Home", Scenes.Home);
        Host.AddScene("GamePlay", Scenes.GamePlay);
        Host.Load("Home");
    }

    public static bool Execute(string line)
    {
        string[] w = (line ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0)
            return !Host.QuitRequested;
        switch (w[0])
        {
            case "frames" when w.Length == 2 && int.TryParse(w[1], out int n) && n >= 0:
                Host.Step(n);
                break;
            case "mouse" when w.Length == 2 && w[1] == "down":
                Host.MouseDown();
                break;
            case "mouse" when w.Length == 2 && w[1] == "up":
                Host.MouseUp();
                break;
            case "key" when w.Length == 2 && Enum.TryParse(w[1], true, out KeyCode key):
                Host.PressKey(key);
                break;
            case "call" when w.Length == 3:
                Call(w[1], w[2]);
                break;
            case "show" when w.Length == 1:
                Show();
                break;
            case "quit" when w.Length == 1:
                return false;
            default:
                Console.WriteLine("unknown command: " + line.Trim());
                break;
        }
        return !Host.QuitRequested;
    }

    // As a UI button or the editor's context menu: the first active component of that type.
    static void Call(string type, string method)
    {
        foreach (MonoBehaviour mb in Object.FindObjectsOfType<MonoBehaviour>())
        {
            if (mb.GetType().Name != type)
                continue;
            for (Type t = mb.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null)
                    continue;
                try
                {
                    m.Invoke(mb, null);
                }
                catch (TargetInvocationException e)
                {
                    string error = type + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
                    Host.Errors.Add(error);
                    Console.Error.WriteLine(error + Environment.NewLine + e.InnerException.StackTrace);
                }
                return;
            }
            Console.WriteLine(type + " has no method " + method);
            return;
        }
        Console.WriteLine("no active " + type);
    }

    static void Show()
    {
        Console.WriteLine("scene: " + Host.Scene);
        Console.WriteLine("camera " + Camera.main.name + ": " + F(Camera.main.orthographicSize));
        foreach (Text t in Object.FindObjectsOfType<Text>())
            Console.WriteLine("text " + t.name + ": " + t.text);
        foreach (Image i in Object.FindObjectsOfType<Image>())
            Console.WriteLine("image " + i.name + ": " + F(i.fillAmount));
        foreach (SpriteRenderer s in Object.FindObjectsOfType<SpriteRenderer>())
            if (s.enabled)
                Console.WriteLine("sprite " + s.name + ": (" + F(s.transform.position.x) + ", " + F(s.transform.position.y) + ")");
    }

    static string F(float v) => v.ToString("0.00", CultureInfo.InvariantCulture);

    // A fresh launch: the game's static fields go back to the values they had at the first
    // Start, so that several runs in one process (the tests) do not share them.
    static List<(FieldInfo field, object value)> statics;

    static void ResetStatics()
    {
        if (statics == null)
        {
            statics = new List<(FieldInfo, object)>();
            foreach (Type t in typeof(Player).Assembly.GetTypes())
                if (!t.IsGenericTypeDefinition && !t.Name.Contains('<'))
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly)
                            statics.Add((f, f.GetValue(null)));
        }
        foreach ((FieldInfo field, object value) in statics)
            field.SetValue(null, value);
    }
}
