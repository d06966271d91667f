using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

// Each test starts the game as the example does (Home loaded) and drives it with its commands.
[Collection("Engine")]
public abstract class GameTest : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Output);
        Commands.Start();
    }

    public void Dispose() => Console.SetOut(console);

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
            Commands.Execute(line);
    }

    // GamePlay after the loading screen, with the tutorial already seen unless asked for.
    protected static void Play(bool tutorial = false)
    {
        if (!tutorial)
            PlayerPrefs.SetInt("FirstTime", 1);
        Run("call UI_Home PlayGame", "frames 3");
        Assert.Equal("GamePlay", Host.Scene);
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static GameObject Named(string name) => GameObject.Find(name);

    protected static void NoErrors() => Assert.Empty(Host.Errors);
}
