using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void SaveIsKeptByALaterStartAndDeleteSetsItBack()
    {
        Assert.Equal(0, PlayerPrefs.GetInt("plyExp"));
        PlayerPrefs.SetInt("plyExp", 900);
        PlayerPrefs.SetInt("plyLv", 2);

        // Booting again on the same save file keeps both values. Delete then puts back 0
        // experience and level 1, the values a first start has.
        Host.Boot();
        Assert.Equal(900, PlayerPrefs.GetInt("plyExp"));
        Assert.Equal(2, PlayerPrefs.GetInt("plyLv"));

        Do("click Settings", "wait 0.04", "click Delete");
        Assert.Equal(0, PlayerPrefs.GetInt("plyExp"));
        Assert.Equal(1, PlayerPrefs.GetInt("plyLv"));
    }

    [Fact]
    public void ButtonsOpenTheirScenesHelpShowsEachTextAndQuitEndsTheRun()
    {
        Do("click Help", "wait 0.04");
        Assert.Equal("HelperMenu", Scene);
        // Each Help button replaces HelperText. The texts are read one after another and each is
        // checked for its own word.
        Do("click Help1");
        string first = TextOf("HelperText");
        Do("click Help2");
        string second = TextOf("HelperText");
        Do("click Help3");
        Assert.Contains("技能", TextOf("HelperText"));
        Assert.Contains("绿大头", first);
        Assert.Contains("邮箱", second);

        Do("click Back", "wait 0.04");
        Assert.Equal("StartMenu", Scene);
        Do("click Settings", "wait 0.04");
        Assert.Equal("SettingsMenu", Scene);
        Do("click Back", "wait 0.04", "click Start", "wait 0.04");
        Assert.Equal("Main", Scene);
        Do("click Pause", "click Menu", "wait 0.04");
        Assert.Equal("StartMenu", Scene);

        Assert.False(Engine.quit);
        Do("click Quit");
        Assert.True(Engine.quit);
    }
}
