/*
 * Tests the practice screen and the in-game tutorial. Some tests go through the real scenes and
 * buttons. Others build the tutorial objects by hand with AddTutorial and push its static triggers
 * hub with short action scripts run by Do; each step begun and each progress count are recorded in
 * a list and compared as one comma-joined string. Private fields and the internal event hub are
 * reached by reflection through Field and Hub. Profile flags and tutorial player-prefs are set
 * before the practice scene loads, so the screen sees them when it appears.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.Tutorial;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PracticeTests : GameRun
{
    /// <summary>Signed in and on the practice screen, which stays put, as the main menu's practice button leaves it.</summary>
    static void StartInPractice()
    {
        StartOnNewDevice();
        WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
        Assert.True(RunUntilScene("OutGamePracticeScene"));
        // Two frames let the screen's start-up code run before a test reads or taps its buttons.
        HeadlessEngine.Run(2);
    }

    /// <summary>The tutorial objects of the in-game scene: the triggers hub and the flow controller it drives.</summary>
    static RGTutorial_FlowController AddTutorial(List<string> begun)
    {
        var go = new GameObject("Tutorial");
        // Unity runs a component's Awake only once its object is active. Keeping the object
        // inactive lets the hub, the controller's private hub field and the hook's events all be
        // set up before any of them start.
        go.SetActive(false);
        go.AddComponent<RGTutorial_StaticTriggersHub>();
        var flow = go.AddComponent<RGTutorial_FlowController>();
        // Points the controller's private hub field at this object, which holds the hub, so the
        // controller listens to the triggers that Do raises.
        typeof(RGTutorial_FlowController).GetField("ITriggersHubGameObj", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(flow, go);
        var hook = go.AddComponent<RGTutorial_EventHook>();
        hook.invokePolicy = RGTutorial_EventHook.InvokePolicy.Always;
        hook.OnStepBegin = new RGTutorial_StepIdEvent();
        hook.OnStepEnd = new RGTutorial_StepIdEvent();
        hook.OnStepProgress = new RGTutorial_StepProgressEvent();
        hook.OnStepBegin.AddListener(s => begun.Add(s.ToString()));
        // Only progress with a non-zero total is recorded, as "done/total", e.g. "2/5".
        hook.OnStepProgress.AddListener((s, done, total) => { if (total > 0) begun.Add(done + "/" + total); });
        go.SetActive(true);
        // One tick lets the components start, so triggers raised next reach a controller that is
        // ready.
        HeadlessEngine.Tick();
        return flow;
    }

    /// <summary>A tap on the screen: a press, then the release the hub reports.</summary>
    static void TapScreen()
    {
        HeadlessInput.PressKey(KeyCode.Mouse0);
        HeadlessEngine.Run(2);
    }

    static void Do(string action)
    {
        // The first word picks the action and the second is its argument, e.g. "aim -0.7" raises
        // an aim change of -0.7 and "wait 40" runs 40 frames. Any other first word does nothing.
        string[] w = action.Split(' ');
        switch (w[0])
        {
            case "start": RGTutorial_StaticTriggersHub.InvokeOnTutorialSessionStarted(); break;
            case "play": RGTutorial_StaticTriggersHub.InvokeOnToggleGameplayState(); break;
            case "tap": TapScreen(); break;
            case "reach": RGTutorial_StaticTriggersHub.InvokeOnPlayerReachedBall(); break;
            case "return": RGTutorial_StaticTriggersHub.InvokeOnPlayerReturnsBall(0.5f); break;
            case "aim": RGTutorial_StaticTriggersHub.InvokeOnPlayerAimChanged(float.Parse(w[1])); break;
            case "zone": RGTutorial_StaticTriggersHub.InvokeOnZoneHitByBall(w[1]); break;
            case "wait": HeadlessEngine.Run(int.Parse(w[1])); break;
        }
    }

    [Fact]
    public void PracticeOffersTheFirstTutorialAndTheBackKeyGoesBack()
    {
        StartOnNewDevice();
        WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
        Assert.True(RunUntilScene("OutGamePracticeScene"));
        HeadlessEngine.Run(2);
        // On a new device only the first tutorial button can be used.
        Assert.True(HeadlessEngine.Find("tutorial1Button").GetComponent<Button>().interactable);
        Assert.False(HeadlessEngine.Find("tutorial2Button").GetComponent<Button>().interactable);

        Assert.True(Program.Execute("key escape"));
        Assert.True(RunUntilScene("OutGameMainMenuScene"));

        WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
        Assert.True(RunUntilScene("OutGamePracticeScene"));
        HeadlessEngine.Run(2);
        Tap("trainingMatchButton");
        Assert.True(RunUntilScene("InGameGameScene"));
        Assert.Equal(InGameMode.Practice, InOutGameExchangeLayer.GameMode);
    }

    [Theory]
    [InlineData("tutorial1Button", InGameTutorialMode.FirstPart)]
    [InlineData("tutorial2Button", InGameTutorialMode.SecondPart)]
    [InlineData("tutorial4Button", InGameTutorialMode.FourthPart)]
    public void ATutorialButtonStartsItsPartInTheMatchScene(string button, InGameTutorialMode mode)
    {
        StartOnNewDevice();
        // Going by the unlock table below, a finished part four makes all three tutorial buttons
        // usable.
        Profile.FinishedTutorialPartFour = true;
        WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
        Assert.True(RunUntilScene("OutGamePracticeScene"));
        HeadlessEngine.Run(2);
        Tap(button);
        Assert.True(RunUntilScene("InGameGameScene"));
        Assert.Equal(InGameMode.Tutorial, InOutGameExchangeLayer.GameMode);
        Assert.Equal(mode, InOutGameExchangeLayer.TutorialMode);
        HeadlessEngine.Run(2);
        Assert.True(Object.FindObjectOfType<RGTutorial_FlowController>().IsTutorialActive);
    }

    [Fact]
    public void TheFirstPartFinishedInTheMatchIsSavedAndLeadsToTheSagaMap()
    {
        StartOnNewDevice();
        // Level index 0 is the saga map's first level, which the finished part is saved to.
        InOutGameExchangeLayer.SagaMapLevelIndex = 0;
        WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
        Assert.True(RunUntilScene("OutGamePracticeScene"));
        HeadlessEngine.Run(2);
        Tap("tutorial1Button");
        Assert.True(RunUntilScene("InGameGameScene"));
        HeadlessEngine.Run(2);
        // Hints are answered by direct triggers rather than real play. There is no "start" step,
        // because here the match scene's own tutorial runs.
        foreach (string action in "play,wait 40,tap,tap,reach,reach,reach,reach,reach,return,return,return,tap".Split(','))
        {
            Do(action);
        }

        Assert.True(RunUntilScene("OutGameSagaMapScene", 10));
        Assert.True(Profile.FinishedTutorialPartOne);
        // The first part's finish is saved as progress on the map's first level.
        Assert.Equal(400L, System.Convert.ToInt64(Profile.SagaMapLevelProgress[0]));
        Assert.Equal(InGameTutorialMode.None, InOutGameExchangeLayer.TutorialMode);
    }

    /// <summary>
    /// The saga map's part-two level, after the first solo levels: taps through its messages, the aim arrow moved both
    /// ways, then returns aimed left, centre and right land in those zones of the match scene and finish the part.
    /// </summary>
    [Fact]
    public void ThePartTwoLevelIsFinishedByReturnsAimedIntoTheLeftCentreAndRightZones()
    {
        // Three finished levels put the part-two level fourth on the map, so it is "Play4" and its
        // progress lands at index 3.
        SagaMapTests.OpenMap(400, 400, 400);
        Tap("Play4");
        Assert.True(RunUntilScene("InGameGameScene", 10));
        Assert.Equal(InGameTutorialMode.SecondPart, InOutGameExchangeLayer.TutorialMode);
        HeadlessEngine.Run(2);
        var zones = new List<string>();
        Object.FindObjectOfType<RGTutorial_StaticTriggersHub>().OnZoneHitByBall += zones.Add;
        var flow = Object.FindObjectOfType<RGTutorial_FlowController>();
        // One drag per return hold, in this order, so the three returns are aimed left, centre and
        // right.
        using (var player = new MatchTests.Player("-40 0", "-10 0", "20 0"))
        {
            for (int frame = 0; frame < 6000 && UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "InGameGameScene"; frame++)
            {
                if (flow.CurrentStep == RGTutorial_StepId.MoveArrow_Task)
                {
                    // The arrow task gets a full sweep in one frame: press, drag one way, drag the
                    // other way, release.
                    foreach (string command in new[] { "hold Joystick", "drag Joystick -80 0", "drag Joystick 80 0", "release Joystick" })
                    {
                        Assert.True(Program.Execute(command));
                    }
                }
                else if (flow.CurrentStep.ToString().EndsWith("_Info") && frame % 60 == 0)
                {
                    Assert.True(Program.Execute("key mouse0"));
                }
                else
                {
                    player.Step();
                }
            }
        }

        // Non-zone names are filtered out, but the three zones must be hit in exactly this order
        // with nothing else between them.
        Assert.Equal(new[] { "ZoneLeft", "ZoneCenter", "ZoneRight" }, zones.Where(z => z.StartsWith("Zone")));
        Assert.True(RunUntilScene("OutGameSagaMapScene", 10));
        Assert.True(Profile.FinishedTutorialPartTwo);
        Assert.Equal(400L, System.Convert.ToInt64(Profile.SagaMapLevelProgress[3]));
        UserDataManager.Instance.AchievementManager.TryGetAchievementByLabel("CompleteTutorialTwo", out WelnoNexAchievement achievement);
        Assert.Equal(WelnoNexAchievementState.Unlocked, achievement.State);
    }

    [Fact]
    public void InTheMatchThePlayerReachingABallCountsOnceForEachServe()
    {
        StartInPractice();
        Tap("tutorial1Button");
        Assert.True(RunUntilScene("InGameGameScene"));
        HeadlessEngine.Run(2);
        var flow = Object.FindObjectOfType<RGTutorial_FlowController>();
        var reached = new List<int>();
        int frame = 0;
        // Records the frame of each progress report for the move-to-ball task, skipping the 0/5
        // report.
        flow.OnTutorialStepProgress += (step, done, total) => { if (step == RGTutorial_StepId.MoveTowardsTheBall_Task && done > 0) reached.Add(frame); };
        for (; frame < 3000 && flow.CurrentStep != RGTutorial_StepId.ReturnTheBallXTimes_Task; frame++)
        {
            // Taps only while the step is before the task, going by the enum's order, to get past
            // the info messages. The task itself is driven by the match's own serves.
            if (frame % 60 == 0 && flow.CurrentStep < RGTutorial_StepId.MoveTowardsTheBall_Task)
            {
                HeadlessInput.PressKey(KeyCode.Mouse0);
            }
            HeadlessEngine.Tick();
        }

        Assert.Equal(RGTutorial_StepId.ReturnTheBallXTimes_Task, flow.CurrentStep);
        Assert.Equal(5, reached.Count);
        // Pairs each report with the one before it, e.g. frames [100, 400] give a gap of 300.
        // Every gap must be at least 240 frames.
        Assert.All(reached.Skip(1).Zip(reached, (b, a) => b - a), gap => Assert.True(gap >= 240, "one report a serve"));
    }

    // Completed parts, matches won and lost since the last part: tutorial buttons 1, 2, 4 usable, locks 2, 3, 4 shown.
    [Theory]
    [InlineData(0, 0, 0, "100", "000")]
    [InlineData(1, 1, 2, "100", "111")]
    [InlineData(1, 4, 0, "110", "011")]
    [InlineData(1, 1, 7, "110", "011")]
    [InlineData(2, 2, 2, "110", "011")]
    [InlineData(2, 3, 5, "110", "001")]
    [InlineData(4, 0, 0, "111", "000")]
    public void PracticeUnlocksTutorialPartsByCompletionAndMatchesSince(int parts, int won, int lost, string usable, string locks)
    {
        StartOnNewDevice();
        Profile.FinishedTutorialPartOne = parts >= 1;
        Profile.FinishedTutorialPartTwo = parts >= 2;
        Profile.FinishedTutorialPartFour = parts >= 4;
        RGTutorial_PlayerPrefs.SetNumberOfMatchesWonAfterLastTutorial(won);
        RGTutorial_PlayerPrefs.SetNumberOfMatchesLostAfterLastTutorial(lost);
        WelnoNexSceneManager.LoadScene(RGScenes.OutGamePracticeScene);
        Assert.True(RunUntilScene("OutGamePracticeScene"));
        HeadlessEngine.Run(2);

        // A name counts as "1" when its object is found and, for a button, can be used, or, for
        // anything else, is active. A missing object gives "0".
        string Flags(params string[] names) => string.Concat(names.Select(n => HeadlessEngine.Find(n) is GameObject g && (g.GetComponent<Button>() is Button b ? b.interactable : g.activeSelf) ? "1" : "0"));
        Assert.Equal(usable, Flags("tutorial1Button", "tutorial2Button", "tutorial4Button"));
        Assert.Equal(locks, Flags("tutorial2LockObject", "tutorial3LockObject", "tutorial4LockObject"));
    }

    /// <summary>
    /// Each entry is a part, its action script and the steps and progress it must produce, ending
    /// with None once the part is over. Repeating a zone does not add progress: in part two, a
    /// second ZoneRight stays at 1/3.
    /// </summary>
    public static TheoryData<InGameTutorialMode, string, string> Parts => new TheoryData<InGameTutorialMode, string, string>
    {
        { InGameTutorialMode.FirstPart, "start,play,wait 40,tap,tap,reach,reach,reach,return,reach,reach,return,tap,return,return,return,tap",
          "WaitingForGameplayState,WaitingForInGameUIToAppear,WelcomeMessage_Info,HoldYourPhone_Info,0/5,MoveTowardsTheBall_Task,1/5,2/5,3/5,5/5,0/3,ReturnTheBallXTimes_Task,1/3,2/3,3/3,FirstPartFinished_Info,None" },
        { InGameTutorialMode.SecondPart, "start,play,wait 40,tap,aim 0.3,aim -0.7,aim -0.9,aim 0.7,wait 60,wait 40,zone ZoneRight,zone ZoneRight,zone ZoneCenter,zone ZoneLeft,tap",
          "WaitingForGameplayState,WaitingForInGameUIToAppear,SecondPartWelcome_Info,0/2,MoveArrow_Task,0/2,1/2,1/2,2/2,BeforeAimingReturn_Delay,0/3,AimReturnHit_Task,1/3,1/3,2/3,3/3,SecondPartFinished_Info,None" },
        { InGameTutorialMode.FourthPart, "start,play,wait 40,tap,tap,zone LobZone,zone DropZone,zone DropZone,zone DropZone,tap,tap,zone DropZone,zone LobZone,zone LobZone,zone LobZone,tap",
          "WaitingForGameplayState,WaitingForInGameUIToAppear,FourthPartWelcome_Info,HowToShort_Info,0/3,PerformDrops_Task,1/3,2/3,3/3,AfterDrops_Info,HowToLob_Info,0/3,PerformLobs_Task,1/3,2/3,3/3,AfterLobs_Info,None" },
    };

    [Theory]
    [MemberData(nameof(Parts))]
    public void TheFlowControllerWalksEachTutorialPartThroughItsSteps(InGameTutorialMode mode, string actions, string steps)
    {
        StartInPractice();
        InOutGameExchangeLayer.TutorialMode = mode;
        var begun = new List<string>();
        RGTutorial_FlowController flow = AddTutorial(begun);

        foreach (string action in actions.Split(','))
        {
            Do(action);
            if (action == "start")
            {
                // The tutorial must be active straight after the session start, before any
                // gameplay trigger.
                Assert.True(flow.IsTutorialActive);
            }
        }

        Assert.Equal(steps, string.Join(",", begun));
        // After the last tap the part is finished: the controller is inactive and back at None.
        Assert.False(flow.IsTutorialActive);
        Assert.Equal(RGTutorial_StepId.None, flow.CurrentStep);
    }

    [Fact]
    public void TheWelcomeWaitsHalfASecondAndTasksIgnoreTaps()
    {
        StartInPractice();
        InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.FirstPart;
        var begun = new List<string>();
        RGTutorial_FlowController flow = AddTutorial(begun);
        Do("play");
        // Gameplay toggled before the session starts is ignored, and no step begins.
        Assert.Equal(RGTutorial_StepId.None, flow.CurrentStep);
        Do("start");
        Do("play");
        // At 25 frames after gameplay starts, the UI step is still waiting. By 35 frames the
        // welcome has begun.
        Do("wait 25");
        Assert.Equal(RGTutorial_StepId.WaitingForInGameUIToAppear, flow.CurrentStep);
        Do("wait 10");
        Assert.Equal(RGTutorial_StepId.WelcomeMessage_Info, flow.CurrentStep);
        Do("tap");
        Do("tap");
        // The first two taps pass the two info messages. The third tap and the return both land on
        // the move-to-ball task, which does not advance.
        Do("tap");
        Do("return");
        Assert.Equal(RGTutorial_StepId.MoveTowardsTheBall_Task, flow.CurrentStep);
    }

    // Finishing a part saves it on the profile; the counters of matches since the last part restart only the first time.
    [Theory]
    [InlineData(InGameTutorialMode.FirstPart, false, 0, 0)]
    [InlineData(InGameTutorialMode.FirstPart, true, 3, 2)]
    [InlineData(InGameTutorialMode.SecondPart, false, 0, 0)]
    [InlineData(InGameTutorialMode.SecondPart, true, 3, 2)]
    [InlineData(InGameTutorialMode.FourthPart, false, 0, 0)]
    [InlineData(InGameTutorialMode.FourthPart, true, 3, 2)]
    public void FinishingAPartIsKeptAndRestartsTheMatchCountersOnlyTheFirstTime(InGameTutorialMode mode, bool doneBefore, int won, int lost)
    {
        StartInPractice();
        // Only the part under test may be marked finished beforehand.
        Profile.FinishedTutorialPartOne = mode == InGameTutorialMode.FirstPart && doneBefore;
        Profile.FinishedTutorialPartTwo = mode == InGameTutorialMode.SecondPart && doneBefore;
        Profile.FinishedTutorialPartFour = mode == InGameTutorialMode.FourthPart && doneBefore;
        RGTutorial_PlayerPrefs.SetNumberOfMatchesWonAfterLastTutorial(3);
        RGTutorial_PlayerPrefs.SetNumberOfMatchesLostAfterLastTutorial(2);
        InOutGameExchangeLayer.TutorialMode = mode;
        AddTutorial(new List<string>());
        // Reuses that part's script from Parts, which runs it to the end.
        foreach (string action in ((string)Parts.First(p => (InGameTutorialMode)p[0] == mode)[1]).Split(','))
        {
            Do(action);
        }
        // Gives the finish time to be saved before the restart.
        HeadlessEngine.Run(10);

        // Restarting and refreshing the cache shows what was saved, not what is cached in memory.
        Restart();
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
        RGTutorial_PlayerPrefs.RefreshCachedValues();
        Assert.Equal(mode == InGameTutorialMode.FirstPart, RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted());
        Assert.Equal(mode == InGameTutorialMode.SecondPart, RGTutorial_PlayerPrefs.GetIsSecondPartIsCompleted());
        Assert.Equal(mode == InGameTutorialMode.FourthPart, RGTutorial_PlayerPrefs.GetIsFourthPartIsCompleted());
        // A part finished for the first time resets the counters to 0. When it was finished
        // before, they keep 3 and 2.
        Assert.Equal(won, RGTutorial_PlayerPrefs.GetNumberOfMatchesWonAfterLastTutorial_Cached());
        Assert.Equal(lost, RGTutorial_PlayerPrefs.GetNumberOfMatchesLostAfterLastTutorial_Cached());
        Assert.Equal(won + lost, RGTutorial_PlayerPrefs.GetNumberOfMatchesPlayerAfterLastTutorial_Cached());
    }

    /// <summary>
    /// Reads a private field of the component's own type. A field holding a component gives back
    /// that component's object; otherwise the value is cast to GameObject.
    /// </summary>
    static GameObject Field(Component c, string name) => c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c) is Component f ? f.gameObject
        : (GameObject)c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(c);

    /// <summary>Raises one of the match's events (GameEventsHub is internal to the game).</summary>
    static void Hub(string name, params object[] args) => ((System.Delegate)HeadlessEngine.FindType("Selrolor.WelnoNex.GameEventsHub").GetField(name).GetValue(null)).DynamicInvoke(args);

    // The press-hold-release hint: which of its visuals each joystick event shows (root, prepare, hold, release).
    [Theory]
    [InlineData("prepare", "1100")]
    [InlineData("hold", "1010")]
    [InlineData("release", "1001")]
    [InlineData("hide", "0000")]
    public void ThePressHoldReleaseHintFollowsTheJoystickEvents(string evt, string shown)
    {
        StartInPractice();
        var hint = HeadlessEngine.Spawn<PressHoldReleaseTutorial>();
        HeadlessEngine.Tick();
        // All four visuals start hidden, in the order root, prepare, hold, release.
        Assert.Equal("0000", string.Concat(new[] { "visualRoot", "prepareVisualRoot", "holdVisualRoot", "releaseVisualRoot" }.Select(n => Field(hint, n).activeSelf ? "1" : "0")));
        switch (evt)
        {
            case "prepare": Hub("OnTutorialJoystickPrepareTime"); break;
            case "hold": Hub("OnTutorialJoystickHoldTime", 1.25f); break;
            case "release": Hub("OnTutorialJoystickReleaseTime"); break;
            // Hide is tested after a prepare, so it must turn off visuals that were showing.
            case "hide": Hub("OnTutorialJoystickPrepareTime"); Hub("OnTutorialJoystickHideTime"); break;
        }
        Assert.Equal(shown, string.Concat(new[] { "visualRoot", "prepareVisualRoot", "holdVisualRoot", "releaseVisualRoot" }.Select(n => Field(hint, n).activeSelf ? "1" : "0")));
        if (evt == "hold")
        {
            var mask = Field(hint, "holdPanelFMask").GetComponent<RectTransform>();
            Assert.Equal(0f, mask.offsetMax.y, 3);
            Hub("OnTutorialJoystickHoldTime", 0.25f);
            // The hold panel's mask follows the hold time passed in: its top offset is 0 at 1.25
            // and -75 at 0.25.
            Assert.Equal(-75f, mask.offsetMax.y, 3);
        }
        Assert.True(PressHoldReleaseTutorial.ShouldBeEnabled());
        Profile.FinishedTutorialPartFour = true;
        // The hint stays enabled only until part four is finished.
        Assert.False(PressHoldReleaseTutorial.ShouldBeEnabled());
        Object.Destroy(hint.gameObject);
        // Destroying the hint and ticking removes it before the test's other checks run.
        HeadlessEngine.Tick();
    }

    // Outside matchmaking and solo matches the information bars hide their bottom bar.
    [Theory]
    [InlineData(InGameMode.Matchmaking, false)]
    [InlineData(InGameMode.SoloMode, false)]
    [InlineData(InGameMode.Tutorial, true)]
    [InlineData(InGameMode.Practice, true)]
    public void TheInformationBarHiderHidesTheBottomBarOutsideMatchmakingAndSolo(InGameMode mode, bool hidden)
    {
        StartInPractice();
        // The mode is set before the hider is spawned, so the hider sees it when it starts.
        InOutGameExchangeLayer.GameMode = mode;
        var hider = HeadlessEngine.Spawn<RGTutorial_InformationBarHider>();
        HeadlessEngine.Tick();
        // Two reflection steps: the hider's private informationBars object, then that controller's
        // private bottomBar.
        var bottomBar = Field(Field(hider, "informationBars").GetComponent<Selrolor.WelnoNex.UI.InformationBarsController>(), "bottomBar").GetComponent<RectTransform>();
        // A hidden bar is moved down by its own height. A shown bar stays at 0.
        Assert.Equal(hidden ? -bottomBar.sizeDelta.y : 0f, bottomBar.anchoredPosition.y);
    }
}
