using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void MenuShowsAloneAndDialogsComeAndGo()
    {
        Start(0, ("Sound", 0));
        Assert.True(Shown("MainMenu"));
        Assert.All(new[] { "SettingPanel", "RateUsDialog", "ExitDialog", "AxeSelection", "EnvSelection", "Sounds" }, n => Assert.False(Shown(n)));
        Do("Menu dialogBoxON ExitDialog");
        Assert.True(Shown("ExitDialog"));
        Assert.False(Shown("MainMenu"));
        // The back animation only starts the close; MainMenu stays hidden until the wait below
        // lets it finish.
        Do("Menu BackAnim ExitDialog");
        Assert.True(Get<Animator>("ExitDialog").GetBool("BackAnimDialog"));
        Assert.False(Shown("MainMenu"));
        Do("wait 1");
        Assert.True(Shown("MainMenu"));
        Assert.False(Shown("ExitDialog"));
    }

    [Fact]
    public void MenuButtonsRateOpenQuitAndShowTheExitAd()
    {
        Start(0);
        // The rewarded video is requested first, and exitBTnAds is then expected to show it
        // exactly once.
        AdScript.Instance.RequestRewardBasedVideo();
        Do("Menu likeit https://example.org/rate", "Menu moreApps https://example.org/more", "Menu exitBTnAds", "Menu playBtnClick");
        Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
        Assert.Contains("OpenURL: https://example.org/rate", Output.ToString());
        Assert.Contains("OpenURL: https://example.org/more", Output.ToString());
        Assert.Equal(1, Count("Rewarded video shown"));
        Assert.Equal(CameraClearFlags.SolidColor, Get<Camera>("Main Camera").clearFlags);
        Do("key escape");
        Assert.True(Engine.Quit);
        // Cleared so that yesExit is shown to set Quit on its own, not left over from the escape
        // key.
        Engine.Quit = false;
        Do("Menu yesExit");
        Assert.True(Engine.Quit);
    }

    [Fact]
    public void SoundToggleFlipsFromTheDefault()
    {
        // No Sound pref is set, so Sound reads as its default of 1 and the panel starts with the
        // SoundOFF button shown.
        Start(0);
        Do("Menu dialogBoxON SettingPanel");
        Assert.True(Shown("SoundOFF"));
        Assert.False(Shown("SoundON"));
        Do("SettingPanel soundON_OFFClick");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.True(Shown("SoundON"));
        Assert.False(Shown("SoundOFF") || Shown("Sounds"));
        Do("SettingPanel soundON_OFFClick");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound", 1));
        Assert.True(Shown("SoundOFF") && Shown("Sounds"));
    }

    [Fact]
    public void SoundAndPurchasesLastIntoTheNextRun()
    {
        // Both runs share one prefs file. With 1000 cash, buying Axe1 at 300 leaves 700, and the
        // second run must read it back.
        string prefs = Path.GetTempFileName();
        File.WriteAllText(prefs, "HighScore=1000\n");
        RunProgram(prefs, "Menu dialogBoxON SettingPanel", "SettingPanel soundON_OFFClick",
            "Menu dialogBoxON AxeSelection", "AxeSelection showNextAxe", "AxeSelection buyBtnClick", "AxeSelection yesBuyBtnClick");
        string next = RunProgram(prefs, "Menu dialogBoxON AxeSelection", "AxeSelection showNextAxe", "show AxeCash", "show AxeLock", "show Sounds");
        // AxeCash is written with a leading space, as in MissesCostTriesAndTheLastEndsTheGame.
        Assert.Contains("text ' 700'", next);
        Assert.Contains("AxeLock (hidden)", next);
        Assert.Contains("Sounds (hidden)", next);
    }

    static string RunProgram(string prefs, params string[] lines)
    {
        var start = new ProcessStartInfo("dotnet", Path.Combine(System.AppContext.BaseDirectory, "Example.dll"))
        { RedirectStandardInput = true, RedirectStandardOutput = true };
        start.Environment["PLAYERPREFS_FILE"] = prefs;
        using Process program = Process.Start(start);
        // Closing input ends the command list. Output is read to the end before waiting, so a full
        // output pipe cannot stall the child.
        program.StandardInput.Write(string.Join("\n", lines) + "\n");
        program.StandardInput.Close();
        string output = program.StandardOutput.ReadToEnd();
        program.WaitForExit();
        return output;
    }

    [Fact]
    public void AxeShopWrapsLocksAndSells()
    {
        // 300 cash is exactly Axe1's price and short of Axe2's 500.
        Start(0, ("HighScore", 300));
        // Going back from the first axe wraps round to Axe2.
        Do("Menu dialogBoxON AxeSelection", "AxeSelection showPreviousAxe");
        Assert.True(Shown("Axe2"));
        Assert.Equal("500", Text("AxePrice"));
        Assert.True(Shown("AxeLock") && Shown("AxePriceBar") && Shown("AxeBuy"));
        Assert.False(Shown("AxeSelect"));
        Do("AxeSelection selectAxe");
        Assert.True(Shown("AxeNeedMoreCash"));
        Assert.False(Shown("AxeConfirmCash"));
        // Going forward from Axe2 wraps to Axe0, which is owned, so it shows Select and no lock.
        Do("AxeSelection closeBtnClick", "AxeSelection showNextAxe");
        Assert.True(Shown("Axe0") && Shown("AxeSelect") && Shown("AxeButtons"));
        Assert.False(Shown("AxeLock") || Shown("AxeNeedMoreCash"));
        Do("AxeSelection showNextAxe", "AxeSelection buyBtnClick");
        Assert.True(Shown("AxeConfirmCash"));
        // Selecting an unowned axe that can be afforded opens the same confirm as Buy and hides
        // the shop buttons.
        Do("AxeSelection closeBtnClick", "AxeSelection selectAxe");
        Assert.True(Shown("AxeConfirmCash"));
        Assert.False(Shown("AxeButtons"));
        Do("AxeSelection yesBuyBtnClick");
        Assert.True(Shown("AxeButtons"));
        Assert.Equal(1, PlayerPrefs.GetInt("Axe1Status"));
        // 300 cash minus Axe1's 300 leaves 0.
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("0", Text("AxeCash"));
        Assert.False(Shown("AxeLock") || Shown("AxeConfirmCash"));
        Do("AxeSelection selectAxe");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectAxe"));
        Assert.False(Shown("AxeConfirmCash") || Shown("AxeNeedMoreCash"));
    }

    [Fact]
    public void EnvShopSwitchesTheSkySellsAndStartsPlay()
    {
        // 400 cash is exactly Env1's price, so after buying it the 800 of the next environment is
        // out of reach.
        Start(0, ("HighScore", 400));
        Do("Menu dialogBoxON EnvSelection", "EnvSelection showNextENV");
        Assert.Equal("SkyNight", RenderSettings.skybox.name);
        Assert.Equal(0.2573529f, RenderSettings.ambientSkyColor.r);
        Assert.Equal("400", Text("EnvPrice"));
        Do("EnvSelection selectENV");
        Assert.True(Shown("EnvConfirmCash"));
        Do("EnvSelection yesBuyBtnClick");
        Assert.True(Shown("EnvButtons"));
        Assert.Equal(1, PlayerPrefs.GetInt("Env1Status"));
        Assert.Equal("0", Text("EnvCash"));
        Do("EnvSelection showNextENV");
        Assert.Equal("SkyDesert0", RenderSettings.skybox.name);
        Assert.Equal("800", Text("EnvPrice"));
        Do("EnvSelection selectENV");
        Assert.True(Shown("EnvNeedMoreCash"));
        // When cash is short, the scene is not changed. Selecting the owned Env1 below loads scene
        // 1.
        Assert.Equal(0, Engine.SceneIndex);
        Do("EnvSelection closeBtnClick");
        Assert.True(Shown("EnvButtons"));
        Do("EnvSelection showPreviousENV", "EnvSelection selectENV");
        Assert.Equal(1, PlayerPrefs.GetInt("SelectEnv"));
        Assert.Equal(1, Engine.SceneIndex);
    }

    [Fact]
    public void MenuCarDrivesHonksAndTheTurntableTurns()
    {
        Start(0, ("SelectEnv", 1));
        Transform car = Car().transform;
        var road = Get<instantiateCars>("Road");
        Assert.Contains(car.parent.name, new[] { "SpawnLeft", "SpawnRight" });
        Assert.True(car.GetChild(0).gameObject.activeSelf);
        Assert.InRange(road.carSpeed, 15f, 25f);
        Vector3 before = car.position;
        float turned = Obj("Turntable").transform.eulerAngles.y;
        Do("wait 1");
        // In one second the car covers carSpeed units, within 1%, and its x moves toward 0.
        Assert.InRange((car.position - before).magnitude, road.carSpeed * 0.99f, road.carSpeed * 1.01f);
        Assert.True(System.Math.Abs(car.position.x) < System.Math.Abs(before.x));
        // The turntable turns 30 degrees per second.
        Assert.InRange(Obj("Turntable").transform.eulerAngles.y - turned, 29.9f, 30.1f);
        var horn = car.GetComponent<playCarHorn>();
        Assert.True(horn.engineSound.isPlaying && horn.playHorn.isPlaying);
        // The horn is stopped by hand so the waits show whether it restarts. With Sound at 0 it
        // stays off for 5 seconds, and with Sound at 1 it plays again within 5.
        horn.playHorn.Stop();
        PlayerPrefs.SetInt("Sound", 0);
        Do("wait 5");
        Assert.False(horn.playHorn.isPlaying);
        PlayerPrefs.SetInt("Sound", 1);
        Do("wait 5");
        Assert.True(horn.playHorn.isPlaying);
    }
}
