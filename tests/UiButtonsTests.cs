/*
 * Tests that drive the real uiButtons through Engine. Each test sets
 * LevelSelectionRikshaw.LevelNo, loads the gameplay scene with Engine.Begin, then steps it with
 * Wait, Click or Escape and checks the scene objects and the static engine values. A scene load
 * clears the scene's objects and pending Invokes, but it keeps Time.time, Time.timeScale,
 * AudioListener.volume, PlayerPrefs and StaticVariables. So tests set those values beforehand when
 * a result depends on them.
 */
using UnityEngine;
using Xunit;

// The engine's state is global, as in Unity, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real uiButtons on the example's scene, in frames of 0.25 s. Loading the scene plays
/// its first frame, so the clock holds 0.25 s less than the level's limit once it has begun.
/// </summary>
public class UiButtonsTests
{
    static uiButtons Begin(int level)
    {
        // Engine.Begin loads the scene, runs Awake and Start, and plays the first frame, all
        // inside this call, so LevelNo must be set first.
        LevelSelectionRikshaw.LevelNo = level;
        Engine.Begin();
        // BuildScene makes a new controller on every gameplay load, so this reference becomes
        // stale after a restart.
        return Engine.ui;
    }

    [Fact]
    public void LevelSetUpActivatesThatLevelAndMovesThePlayerOntoItsStart()
    {
        // Setting these to zero first proves that level set-up restores them, rather than the
        // defaults of 1 simply surviving.
        Time.timeScale = 0;
        AudioListener.volume = 0;
        uiButtons ui = Begin(8);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Assert.Equal(650, ui.TotalSeconds);
        // Level numbers start at 1 and the arrays at 0, so level 8 is index 7.
        Assert.Equal(new[] { 7 }, Enumerable.Range(0, 10).Where(i => ui.Levels[i].activeSelf && ui.levelNoSprite[i].activeSelf && ui.TruckLoad[i].activeSelf));
        Assert.Equal(new[] { true, true, true, false, true }, ui.Character.Select(c => c.activeSelf));
        Transform player = GameObject.FindGameObjectWithTag("Player").transform;
        // BuildScene puts start marker 7 at (800, 0, 80) with a yaw of 3.5 radians.
        Assert.Equal((ui.position[7].transform.position, ui.position[7].transform.rotation), (player.position, player.rotation));
        Assert.True(ui.btnNext.activeSelf);
    }

    [Fact]
    public void LastLevelHidesNextAndAnyOtherNumberActivatesNothing()
    {
        Assert.False(Begin(10).btnNext.activeSelf);
        // This second load drops the first scene's objects, so the assertion below sees only the
        // level-11 scene.
        uiButtons ui = Begin(11);
        Assert.Equal(900, ui.TotalSeconds);
        Assert.DoesNotContain(ui.Levels.Concat(ui.levelNoSprite).Concat(ui.TruckLoad).Concat(ui.Character), o => o.activeSelf);
    }

    [Fact]
    public void BannerHidesAfterFiveSecondsOfPlayNotCountingPauses()
    {
        uiButtons ui = Begin(1);
        Engine.Click("pause");
        Engine.Wait(10);
        Engine.Click("resume");
        // While paused, deltaTime is zero, so play time here is 0.25 from the first frame, plus
        // 0.25 from the resume click's frame, plus 4, which is 4.5 s.
        Engine.Wait(4);
        Assert.True(ui.levelSprites.activeSelf);
        // The two extra frames bring play time to exactly 5 s.
        Engine.Wait(0.5f);
        Assert.False(ui.levelSprites.activeSelf);
    }

    [Fact]
    public void StartShowsTheSavedScoreAndTheLevelsLimit()
    {
        PlayerPrefs.SetInt("score", 75);
        StaticVariables.PivotChange = 2;
        uiButtons ui = Begin(1);
        Assert.Equal(("75", "05 : 00", 0), (ui.score.text, ui.screenTimer.text, StaticVariables.PivotChange));
    }

    [Fact]
    public void ClockShowsMinutesAndSecondsAndTurnsRedInTheLastNine()
    {
        uiButtons ui = Begin(1);
        Engine.Wait(55);
        Assert.Equal("04 : 05", ui.screenTimer.text);
        // 290.25 s of the 300 s limit have now passed; the next quarter second enters the last
        // nine.
        Engine.Wait(235);
        Assert.Equal("00 : 10", ui.screenTimer.text);
        Assert.False(ui.screenTimer.color == Color.red || ui.ScreenTimerGameObject.activeSelf);
        Engine.Wait(0.25f);
        Assert.Equal(("00 : 09", Color.red, "  09"), (ui.screenTimer.text, ui.screenTimer.color, ui.ScreenTimerGameObject.GetComponent<UnityEngine.UI.Text>().text));
        Assert.True(ui.ScreenTimerGameObject.activeSelf);
    }

    [Fact]
    public void TimeUpShowsTheFailDialogAndFreezesTime()
    {
        uiButtons ui = Begin(1);
        // With the first frame included, this brings game time to exactly the 300 s limit.
        Engine.Wait(299.75f);
        Assert.False(ui.failedDia.activeSelf);
        Engine.Wait(10);
        Assert.True(ui.failedDia.activeSelf);
        Assert.Equal(("00 : 00", 0f), (ui.screenTimer.text, Time.timeScale));
    }

    [Fact]
    public void PauseHoldsTheClockAndResumeRunsItOn()
    {
        uiButtons ui = Begin(1);
        Engine.Click("pause");
        Assert.True(ui.pauseDia.activeSelf);
        Assert.Equal((0f, 0f), (Time.timeScale, AudioListener.volume));
        // Paused frames add no game time, so the clock stays where the first frame left it.
        Engine.Wait(10);
        Assert.Equal("04 : 59", ui.screenTimer.text);
        Engine.Click("resume");
        Assert.False(ui.pauseDia.activeSelf);
        Assert.Equal((1f, 1f), (Time.timeScale, AudioListener.volume));
        Engine.Wait(1);
        Assert.Equal("04 : 58", ui.screenTimer.text);
    }

    [Fact]
    public void RestartSetsTheLevelUpAnew()
    {
        uiButtons old = Begin(1);
        Engine.Wait(10);
        Engine.Click("pause");
        Engine.Click("restart");
        // A new controller shows the click's frame completed a load that rebuilt the scene.
        Assert.NotSame(old, Engine.ui);
        Assert.True(Engine.ui.levelSprites.activeSelf && Engine.ui.Levels[0].activeSelf);
        Assert.Equal(("05 : 00", 1f, 1f), (Engine.ui.screenTimer.text, Time.timeScale, AudioListener.volume));
    }

    [Fact]
    public void HornPlaysAndTheCameraStepsThroughFourPivots()
    {
        uiButtons ui = Begin(1);
        Engine.Click("HornBtn");
        Assert.True(ui.hornSound.isPlaying);
        int[] pivots = Enumerable.Range(0, 4).Select(_ => { Engine.Click("CameraChange"); return StaticVariables.PivotChange; }).ToArray();
        Assert.Equal(new[] { 1, 2, 3, 0 }, pivots);
    }

    [Fact]
    public void NextMainAndEscapeLoadTheirScenes()
    {
        Begin(1);
        // Click returns false when the completed load is not the gameplay scene.
        Assert.False(Engine.Click("next"));
        Assert.Equal(3, Application.loadedLevel);
        Begin(1);
        Engine.Click("main");
        Assert.Equal(1, Application.loadedLevel);
        Begin(1);
        Engine.Escape();
        Assert.Equal(Engine.GameplayScene - 1, Application.loadedLevel);
    }
}
