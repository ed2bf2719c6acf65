/*
 * Checks what clearing a wave does: the wave heal, the shield, the rise in enemy HP, the size of
 * the next wave and, after the fifth wave, a larger map. It also checks that a raised enemy attack
 * carries over to a Redcan spawned later. Waves are cleared with ClearWave, and the wait before
 * the next spawn is covered by 4.1 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WaveTests : Play
{
    [Fact]
    public void ClearedWaveBringsABiggerStrongerWaveHealsAndShieldsTheHeroAndEveryFifthGrowsTheMap()
    {
        NewGame();
        GameObject[] objects = Engine.Shown.Where(g => Master.mapObjsGO.Any(o => o.name == g.name)).ToArray();
        HPControl hero = HP(Hero);
        // Max HP is read from the prefabs, so the rise of 3 to 10 percent applies to every later
        // spawn.
        float[] enemyHP = Master.enemiesGO.Select(e => HP(e).maxHP).ToArray();
        hero.hp = 5;
        ClearWave();

        // At or under maxEnemyNum * healAmount / 2 the hero gets just that heal.
        Assert.Equal(5 + (int)(3 * hero.healAmount / 2), hero.hp);
        Assert.Equal("第 2 波攻击", TextOf("RoundText"));
        for (int i = 0; i < enemyHP.Length; i++)
        {
            Assert.InRange(HP(Master.enemiesGO[i]).maxHP, (int)(enemyHP[i] * 1.03f), (int)(enemyHP[i] * 1.1f));
        }
        // 50 damage right after the clear takes nothing while the shield is shown.
        hero.OnBeingAttacked(50);
        Assert.Equal(5 + (int)(3 * hero.healAmount / 2), hero.hp);
        Assert.NotNull(GameObject.Find("UnatkableBuff"));

        // The next wave arrives between 3.9 and 4.1 s after the clear, with four enemies instead
        // of three.
        Wait(3.9f);
        Assert.Empty(Enemies);
        Wait(0.2f);
        Assert.Equal(4, Enemies.Length);
        Wait(6);
        Assert.Null(GameObject.Find("UnatkableBuff"));
        Assert.True(hero.isAttackable);

        // Above that heal, the hero is healed to full.
        hero.hp = 100;
        ClearWave();
        Assert.Equal(hero.maxHP, hero.hp);

        // Clearing waves 3 to 5 grows the map to 32 cells a side: 4 * 32 - 4 = 124 edge walls up
        // to x 31. The old map objects are destroyed, and the hero is moved to a free whole cell
        // inside.
        for (int round = 3; round <= 5; round++)
        {
            Wait(4.1f);
            ClearWave();
        }
        Vector2[] walls = GameObject.FindGameObjectsWithTag("Walls").Select(Cell).ToArray();
        Assert.Equal(4 * 32 - 4, walls.Length);
        Assert.Equal(31, walls.Max(w => w.x));
        Assert.All(objects, o => Assert.True(o == null));
        Vector2 cell = Cell(Hero);
        Assert.Equal(cell, (Vector2)Hero.transform.position);
        Assert.DoesNotContain(cell, walls);
        Assert.InRange(cell.x, 1, 30);
        Assert.InRange(cell.y, 1, 30);
    }

    [Fact]
    public void EnemyAttackRaisedByAWaveCarriesIntoTheNextWave()
    {
        NewGame();
        Assert.Equal(16, RedcanShoot.bulletAttack);
        ClearWave();
        // Clears waves until the Redcan attack is above its starting 16.
        while (RedcanShoot.bulletAttack <= 16)
        {
            Wait(4.1f);
            ClearWave();
        }
        float raised = RedcanShoot.bulletAttack;
        Wait(4.1f);
        Place(Hero, 10, 1);
        KillAll();
        Spawn(0, 12, 1);
        Wait(6); // past the shield of the last cleared wave

        // The Redcan spawned after the raise must hit the hero for the raised amount.
        Assert.Contains(Hits(6), hit => hit.amount == raised);
    }
}
