/*
 * Checks the hero's controls through the player commands Play sends to the host: movement pads,
 * locking a target by tapping or by Aim, shooting and kills. Moves are measured against
 * MoveControl.moveSpeed, and the locked enemy is read from MarkerShow.markerActor.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HeroTests : Play
{
    /// <summary>
    /// The hero's position, read again on every use.
    /// </summary>
    static Vector3 At => Hero.transform.position;

    [Fact]
    public void PadsMoveAndTurnTheHeroAndTheCameraFollows()
    {
        NewGame();
        Place(Hero, 10, 1); // on the row inside the walls, where no pickup lies
        // Right sets localScale.x to -1, and Left sets it back to 1.
        Do("press Right", "wait 0.1", "release Right");
        Assert.Equal(-1, Hero.transform.localScale.x);
        Vector3 start = At;

        Do("press Left", "wait 1", "release Left");
        // Holding Left for one second moves the hero moveSpeed units along x only; with 2.4 that
        // is 2.4 to the left.
        Assert.Equal(start.x - MoveControl.moveSpeed, At.x, 3);
        Assert.Equal(start.y, At.y);
        Assert.Equal(1, Hero.transform.localScale.x);

        start = At;
        // A diagonal pad held for one second moves moveSpeed / 2 on each axis, so 1.2 right and
        // 1.2 down. The camera is checked after one more second.
        Do("press RightDown", "wait 1", "release RightDown", "wait 1");
        Assert.Equal(start.x + MoveControl.moveSpeed / 2, At.x, 3);
        Assert.Equal(start.y - MoveControl.moveSpeed / 2, At.y, 3);

        Vector3 camera = GameObject.Find("Main Camera").transform.position;
        Assert.Equal(At.x, camera.x, 2);
        Assert.Equal(At.y, camera.y, 2);
        Assert.Equal(-10, camera.z);
    }

    [Fact]
    public void TapLocksTheTappedEnemyGroundLeavesItAndAimLocksTheNearest()
    {
        // With the hero at (10, 1), near is 2 units to the right on the same row, and far is 5
        // right and one row up.
        GameObject near = NewGameAgainst(0, 12), far = Spawn(0, 15, 2);
        Wait(0.04f);

        Tap(far.transform.position);
        Wait(0.04f);
        Assert.Same(far, MarkerShow.markerActor);
        Vector3 marker = GameObject.Find("MarkerShow").transform.position;
        Assert.Equal(far.transform.position.x, marker.x);
        // The marker is shown 0.6 below the locked enemy, at the same x.
        Assert.Equal(far.transform.position.y - 0.6f, marker.y, 3);

        // The first point from x 2 to 9 on row 1 where a zero-length raycast finds no collider;
        // First throws if every point has one.
        Vector3 ground = Enumerable.Range(2, 8).Select(x => new Vector3(x, 1, 0)).First(p => Physics2D.Raycast(p, Vector2.zero).collider == null);
        Tap(ground);
        Assert.Same(far, MarkerShow.markerActor);

        // Aim moves the lock to the nearer enemy, and only one marker object is shown.
        Do("click Aim", "wait 0.04");
        Assert.Same(near, MarkerShow.markerActor);
        Assert.Equal(1, Count("MarkerShow"));

        ClearWave();
        // Runs with no enemies left; the test fails if this call throws.
        Master.OnQuickAim(); // between waves there is no enemy to lock
    }

    [Fact]
    public void ShootHitsTheLockedTargetForTheHeroAttackOnceAQuarterSecond()
    {
        GameObject target = NewGameAgainst(0, 12);
        // A second Shoot 0.1 s after the first adds no bullet. The one shot takes the 40 attack
        // that Play sets and shows a -40 popup.
        Do("wait 0.04", "click Aim", "click Shoot", "wait 0.1", "click Shoot");
        Assert.Equal(1, Count("HeroBullet"));
        Wait(0.3f);

        Assert.Equal(HP(target).maxHP - 40, HP(target).hp);
        Assert.Contains("<color=#ff0000>-40</color>", Popups);
        Assert.Equal(-1, GameObject.Find("Weapon").transform.right.x, 3);
        // By now the first bullet is gone and the click fires again, so the count is again one.
        Do("click Shoot");
        Assert.Equal(1, Count("HeroBullet"));
    }

    [Fact]
    public void KilledEnemyLeavesCountsGivesExperienceAndTakesTheMarker()
    {
        GameObject target = NewGameAgainst(0, 12);
        Do("wait 0.04", "click Aim");
        int kills = GameMaster.killedEnemiesNum, experience = PlayerPrefs.GetInt("plyExp");
        // 40 HP is exactly one shot of the 40 attack, so this shot kills the target.
        HP(target).hp = 40;
        Do("click Shoot", "wait 0.4");

        Assert.True(target == null);
        Assert.Equal(kills + 1, GameMaster.killedEnemiesNum);
        Assert.InRange(PlayerPrefs.GetInt("plyExp") - experience, 12, 24);
        Assert.True(MarkerShow.markerActor == null);
        Assert.Equal(0, Count("MarkerShow"));
    }
}
