using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as a player does, on a save file of the test's own, and drives it with the
// player's commands and frames of the engine stand-in.
public abstract class Play : IDisposable
{
    readonly string save = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected Play()
    {
        PlayerPrefs.path = save;
        // The script statics that only a new run of the program sets back.
        GreenheadShoot.bulletAttack = 40;
        MoveControl.moveSpeed = 2.4f;
        Host.Boot();
    }

    public void Dispose() => File.Delete(save);

    // Runs commands that print nothing when they work.
    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Equal("", Host.Run(command));
        }
    }

    protected static void NewGame() => Do("click Start", "wait 0.1");

    protected static void Wait(float seconds) => Do(FormattableString.Invariant($"wait {seconds}"));

    protected static void Tap(Vector3 at) => Do(FormattableString.Invariant($"tap {at.x} {at.y}"));

    protected static void Place(GameObject body, float x, float y) => body.transform.position = new Vector3(x, y, 0);

    // Sets every enemy's HP to 0; they leave in the next frame.
    protected static void KillAll()
    {
        foreach (GameObject enemy in Enemies)
        {
            HP(enemy).hp = 0;
        }
    }

    protected static void ClearWave()
    {
        KillAll();
        Wait(0.04f);
    }

    // An enemy of the scene's own (0 Redcan, 1 Leaf), counted as a wave counts its spawns.
    protected static GameObject Spawn(int kind, float x, float y)
    {
        GameMaster.nowEnemyNum++;
        return UnityEngine.Object.Instantiate(Master.enemiesGO[kind], new Vector3(x, y, 0), Quaternion.identity);
    }

    // A new game with the hero on the row just inside the walls, where no map object lies, and
    // one enemy on that row in place of the wave.
    protected static GameObject NewGameAgainst(int kind, float x)
    {
        NewGame();
        Place(Hero, 10, 1);
        KillAll();
        return Spawn(kind, x, 1);
    }

    // The hero's HP losses over some seconds, with the time of each.
    protected static List<(float time, float amount)> Hits(float seconds)
    {
        List<(float, float)> hits = new List<(float, float)>();
        for (float end = Engine.time + seconds; Engine.time < end;)
        {
            float before = HP(Hero).hp;
            Engine.Frame();
            if (HP(Hero).hp < before)
            {
                hits.Add((Engine.time, before - HP(Hero).hp));
            }
        }
        return hits;
    }

    protected static string TextOf(string name) => GameObject.Find(name).GetComponent<Text>().text;

    protected static string[] Popups => Engine.Shown.Where(g => g.name == "NumTextShow").Select(g => g.GetComponent<Text>().text).ToArray();

    protected static GameMaster Master => GameObject.Find("GameSystem-Main").GetComponent<GameMaster>();
    protected static GameObject Hero => GameObject.Find("Greenhead");
    protected static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");
    protected static HPControl HP(GameObject body) => body.GetComponent<HPControl>();
    protected static int Count(string name) => Engine.Shown.Count(g => g.name == name);
    protected static Vector2 Cell(GameObject body) => new Vector2(MathF.Round(body.transform.position.x), MathF.Round(body.transform.position.y));
}
