using System;
using System.IO;
using System.Linq;
using UnityEngine;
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

    protected static GameMaster Master => GameObject.Find("GameSystem-Main").GetComponent<GameMaster>();
    protected static GameObject Hero => GameObject.Find("Greenhead");
    protected static GameObject[] Enemies => GameObject.FindGameObjectsWithTag("Enemy");
    protected static HPControl HP(GameObject body) => body.GetComponent<HPControl>();
    protected static int Count(string name) => Engine.Shown.Count(g => g.name == name);
    protected static Vector2 Cell(GameObject body) => new Vector2(MathF.Round(body.transform.position.x), MathF.Round(body.transform.position.y));
}
