/*
 * Checks a first start and a new game: the save's starting values, a 30 by 30 map walled on its
 * edge, map objects at least two cells from the walls, the hero on a free whole cell, and three
 * enemies each shown with an HP label and listed by the look command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class NewGameTests : Play
{
    [Fact]
    public void FirstStartCreatesTheSaveAndStartOpensMainWithMapHeroAndWave()
    {
        Assert.Equal(0, PlayerPrefs.GetInt("plyExp"));
        Assert.Equal(1, PlayerPrefs.GetInt("plyLv"));

        NewGame();

        Vector2[] walls = GameObject.FindGameObjectsWithTag("Walls").Select(Cell).ToArray();
        // The edge of a 30-cell square has 4 * 30 - 4 = 116 distinct cells, and no wall may lie
        // off it.
        Assert.Equal(116, walls.Distinct().Count());
        Assert.All(walls, w => Assert.True(w.x == 0 || w.y == 0 || w.x == 29 || w.y == 29));
        // Background tiles must cover all 30 * 30 = 900 cells from 0 to 29.
        Assert.Equal(900, Engine.Shown.Where(g => g.name == "Background").Select(Cell).Distinct().Count(w => w.x >= 0 && w.x < 30 && w.y >= 0 && w.y < 30));
        Vector2[] mapObjects = Master.mapObjsGO.SelectMany(p => Engine.Shown.Where(g => g.name == p.name)).Select(Cell).ToArray();
        Assert.NotEmpty(mapObjects);
        Assert.All(mapObjects, o => Assert.True(o.x >= 2 && o.y >= 2 && o.x <= 27 && o.y <= 27));
        Vector2 hero = Cell(Hero);
        // Rounding leaves the hero's position unchanged, so it sits exactly on a cell.
        Assert.Equal(hero, (Vector2)Hero.transform.position);
        Assert.True(hero.x >= 1 && hero.y >= 1 && hero.x <= 28 && hero.y <= 28);
        Assert.DoesNotContain(hero, mapObjects);

        Assert.Equal(3, Enemies.Length);
        string screen = Host.Run("look");
        Assert.All(Enemies, e => Assert.Contains(Engine.Shown, label => label.name == "HPTextShow" && label.transform.position.x == e.transform.position.x));
        Assert.All(Enemies, e => Assert.Contains(e.name + " at ", screen));
        Assert.Contains("HPTextShow: " + HP(Enemies[0]).hp + "/" + HP(Enemies[0]).maxHP, screen);
        Assert.Contains("hero at", screen);
        Assert.Contains("EXPText: Lv.1 0/833", screen);
    }
}
