/*
 * Checks the skill ball. It is launched while the game is paused so the enemies hold still; then
 * the test waits out its timer, feeds it bullets, or moves it onto a wall. Damage is max HP minus
 * current HP, so it adds up over the three bursts.
 */
using UnityEngine;
using Xunit;

public class SkillBallTests : Play
{
    static GameObject Ball => GameObject.Find("ExplodeBall");

    static float Damage(GameObject enemy) => HP(enemy).maxHP - HP(enemy).hp;

    // Launched while the enemies are held still by the pause menu.
    static void Launch() => Do("click Resume", "click Skill", "click Pause", "wait 0.04");

    [Fact]
    public void BallTakesInBulletsAndBurstsOnTheEnemiesNearItAfter8SecondsAt150BulletsOrOnAWall()
    {
        NewGame();
        Place(Hero, 15, 15);
        KillAll();
        GameObject target = Spawn(1, 15, 20), beside = Spawn(1, 12, 22), away = Spawn(1, 15, 8);
        Do("click Pause", "wait 0.04");
        Tap(target.transform.position);

        // While the ball is out, Shoot fires no hero bullet and the host reports no Skill button.
        Do("click Resume", "click Skill", "click Shoot", "click Pause", "wait 0.04");
        Assert.Equal(0, Count("HeroBullet"));
        Assert.Equal(3.98f, Ball.transform.localScale.x, 4);
        Assert.True(Ball.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.StartsWith("no button", Host.Run("click Skill"));
        Wait(7.9f);
        Assert.Equal(0, Damage(target));
        Wait(0.2f);
        Assert.Null(Ball);
        // After about 8 s the ball bursts for (50 + 40) / 2 = 45 on the target and on the enemy 3
        // left and 2 up, but not on the one 7 below.
        Assert.Equal((50 + 40) / 2, Damage(target));
        Assert.Equal((50 + 40) / 2, Damage(beside));
        Assert.Equal(0, Damage(away));

        Wait(11.7f);
        Assert.StartsWith("no button", Host.Run("click Skill"));
        Wait(0.2f);
        Launch();
        Place(Ball, 18, 15);
        GameObject bulletPrefab = Hero.GetComponent<GreenheadShoot>().createBullet;
        // Each bullet is made at the ball's spot with zero speed. The ball is still there after
        // maxTakenBullet - 1 bullets and gone after the last one.
        for (int i = 1; i <= ExplodeBall.maxTakenBullet; i++)
        {
            UnityEngine.Object.Instantiate(bulletPrefab, Ball.transform.position, Quaternion.identity).GetComponent<BulletControl>().ShootBullet(0, 0, "Enemy", "Player");
            if (i == ExplodeBall.maxTakenBullet - 1)
            {
                Wait(0.04f);
                Assert.NotNull(Ball);
            }
        }
        Wait(0.04f);
        Assert.Null(Ball);
        // This burst adds 50 / 2 = 25 to the target and to the enemy below, and nothing to the
        // enemy 3 left.
        Assert.Equal(45 + 50 / 2, Damage(target));
        Assert.Equal(45, Damage(beside));
        Assert.Equal(50 / 2, Damage(away));

        Wait(20);
        Launch();
        Place(away, 5, 15);
        // The away enemy already has 25 damage, so at least 75 means this frame added at least two
        // bursts of 25.
        Place(Ball, 2.4f, 15);
        Wait(0.04f);
        Assert.Null(Ball);
        // Each wall tile that the ball's side meets in that frame sets off a burst.
        Assert.True(Damage(away) >= 25 + 50);
        Assert.Equal(45, Damage(beside));
    }
}
