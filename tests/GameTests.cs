/*
 * Drives the scripts with the same command lines the console host takes, then checks both Run's
 * returned report and the objects and statics directly. Each test builds its own scenes, since a
 * scene command drops the last one's objects and pending Invokes. PlayerPrefs and the time scale
 * are reset per test, but Platform's recording counters are not, so the share test compares clips
 * with sharedClip instead of fixed numbers.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scripts through play's own commands and scenes.
/// </summary>
public class GameTests
{
    public GameTests()
    {
        // ResurrectionPanel.OpenPanel sets timeScale to 0, so a test that stops with the panel
        // open would freeze the next test's frames.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
    }

    static string Run(params string[] lines)
    {
        // Stays null when no lines are given, and otherwise holds the last line's report.
        string shown = null;
        foreach (string line in lines)
        {
            shown = Program.Run(line);
        }
        return shown;
    }

    static bool Shown(string name)
    {
        // The implicit bool of a found object: true only for an active object with that name.
        return GameObject.Find(name);
    }

    /// <summary>
    /// Looked up again on each use, because every scene command makes a new gamemanager.
    /// </summary>
    static GameManager gm => GameObject.Find("gamemanager").GetComponent<GameManager>();

    [Fact]
    public void LevelStartHidesPanelsAndHintsAfterFourSecondsAndButtonsWithCallAds()
    {
        // 3.9 seconds is 234 frames, just short of the four seconds after which the hints hide.
        // The extra 0.1 adds 6 frames and crosses it.
        Run("scene level0", "wait 3.9");
        Assert.False(Shown("gameover") || Shown("gamefinished") || Shown("sharepanel") || Shown("resurrectionpanel"));
        Assert.False(GameObject.Find("BG music").GetComponent<AudioSource>().mute);
        Assert.True(Platform.recording);
        Assert.True(Shown("gamestarthint") && Shown("taphint"));
        Assert.True(gm.next1.activeSelf && gm.play2.activeSelf);
        Run("wait 0.1");
        Assert.False(Shown("gamestarthint") || Shown("taphint"));

        // With ads, all four end-screen buttons are hidden, unlike the plain level0 run, where
        // next1 and play2 are active.
        Run("scene level4 ads");
        Assert.False(gm.next1.activeSelf || gm.next2.activeSelf || gm.play1.activeSelf || gm.play2.activeSelf);
    }

    [Fact]
    public void ProgressKeepsTheLowestHeightCappedUntilResetAndLevel3CountsFromTheTop()
    {
        // Heights are measured against sumheight 500. On level1, y -125 gives 125/500 = 25%, a
        // later y -50 keeps the lowest point at 25%, and -900 caps at 100%. After a reset at y 30
        // the report shows 0%, and y -50 then gives 10%.
        Assert.Contains("level1 25%", Run("scene level1", "y -125"));
        Assert.Contains("level1 25%", Run("y -50"));
        Assert.Contains("level1 100%", Run("y -900"));
        Assert.Contains("level1 0%", Run("click gamemanager resetplayerminpos", "y 30"));
        Assert.Contains("level1 10%", Run("y -50"));

        // Level3 counts from 500: y 450 gives 10%, y 600 gives -20% because rising above the start
        // is not capped, and y -100 would be 120% but is capped at 100%.
        Assert.Contains("level3 10%", Run("scene level3", "y 450"));
        Assert.Contains("level3 -20%", Run("y 600"));
        Assert.Contains("level3 100%", Run("y -100"));
    }

    [Fact]
    public void CrashThenWatchedAdRevivesAtTheFallbackPosition()
    {
        // The revive lands at the start height (0, 500), not at the crash height 300. The crash
        // also clears the rope's connected body.
        Run("scene level3", "y 300", "hit Crash");
        Assert.True(Shown("resurrectionpanel"));
        Assert.Equal(0, Time.timeScale);
        Assert.Null(gm.Player.GetComponent<SwingController>().joint.connectedBody);

        Platform.WatchNextAd();
        Run("click resurrectionpanel Resurrect");
        Assert.False(Shown("resurrectionpanel"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(new Vector3(0, 500), gm.Player.transform.position);
        Assert.True(gm.Player.activeSelf);
    }

    [Fact]
    public void CrashThenUnwatchedAdEndsTheGameAndShowsTheMenuAfterHalfASecond()
    {
        // The ad is not watched, so Resurrect takes its failed path into GiveUp. The death
        // effect's clone stays at the crash spot (0, -40), and gameover appears after 30 frames,
        // not after 24.
        Run("scene level0", "y -40", "hit Crash", "click resurrectionpanel Resurrect");
        Assert.False(Shown("player") || Shown("taphint") || Shown("resurrectionpanel"));
        Assert.Equal(new Vector3(0, -40), GameObject.Find("deadeffect(Clone)").transform.position);
        Assert.True(Shown("sharepanel"));
        Assert.True(GameObject.Find("BG music").GetComponent<AudioSource>().mute);
        Assert.False(Shown("gameover"));
        Run("wait 0.4");
        Assert.False(Shown("gameover"));
        Run("wait 0.1");
        Assert.True(Shown("gameover"));
    }

    [Fact]
    public void GameOverFreesTheNextButtonsOnlyOnceTheSceneWasFinished()
    {
        // A crash on level1 leaves both buttons locked. Finishing level1 frees them, and they stay
        // free on a later crash because the saved key outlives the scene load.
        Assert.Contains("next1 locked, next2 locked", Run("scene level1", "hit Crash", "click resurrectionpanel GiveUp"));
        Assert.Contains("next1 free, next2 free", Run("scene level1", "touch terminalpoint"));
        Assert.Contains("next1 free, next2 free", Run("scene level1", "hit Crash", "click resurrectionpanel GiveUp"));
    }

    [Fact]
    public void FinishSavesTheLevelAndShowsThePanelAfterHalfASecondButSavesNothingWithCallAds()
    {
        Run("scene level5", "touch terminalpoint");
        Assert.Equal(1, PlayerPrefs.GetInt("level5"));
        Assert.True(Shown("sharepanel"));
        Assert.DoesNotContain("gamefinished", Run("wait 0.4"));
        Assert.Contains("gamefinished", Run("wait 0.1"));

        // An ad-opened level still shows gamefinished but saves no level key.
        Run("scene level6 ads", "touch terminalpoint", "wait 0.5");
        Assert.True(Shown("gamefinished"));
        Assert.False(PlayerPrefs.HasKey("level6"));
    }

    [Fact]
    public void GameOverAndGameFinishEachRunOnceOnly()
    {
        // A second terminalpoint after the share panel closes does not reopen it, and a later
        // GameOver changes nothing.
        Run("scene level0", "touch terminalpoint", "click sharepanel ClosePanel", "touch terminalpoint");
        Assert.False(Shown("sharepanel"));
        Run("click gamemanager GameOver", "wait 0.5");
        Assert.False(Shown("gameover") || Shown("sharepanel"));

        // After a GameOver, GameFinish neither shows gamefinished nor saves level7.
        Run("scene level7", "click gamemanager GameOver", "click gamemanager GameFinish", "wait 0.5");
        Assert.False(Shown("gamefinished"));
        Assert.False(PlayerPrefs.HasKey("level7"));
    }

    [Fact]
    public void SkinPickerShowsUnlocksChoosesAndUnlocksOnlyWithAWatchedAd()
    {
        // With UnlockC saved, skins 0 and 2 are unlocked. Choosing 2 works, and clicking locked
        // skin 4 opens the ads panel. An unwatched ad only hides the panel, while a watched one
        // unlocks skin 4 and chooses it. The chosen skin is the one active in the next level.
        PlayerPrefs.SetInt("UnlockC", 1);
        Assert.StartsWith("unlocked: 0 2 | chosen: 0 | ads panel hidden", Run("scene menu"));
        Assert.StartsWith("unlocked: 0 2 | chosen: 2 |", Run("click modepanel ChoiceModel 2"));
        Assert.Contains("ads panel shown", Run("click modepanel ClickUnlock 4"));
        Assert.StartsWith("unlocked: 0 2 | chosen: 2 | ads panel hidden", Run("click modepanel AdsUnlock"));

        Run("click modepanel ClickUnlock 4");
        Platform.WatchNextAd();
        Assert.StartsWith("unlocked: 0 2 4 | chosen: 4 | ads panel hidden", Run("click modepanel AdsUnlock"));
        Assert.StartsWith("unlocked: 0 2 4 | chosen: 4 | ads panel hidden", Run("click modepanel ClickUnlock 1", "click modepanel CloseUnlock"));

        Assert.Contains("skin 4 |", Run("scene level0"));
    }

    [Fact]
    public void ShareHandsOverTheRunsClip()
    {
        // Two seconds is 120 frames. Recording started in the building frame at the new scene's
        // clock, so the finished clip measures about 2 seconds. sharedClip stays behind clips
        // until Share is clicked.
        Run("scene level0", "wait 2", "touch terminalpoint");
        Assert.False(Platform.recording);
        Assert.Equal(2, Platform.clipLength, 3);
        Assert.NotEqual(Platform.clips, Platform.sharedClip);
        Run("click sharepanel Share");
        Assert.Equal(Platform.clips, Platform.sharedClip);
        Assert.False(Shown("sharepanel"));
    }

    [Fact]
    public void Level2FinishNeedsFiftyCoinsElseShowsTheGameOverHint()
    {
        // Each touch adds a new coin-tagged collider for coinmanager to count. At 49 coins the
        // finish shows gameover with the hint after 30 frames, saves 49 as BestCoin and does not
        // save level2. At 50 coins the level finishes and is saved.
        Run("scene level2");
        for (int i = 0; i < 49; i++)
        {
            Run("touch coin");
        }
        Run("touch terminalpoint", "wait 0.4");
        Assert.False(Shown("gameover") || Shown("gameoverhint"));
        Run("wait 0.1");
        Assert.True(Shown("gameover") && Shown("gameoverhint"));
        Assert.Equal(49, PlayerPrefs.GetInt("BestCoin"));
        Assert.False(PlayerPrefs.HasKey("level2"));

        Run("scene level2");
        for (int i = 0; i < 50; i++)
        {
            Run("touch coin");
        }
        Run("touch terminalpoint", "wait 0.5");
        Assert.True(Shown("gamefinished"));
        Assert.Equal(1, PlayerPrefs.GetInt("level2"));
    }
}
