using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>
    /// Straight-line distance between the enemy and the hero, read again from both transforms on
    /// every call.
    /// </summary>
    static float Distance(GameObject enemy) => Vector3.Distance(enemy.transform.position, Hero.transform.position);

    [Fact]
    public void RedcanClosesInAndFiresBurstsLeafHitsFromCloseAndOnlyEnemyBulletsBreakBoxes()
    {
        // The hero stands at x 10 and the Redcan at x 16, and the box is moved to x 12, between
        // them on the same row.
        GameObject redcan = NewGameAgainst(0, 16);
        GameObject box = GameObject.FindGameObjectsWithTag("Boxes")[0];
        Place(box, 12, 1);
        // Half a second after aiming and shooting, no hero bullet is left, and the box and the
        // Redcan are both still at full HP.
        Do("wait 0.04", "click Aim", "click Shoot", "wait 0.5");
        Assert.Equal(0, Count("HeroBullet"));
        Assert.Equal(HP(box).maxHP, HP(box).hp);
        Assert.Equal(HP(redcan).maxHP, HP(redcan).hp);

        Wait(1.5f);
        // From 6 units away the Redcan closes to a distance between 3 and 6 - 2 * 1.2 + 0.1 = 3.7.
        Assert.InRange(Distance(redcan), 3, 6 - 2 * 1.2f + 0.1f);
        // Runs frames one at a time, up to 400, stopping as soon as the destroyed box compares
        // equal to null.
        for (int i = 0; i < 400 && box != null; i++)
        {
            Engine.Frame();
        }
        Assert.True(box == null);

        // Hits(5) steps through 5 seconds of frames. Every drop must equal
        // RedcanShoot.bulletAttack, and the first two drops land 0.5 s apart, checked to one
        // decimal place.
        var hits = Hits(5);
        Assert.True(hits.Count >= 2);
        Assert.All(hits, hit => Assert.Equal(RedcanShoot.bulletAttack, hit.amount));
        Assert.Equal(0.5f, hits[1].time - hits[0].time, 1);

        // With the Redcan's HP at 0, a Leaf is spawned one unit from the hero. Its attack must not
        // land in the next 1.9 s, but must land within the 0.2 s after that.
        HP(redcan).hp = 0;
        Spawn(1, 11, 1);
        Wait(0.04f);
        Assert.DoesNotContain(Hits(1.9f), hit => hit.amount == LeafShoot.attackAmount);
        Assert.Contains(Hits(0.2f), hit => hit.amount == LeafShoot.attackAmount);
    }

    [Fact]
    public void PauseHoldsTheEnemiesAndTheHeroShotUntilResume()
    {
        GameObject redcan = NewGameAgainst(0, 20), leaf = Spawn(1, 5, 1);
        Do("wait 0.5", "click Pause", "wait 0.04");
        Assert.True(leaf.transform.position.x > 5); // it heads for the hero from its start
        Assert.NotNull(GameObject.Find("PauseMenu"));
        Vector3 held = redcan.transform.position;
        Wait(6); // a burst queued before the pause still comes and lands
        Assert.Equal(held, redcan.transform.position);
        // The no-bullet check runs after each of the 150 frames, not only once at the end.
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame();
            Assert.Equal(0, Count("RedcanBullet"));
        }
        // Shoot while paused gives no hero bullet. After Resume the Redcan has moved left from its
        // held spot, and the same click gives exactly one bullet.
        Do("click Shoot", "wait 0.04");
        Assert.Equal(0, Count("HeroBullet"));

        Do("click Resume", "wait 0.1");
        Assert.Null(GameObject.Find("PauseMenu"));
        Assert.True(redcan.transform.position.x < held.x);
        Do("click Shoot", "wait 0.04");
        Assert.Equal(1, Count("HeroBullet"));
    }

    [Fact]
    public void LosingShowsKillsAndWavesStopsTheEnemiesAndOffersRestartAndMenu()
    {
        // One wave of three enemies is cleared and 4.1 s pass before the hero dies, so the lose
        // text must report 3 kills and 1 wave.
        NewGame();
        ClearWave();
        Wait(4.1f);
        HP(Hero).hp = 0;
        Wait(0.04f);
        Assert.Equal("你共击杀了 3 个敌人\n你共挺过了 1 波攻击", TextOf("LoseText"));
        // Each enemy's position at the loss must stay unchanged for the next second.
        Vector3[] held = Enemies.Select(e => e.transform.position).ToArray();
        Wait(1);
        Assert.Equal(held, Enemies.Select(e => e.transform.position));

        // Restart reloads Main with the hero at full HP, three enemies, roundsNum back at 0, and
        // enemyAtk back at the two scripts' attack values.
        Do("click Restart", "wait 0.1");
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.Null(GameObject.Find("LoseMenu"));
        Assert.Equal(HP(Hero).maxHP, HP(Hero).hp);
        Assert.Equal(3, Enemies.Length);
        Assert.Equal(0, GameMaster.roundsNum);
        Assert.Equal(Master.enemyAtk, new[] { RedcanShoot.bulletAttack, LeafShoot.attackAmount });

        // Dying a second time shows the lose menu again, and its Menu button opens StartMenu.
        HP(Hero).hp = 0;
        Do("wait 0.04", "click Menu", "wait 0.04");
        Assert.Equal("StartMenu", SceneManager.GetActiveScene().name);
    }
}
