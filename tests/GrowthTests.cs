using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GrowthTests : Play
{
    /// <summary>
    /// Reads the fill of the Image on the HUD bar with that name.
    /// </summary>
    static float Fill(string bar) => GameObject.Find(bar).GetComponent<Image>().fillAmount;

    /// <summary>
    /// Picks the first prefab in mapObjsGO that has a T component; First throws if no prefab has
    /// one.
    /// </summary>
    static GameObject Drop<T>(Vector3 at) where T : MonoBehaviour =>
        UnityEngine.Object.Instantiate(Master.mapObjsGO.First(p => p.GetComponent<T>() != null), at, Quaternion.identity);

    [Fact]
    public void ExperienceRaisesTheLevelAndMaxHPAndTheHUDFollows()
    {
        NewGame();
        HPControl hero = HP(Hero);
        float maxHP = hero.maxHP;
        // 832 experience is one short of 833, so the hero stays at level 1 and the bar reads 832 /
        // 833.
        PlayerPrefs.SetInt("plyExp", 832);
        Wait(0.04f);
        Assert.Equal(1, PlayerPrefs.GetInt("plyLv"));
        Assert.Equal(832 / 833f, Fill("EXPBar"), 4);

        // 1250 experience reaches level 2 and adds 70 max HP. The EXP bar now spans 833 to 1667,
        // so it reads (1250 - 833) / 834 = 0.5.
        PlayerPrefs.SetInt("plyExp", 1250);
        hero.hp = 50;
        Wait(0.04f);
        Assert.Equal(2, PlayerPrefs.GetInt("plyLv"));
        Assert.Equal(maxHP + 70, hero.maxHP);
        Assert.Contains("<color=#78ff00>升级了！</color>", Popups);
        Assert.Equal(hero.hp + "/" + hero.maxHP, TextOf("HPText"));
        Assert.Equal(hero.hp / hero.maxHP, Fill("HPBar"), 4);
        Assert.Equal("Lv.2 1250/1667", TextOf("EXPText"));
        Assert.Equal((1250 - 833) / (float)(1667 - 833), Fill("EXPBar"), 4);
    }

    [Fact]
    public void PickupsGiveAttackSpeedOrExperienceAndSpeedUpFadesAlone()
    {
        NewGame();
        // Before any wave is cleared, an AttackUp leaves the attack at 40 and gives 16 to 32
        // experience. After a cleared wave, it raises the attack to between 42 and 48.
        int experience = PlayerPrefs.GetInt("plyExp");
        Drop<AttackUp>(Hero.transform.position);
        Wait(0.04f);
        Assert.Equal(40, GreenheadShoot.bulletAttack);
        Assert.InRange(PlayerPrefs.GetInt("plyExp") - experience, 16, 32);

        ClearWave();
        Drop<AttackUp>(Hero.transform.position);
        Wait(0.04f);
        Assert.InRange(GreenheadShoot.bulletAttack, 42, 48);

        Drop<SpeedUp>(Hero.transform.position);
        Wait(0.04f);
        // A SpeedUp raises 2.4 by 5 to 10 percent. At 4.7, a further SpeedUp leaves the speed as
        // it is and gives 12 to 24 experience.
        Assert.InRange(MoveControl.moveSpeed, 2.4f * 1.05f, 2.4f * 1.1f);
        MoveControl.moveSpeed = 4.7f;
        experience = PlayerPrefs.GetInt("plyExp");
        Drop<SpeedUp>(Hero.transform.position);
        Wait(0.04f);
        Assert.Equal(4.7f, MoveControl.moveSpeed);
        Assert.InRange(PlayerPrefs.GetInt("plyExp") - experience, 12, 24);

        // A SpeedUp dropped 3 units from the hero is not picked up. It is still there at 14.9 s
        // and gone by 15.1 s.
        GameObject alone = Drop<SpeedUp>(Hero.transform.position + new Vector3(3, 0, 0));
        Wait(14.9f);
        Assert.False(alone == null);
        Wait(0.2f);
        Assert.True(alone == null);
    }

    [Fact]
    public void HurtHeroRegainsHealAmountEveryHealSpeedUpToMaxHP()
    {
        NewGame();
        ClearWave();
        HPControl hero = HP(Hero);
        // Starting 2 * healAmount + 2 below max: HP is unchanged just before healSpeed and up by
        // one heal just after. Two periods later it is capped at max, so the last heal shows as
        // +2.
        hero.hp = hero.maxHP - 2 * hero.healAmount - 2;
        Wait(hero.healSpeed - 0.1f);
        Assert.Equal(hero.maxHP - 2 * hero.healAmount - 2, hero.hp);
        Wait(0.2f);
        Assert.Equal(hero.maxHP - hero.healAmount - 2, hero.hp);
        Wait(2 * hero.healSpeed + 0.2f);
        Assert.Equal(hero.maxHP, hero.hp);
        Assert.Contains("<color=#29ff42>+2</color>", Popups);
    }
}
