/*
 * Plays a catapult game through the static Game helpers, one scenario per test. Each test starts
 * scene 1, optionally with preset key-value pairs, and sends scripted commands such as method
 * calls, hits and waits through Do. It then checks UI text, object visibility, audio state,
 * PlayerPrefs and the engine's scene, quit and line records. Several tests loop over random rounds
 * until every target or point value has been seen, with a cap on the number of rounds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

public class PlayTests
{
    /// <summary>
    /// Expected catapult yaw for target index 0, 1 and 2: 180 degrees, turned 11 degrees either way
    /// for the side targets.
    /// </summary>
    static readonly float[] catapultAngles = { 169f, 180f, 191f };

    [Fact]
    public void RoundStartsWithOneTargetBallCarAndTheChosenAxe()
    {
        Start(1, ("SelectAxe", 2), ("SelectEnv", 1));
        // Index of the one target, out of three, that this round uses; only its target and line
        // may be visible.
        int i = BallLauncher.randomIndex;
        var character = Get<CharaterScript>("Character");
        Assert.Equal("0", Text("Score"));
        Assert.Equal("3", Text("Tries"));
        for (int k = 0; k < 3; k++)
        {
            Assert.Equal(k == i, Shown("Target" + k));
            Assert.Equal(k == i, Shown("Line" + k));
            Assert.Equal(k == 2, Shown("Axe" + k));
        }
        // The slider starts at the launcher's arrayfloat entry for the chosen target.
        Assert.Equal(Get<BallLauncher>("Launcher").arrayfloat[i], Get<Slider>("Slider").value);
        Transform ball = Obj("Pumpkin(Clone)").transform;
        Assert.Same(Obj("BallBack").transform, ball.parent);
        // Positions are compared as rounded strings, so small float differences after reparenting
        // still match.
        Assert.Equal(Obj("BallBack").transform.position.ToString(), ball.position.ToString());
        Assert.True(Car().transform.GetChild(0).gameObject.activeSelf);
        Assert.Equal(character.pos[i], character.transform.position);
        Assert.Equal(character.rot[i].y, character.transform.eulerAngles.y, 3);
        Assert.Equal(catapultAngles[i], Obj("Catapult").transform.eulerAngles.y, 3);
        Assert.True(Shown("Desert1(Clone)"));
        Assert.Equal("SkyNight", RenderSettings.skybox.name);
        Assert.Equal(1, Count("Banner shown"));
    }

    [Fact]
    public void ThrowCutsTheRopeAndLandsOnEachTarget()
    {
        Start(1);
        var launcher = Get<BallLauncher>("Launcher");
        var animator = Get<Animator>("Character");
        var seen = new HashSet<int>();
        // Runs rounds until all three target indices have come up, capped at 60 so an unlucky
        // random sequence fails at the final assert instead of looping forever.
        for (int round = 0; seen.Count < 3 && round < 60; round++)
        {
            int i = BallLauncher.randomIndex;
            Do("Character characterCutRopeAnim", "hit Axe0 Rope", "Character hitSoundSFXFunc", "Character cataPultAnimFunc");
            Assert.True(animator.GetBool("AxeHit"));
            Assert.False(Shown("Rope"));
            Assert.True(Get<AudioSource>("HitSound").isPlaying);
            Assert.True(Get<Animator>("Catapult").GetBool("pull"));
            Transform ball = Obj("Stone(Clone)").transform;
            // Flight time is the rise to the apex plus the fall from it: sqrt(-2h/g) +
            // sqrt(2·drop/g), where drop is negative when the target is below the apex. With h=5,
            // g=-10 and ball and target both at y=0, drop=-5 and flight = 1 + 1 = 2 seconds.
            float rise = launcher.h, drop = launcher.target[i].position.y - ball.position.y - launcher.h;
            float flight = Mathf.Sqrt(-2 * rise / launcher.gravity) + Mathf.Sqrt(2 * drop / launcher.gravity);
            Do("Catapult pullBallFunc");
            Assert.Null(ball.parent);
            // Clearing AxeHit and cutting again while the ball flies must leave it false, so no
            // second throw starts mid-flight.
            animator.SetBool("AxeHit", false);
            // Waits two frames short of the computed flight, so the ball should be just before the
            // target.
            Do("Character characterCutRopeAnim", "wait " + (flight - 2 * Engine.FrameTime).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.False(animator.GetBool("AxeHit"));
            // Within the ball's travel in one frame.
            Assert.InRange((ball.position - launcher.target[i].position).magnitude, 0f, 1f);
            // Hitting the current car ends the round, and the rope must be back for the next
            // throw.
            Do("hit Stone(Clone) " + Car().name);
            Assert.True(Shown("Rope"));
            seen.Add(i);
        }
        Assert.Equal(3, seen.Count);
    }

    [Fact]
    public void CarHitsScoreByCarAndATryLandsOnMultiplesOf200()
    {
        Start(1);
        var values = new HashSet<int>();
        for (int round = 0; values.Count < 3 && round < 200; round++)
        {
            GameObject car = Car();
            // The car's points come from the digit at position 3 of its name: 1 or 5 give 20, 2
            // gives 40, any other gives 30.
            int index = car.name[3] - '0', points = index == 1 || index == 5 ? 20 : index == 2 ? 40 : 30;
            // Even rounds preset the score to 400 minus the points, so the hit lands on 400 and
            // one try is expected as a bonus. Odd rounds start at 190, so the result (210, 220 or
            // 230) is not a multiple of 200 and tries stay the same.
            int score = round % 2 == 0 ? 400 - points : 190, tries = PlayerPrefs.GetInt("HitTries") + (round % 2 == 0 ? 1 : 0);
            PlayerPrefs.SetInt("CurrentScore", score);
            Do("Catapult pullBallFunc");
            // Taken before the hit because the car is replaced afterwards, and the popup must
            // appear at its old screen point.
            Vector3 at = Camera.main.WorldToScreenPoint(car.transform.position);
            Do("hit Stone(Clone) " + car.name);
            Assert.Equal(points.ToString(), Text("PopUpPoints"));
            Assert.Equal(at, Obj("PopUpPoints").transform.position);
            Assert.Equal((score + points).ToString(), Text("Score"));
            Assert.Equal(tries.ToString(), Text("Tries"));
            Assert.NotSame(car, Car());
            Assert.False(BallLauncher.isBallLaunch);
            values.Add(points);
        }
        Assert.Equal(3, values.Count);
    }

    /// <summary>
    /// Each miss launches the ball and has it land on the ground.
    /// </summary>
    static void Miss(int times)
    {
        for (int i = 0; i < times; i++)
            Do("Catapult pullBallFunc", "hit Stone(Clone) Ground");
    }

    [Fact]
    public void MissesCostTriesAndTheLastEndsTheGame()
    {
        Start(1, ("HighScore", 100), ("ShowRateUS", 2));
        // Scores one car hit first, so the expected high score differs from the preset 100.
        Do("hit Stone(Clone) " + Car().name);
        int score = int.Parse(Text("Score"));
        Miss(1);
        Assert.True(Shown("PopUpMissed"));
        Assert.Equal("2", Text("Tries"));
        // The missed popup hides within one second.
        Do("wait 1");
        Assert.False(Shown("PopUpMissed"));
        Miss(2);
        Assert.Equal("0", Text("Tries"));
        Assert.False(Shown("GameButtons"));
        Assert.True(Get<Text>("Failed").enabled);
        // Timeline after the last miss: the fail sound plays by 1.5 s, the interstitial shows by
        // 2.6 s, and the fail dialog appears after 2.6 s but by 3.7 s.
        Do("wait 1.5");
        Assert.True(Get<AudioSource>("LevelFailSound").isPlaying);
        Assert.False(Get<AudioSource>("GamePlaySound").isPlaying || Get<Text>("Failed").enabled || Shown("RateUsDialog"));
        Do("wait 1.1");
        Assert.Equal(1, Count("Interstitial shown"));
        Assert.False(Shown("GameFailDialog"));
        Do("wait 1.1");
        Assert.True(Shown("GameFailDialog"));
        Assert.Equal(1, Count("Failed Dialog"));
        Assert.Equal(100 + score, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal((100 + score).ToString(), Text("HighScore"));
        Do("Launcher homeBtnClick", "Menu dialogBoxON AxeSelection");
        // The axe shop shows the cash with a leading space.
        Assert.Equal(" " + (100 + score), Text("AxeCash"));
    }

    [Fact]
    public void FailDialogAndRateUsButtons()
    {
        Start(1, ("ShowRateUS", 3));
        Miss(3);
        Do("wait 1.6");
        Assert.True(Shown("RateUsDialog"));
        // The rating link is passed as an argument, and the resulting OpenURL is checked in the
        // captured output.
        Do("Launcher likeit https://example.org/rate", "Launcher laterBtn", "RateUsDialog SetActive false", "wait 2.1");
        Assert.Contains("OpenURL: https://example.org/rate", Output.ToString());
        Assert.True(Shown("GameFailDialog"));
        Do("Launcher restartBtClick");
        Assert.Equal("3", Text("Tries"));
        Assert.Equal("0", Text("Score"));
        Assert.True(Get<AudioSource>("GamePlaySound").isPlaying);
        Assert.False(Get<AudioSource>("LevelFailSound").isPlaying);
        PlayerPrefs.SetInt("ShowRateUS", 6);
        Miss(3);
        Do("wait 1.6", "Launcher neverShowRateUs", "RateUsDialog SetActive false", "wait 2.1");
        Assert.Equal(1, PlayerPrefs.GetInt("NeverShow"));
        Assert.True(Shown("GameFailDialog"));
        // The rewarded video restores play with 5 tries, which is why the next round needs five
        // misses.
        Do("Launcher ShowRewardBasedVideoFunc");
        Assert.Equal(1, Count("Rewarded video shown"));
        Assert.Equal("5", Text("Tries"));
        Assert.False(Shown("GameFailDialog"));
        Assert.True(Shown("GameButtons"));
        // With NeverShow set, the rate dialog stays hidden after the third fail.
        PlayerPrefs.SetInt("ShowRateUS", 9);
        Miss(5);
        Do("wait 1.6");
        Assert.False(Shown("RateUsDialog"));
        Do("wait 2.1");
        Assert.True(Shown("GameFailDialog"));
        Do("Launcher homeBtnClick");
        Assert.Equal(0, Engine.SceneIndex);
        Assert.Equal(1, Count("Banner hidden"));
    }

    [Fact]
    public void CarLeavingTheRoadIsReplacedAndCostsNoTry()
    {
        Start(1);
        GameObject car = Car();
        // A car reaching the road end is removed from the engine's objects and replaced.
        Do("hit RoadEnd " + car.name);
        Assert.DoesNotContain(car, Engine.Objects);
        Assert.NotSame(car, Car());
        Assert.Equal("3", Text("Tries"));
    }

    [Fact]
    public void PauseDialogTogglesSoundRestartsGoesHomeAndQuits()
    {
        Start(1);
        Do("PauseDialog SetActive true", "PauseDialog soundON_OFFClick");
        // Default 1 means a missing key counts as sound on; one toggle stores 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1));
        Assert.True(Shown("PauseSoundON"));
        Assert.False(Shown("PauseSoundOFF") || Shown("Sounds"));
        // A second toggle restores both indicators, then exit must set the engine's quit flag.
        Do("PauseDialog soundON_OFFClick", "PauseDialog exitBtn");
        Assert.True(Shown("PauseSoundOFF") && Shown("Sounds"));
        Assert.True(Engine.Quit);
        Do("PauseDialog restartBTn");
        Assert.Equal(1, Engine.SceneIndex);
        Assert.False(Shown("PauseDialog"));
        Do("PauseDialog homeBtnClick");
        Assert.Equal(0, Engine.SceneIndex);
    }

    [Fact]
    public void SoundFxPlaysOnlyWithSoundOn()
    {
        Start(1, ("Sound", 0));
        Do("SoundFX playMusicFX");
        Assert.False(Get<AudioSource>("SoundFX").isPlaying);
        PlayerPrefs.SetInt("Sound", 1);
        Do("SoundFX playMusicFX");
        Assert.True(Get<AudioSource>("SoundFX").isPlaying);
    }

    [Fact]
    public void KadduTurnsAtVectorTimesSpeed()
    {
        Start(1);
        float before = Obj("Kaddu").transform.eulerAngles.y;
        Do("wait 1");
        // The turn over one second must be about 30 degrees, within 0.1 either way.
        Assert.InRange(Obj("Kaddu").transform.eulerAngles.y - before, 29.9f, 30.1f);
    }

    [Fact]
    public void ArcLineHoldsItsArc()
    {
        Start(1);
        var line = Get<LineRenderer>("ArcLine");
        // Eleven points, so index 5 is the middle. The arc ends 10.19 units out at height 0 and
        // peaks at 2.55 in the middle.
        Assert.Equal(11, line.positionCount);
        Assert.Equal(10.19f, line.GetPosition(10).x, 2);
        Assert.Equal(0f, line.GetPosition(10).y, 2);
        Assert.Equal(2.55f, line.GetPosition(5).y, 2);
    }

    [Fact]
    public void DebugPathIsDrawnToTheTargetWhileNoBallFlies()
    {
        Start(1);
        Do("Launcher debugPath true");
        // Debug drawing gives 30 segments that end at the active target. Once the ball is
        // launched, no lines are recorded.
        Assert.Equal(30, Engine.Lines.Count);
        Assert.Equal(Obj("Target" + BallLauncher.randomIndex).transform.position.ToString(), Engine.Lines.Last().to.ToString());
        Do("Catapult pullBallFunc");
        Assert.Empty(Engine.Lines);
    }
}
