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

    // GamePlay after the loading screen, with the tutorial already seen unless asked for; long
    // runs give the player more health than the enemies on the way can take.
    protected static void Play(bool tutorial = false, int health = 100)
    {
        if (!tutorial)
            PlayerPrefs.SetInt("FirstTime", 1);
        Run("call UI_Home PlayGame", "frames 3");
        Assert.Equal("GamePlay", Host.Scene);
        Find<Player>().healthPlayer = health;
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static GameObject Named(string name) => GameObject.Find(name);

    // Stops the enemies that come by themselves (ground spawns, planes, drones), for a test
    // whose only enemies are those it brings.
    protected static void Alone()
    {
        foreach (string spawner in new[] { "CheckZenEnemy", "ControllerEnemyPlane_Chopper", "ControllerEnemyPlane_Jet", "EnemyEMP" })
            Named(spawner).SetActive(false);
    }

    // An enemy from a container, shown where a spawn point at (x, y) would show it.
    protected static GameObject Spawn(string container, float x, float y)
    {
        var contain = Named(container).GetComponent<EnemyContain>();
        var enemy = (GameObject)contain.StackEnemy.Peek();
        var spot = new GameObject("Spot");
        spot.transform.position = new Vector3(x, y, 0);
        contain.GenEnemy(spot.transform);
        return enemy;
    }

    // A player bullet dropped onto an enemy, from the player's own pool.
    protected static void ShootAt(GameObject enemy)
    {
        var player = Find<Player>();
        player.GetComponent<PoolManager>().GetObjPool(enemy.transform.position, Quaternion.identity, 0, player.posShoot, player.posShoot);
    }

    protected static void NoErrors() => Assert.Empty(Host.Errors);
}
