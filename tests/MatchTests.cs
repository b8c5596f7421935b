/*
 * Drives whole matches in the headless engine and checks what they produce: scoring, fees and
 * prizes, the AI level chosen, how the ball is judged, pausing and the back key. Each match test
 * signs in on a new device through StartMatch, which fills InOutGameExchangeLayer the way the
 * menus would and then loads the game scene. The constructor subscribes to score changes, so every
 * score update is appended to scores, and tests read its first and last entries. The nested Player
 * turns the game's hint events into joystick commands, one frame at a time. Some tests let Player
 * play, others move the ball themselves.
 */
using Selrolor.WelnoNex.Tutorial;
using System;
using System.Collections.Generic;
using System.Linq;
using DarkTonic.MasterAudio;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.Character;
using Tutorial = Selrolor.WelnoNex.Tutorial;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MatchTests : GameRun, IDisposable
{
    /// <summary>
    /// Each entry is one score update as {gamesA, gamesB, pointsA, pointsB}, kept in arrival order.
    /// </summary>
    readonly List<int[]> scores = new List<int[]>();

    public MatchTests()
    {
        // Subscribing before any match loads catches the score the match raises as it starts, so
        // scores.First() is the opening 0-0.
        GameEventsHub.OnScoreChanged += OnScore;
    }

    public void Dispose()
    {
        GameEventsHub.OnScoreChanged -= OnScore;
        // xUnit disposes each test's instance after the test. Clearing the option here keeps the
        // stadium test's winning case from making the AI miss in later tests.
        SROptions.Current.AiAlwaysMisses = false;
    }

    void OnScore(int gamesA, int gamesB, int pointsA, int pointsB)
    {
        scores.Add(new[] { gamesA, gamesB, pointsA, pointsB });
    }

    /// <summary>Signs in on a new device, then sets up the match as the modes' screens do and loads it.</summary>
    static void StartMatch(InGameMode mode, string stadium, int games, Action<WelnoNexProfileData> history = null, int level = 5)
    {
        StartOnNewDevice();
        // Runs after sign-in and before the scene loads, so edits to the profile (level progress,
        // past games) are in place when the match scene reads them.
        history?.Invoke(UserDataManager.Instance.ProfileManager.UserProfile);
        InOutGameExchangeLayer.GameMode = mode;
        InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.None;
        InOutGameExchangeLayer.MatchmakingMode = InGameMatchmakingMode.Offline_VersusAI;
        InOutGameExchangeLayer.MatchmakingStadiumId = stadium;
        InOutGameExchangeLayer.MatchmakingStadiumFee = 100;
        InOutGameExchangeLayer.GamesNeededToWin = games;
        InOutGameExchangeLayer.SurfaceType = CourtSurfaceType.Hard;
        InOutGameExchangeLayer.SagaMapLevelIndex = level;
        InOutGameExchangeLayer.soloModeRequestedPlayerMode = RequestedPlayerMode.LocalPlayerIsA;
        InOutGameExchangeLayer.SoloMode_AI = AiMode.Easy;
        // Loads the match scene directly and skips the menus. The assert fails the test if the
        // scene never becomes active.
        SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        Assert.True(RunUntilScene("InGameGameScene"));
    }

    static GameCharacter[] Characters()
    {
        // Looks the characters up again on each call, because they appear some frames after the
        // scene loads.
        return UnityEngine.Object.FindObjectsOfType<GameCharacter>();
    }

    static NetworkedBallManager Ball()
    {
        return UnityEngine.Object.FindObjectOfType<NetworkedBallManager>();
    }

    /// <summary>
    /// Checks done before each tick and stops at the first true, then returns one last check, so a
    /// condition met on the final tick still passes. For example, if done turns true after 3 ticks,
    /// it ticks 3 times and returns true. With maxFrames 0 it only evaluates done.
    /// </summary>
    static bool RunUntil(Func<bool> done, int maxFrames)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
        {
            HeadlessEngine.Tick();
        }
        return done();
    }

    /// <summary>
    /// Plays the local character with the screen joystick as a player does: hold and release to serve, hold when
    /// the hint to get ready shows (moving the finger by the next of the aims given, "DX DY"), release when the ball
    /// meets the return aid's mark or the hint says so.
    /// </summary>
    internal sealed class Player : IDisposable
    {
        /// <summary>
        /// serve, ready, aid and release are set by the event handlers. Step clears ready, aid and
        /// release at its end, and clears serve when it uses it. held stays true while the finger
        /// is down for a return.
        /// </summary>
        bool serve, ready, aid, release, held;
        /// <summary>
        /// releaseIn counts the Steps left until the serve is released; -1 means no serve is
        /// pending. heldFrames counts the Steps a return hold has lasted.
        /// </summary>
        int releaseIn = -1, heldFrames;
        float ballZ, idealZ;
        /// <summary>
        /// This is last Step's answer to "is the ball coming to me". It lets a change from false to
        /// true be counted once per rally.
        /// </summary>
        bool ballWasForMe;
        readonly Queue<string> aims;
        /// <summary>
        /// Counts the Steps where the ball turns toward the local player after an opponent's hit
        /// that is not a serve.
        /// </summary>
        public int OpponentReturns;

        public Player(params string[] aims)
        {
            this.aims = new Queue<string>(aims);
            // Handlers stay subscribed until Dispose, so the tests create Player in a using block
            // to keep it from reacting during later tests.
            GameEventsHub.LocalPlayerServes.AddListener(OnServe);
            GameEventsHub.OnTutorialJoystickPrepareTime += OnReady;
            GameEventsHub.OnTutorialJoystickReleaseTime += OnRelease;
            GameEventsHub.ReturnAidShow += OnAid;
        }

        public void Dispose()
        {
            GameEventsHub.LocalPlayerServes.RemoveListener(OnServe);
            GameEventsHub.OnTutorialJoystickPrepareTime -= OnReady;
            GameEventsHub.OnTutorialJoystickReleaseTime -= OnRelease;
            GameEventsHub.ReturnAidShow -= OnAid;
        }

        void OnServe() => serve = true;
        void OnReady() => ready = true;
        void OnRelease() => release = true;
        void OnAid(float ball, float ideal)
        {
            aid = true;
            ballZ = ball;
            idealZ = ideal;
        }

        public void PlayUntilScene(string scene, int maxFrames)
        {
            // Stops when the scene is active or maxFrames runs out, without saying which. Callers
            // assert the scene afterwards.
            for (int i = 0; i < maxFrames && SceneManager.GetActiveScene().name != scene; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// Plays one frame. It sends exactly one command to Program.Execute, plus an extra hold
        /// when a drag follows it. Branches go by priority: start a serve, count the serve down,
        /// hold on the ready hint, then release.
        /// </summary>
        public void Step()
        {
            // me is null until the characters spawn, and forMe stays false then.
            GameCharacter me = Characters().FirstOrDefault(c => !c.IsAi);
            NetworkedBallManager ball = Ball();
            bool forMe = me != null && ball.BallExists && ball.IsBallForPlayer(me.IsPlayerA);
            if (forMe && !ballWasForMe && ball.CurrentHitType != BallHitType.Serve)
            {
                OpponentReturns++;
            }
            ballWasForMe = forMe;
            string command = null;
            if (serve)
            {
                command = "hold Joystick";
                serve = false;
                // The serve is released on the 48th Step after this hold: each later Step
                // decrements releaseIn, and the one that reaches 0 sends the release.
                releaseIn = 48;
            }
            else if (releaseIn > 0)
            {
                command = --releaseIn == 0 ? "release Joystick" : "wait 1";
            }
            else if (ready && !held)
            {
                command = "hold Joystick";
                // When an aim is queued, the hold is executed at once and the drag becomes this
                // Step's command, so the finger goes down and moves in the same Step. Once the
                // aims run out, holds stay plain.
                if (aims.Count > 0)
                {
                    Assert.True(Program.Execute(command));
                    command = "drag Joystick " + aims.Dequeue();
                }
                held = true;
                heldFrames = 0;
            }
            else if (held && (release || (aid && Math.Abs(ballZ - idealZ) < 0.25f) || ++heldFrames > 180))
            {
                command = "release Joystick";
                held = false;
            }
            // A hint counts only for the Step after it arrives. Hints that come in while a serve
            // is counting down are dropped here.
            ready = aid = release = false;
            Assert.True(Program.Execute(command ?? "wait 1"));
        }
    }

    /// <summary>The first level (index 0) stops the ball until the player holds and lets go as the hints say.</summary>
    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    public void ASoloLevelIsPlayedWithTheJoystickToTheGameOverScreenAndBackToTheMap(int level)
    {
        // Progress gets one entry per earlier level, e.g. level 2 gives [400, 400] and level 0 an
        // empty list.
        StartMatch(InGameMode.SoloMode, "stadium0", 1, p => p.SagaMapLevelProgress = Enumerable.Repeat<object>(400, level).ToList(), level);
        using (var player = new Player())
        {
            player.PlayUntilScene("OutGameGameOver", 20000);
            // At least one opponent return shows that a rally was played and the point was not won
            // off the serve alone.
            Assert.True(player.OpponentReturns > 0);
        }
        Assert.Equal("OutGameGameOver", SceneManager.GetActiveScene().name);

        int[] last = scores.Last();
        Assert.Equal(new[] { 0, 0, 0, 0 }, scores.First());
        // The match needs one game, so the winner's game count is exactly 1.
        Assert.Equal(1, Math.Max(last[0], last[1]));
        Assert.Equal(last[0] == 1, InOutGameExchangeLayer.PlayerHasWon);
        var progress = UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress;
        // A win appends one entry, e.g. level 2 goes from 2 entries to 3. A loss leaves the list
        // as it was.
        Assert.Equal(InOutGameExchangeLayer.PlayerHasWon ? level + 1 : level, progress.Count);
        // The player-prefs values are cached, so they must be refreshed before reading what the
        // match saved.
        Tutorial.RGTutorial_PlayerPrefs.RefreshCachedValues();
        Assert.Equal(InOutGameExchangeLayer.PlayerHasWon && level == 0, Tutorial.RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted());
        HeadlessEngine.Run(200);
        Tap("Continue");
        Assert.True(RunUntilScene("OutGameSagaMapScene", 300));
    }

    [Theory]
    [InlineData(true, 4900 + 200, 10)]
    [InlineData(false, 4900, 2)]
    public void AStadiumMatchTakesItsFeeAndGivesItsPrizeAndExperienceToTheWinner(bool win, int softCurrency, int experience)
    {
        StartMatch(InGameMode.Matchmaking, "stadium0", 1);
        // Set after the scene loads and before play. When win is false the AI plays normally, and
        // the local player never serves or moves.
        SROptions.Current.AiAlwaysMisses = win;
        using (var player = new Player())
        {
            if (win)
            {
                player.PlayUntilScene("OutGameGameOver", 12000);
            }
            // Also covers the losing case, where Player is never stepped and the match runs to its
            // end on its own.
            Assert.True(RunUntilScene("OutGameGameOver", 12000));
        }
        Assert.Equal(win, InOutGameExchangeLayer.PlayerHasWon);
        // Gives rewards and the server inventory time to settle before they are compared.
        HeadlessEngine.Run(400);

        var profile = UserDataManager.Instance.ProfileManager.UserProfile;
        // The expected balances differ only by the prize: the loss ends at 4900 and the win at
        // 4900 + 200.
        Assert.Equal((uint)softCurrency, UserDataManager.Instance.InventoryManager.SoftCurrency);
        Assert.Equal((uint)softCurrency, ServerStandIn.GetInventory(profile.Id).Items["SoftCurrency"]);
        Assert.Equal(experience, profile.Experience);
        Assert.Equal(win ? 1u : 0u, profile.GamesWon);
        Assert.Equal(win ? 0u : 1u, profile.GamesLost);

        // A bonus offer may come first; the back button declines it, then leaves.
        for (int i = 0; i < 2 && SceneManager.GetActiveScene().name == "OutGameGameOver"; i++)
        {
            Tap("Continue");
            // The result is not asserted here, because the loop goes on while the game-over screen
            // is still showing.
            RunUntilScene("OutGameStadiumSelectionScene", 120);
        }
        Assert.Equal("OutGameStadiumSelectionScene", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Each point ends as soon as the serve is struck: the ball is hit out on the loser's side. The referee calls the
    /// score, and every third point ends with an interstitial ad.
    /// </summary>
    [Theory]
    [InlineData("AAAA", 1, 0, 0, 0, "Referee_Jeu")]
    [InlineData("BAB", 0, 0, 1, 2, "Referee_30-15")]
    [InlineData("AAABBBA", 0, 0, 4, 3, "Referee_Avantage")]
    [InlineData("AAABBBAA", 1, 0, 0, 0, "Referee_Jeu")]
    [InlineData("BBBBAAAABBBB", 1, 2, 0, 0, "Referee_JeuSetMatch")]
    public void PointsMakeGamesAndGamesTheMatchWithTheServeChangingEveryPoint(string winners, int gamesA, int gamesB, int pointsA, int pointsB, string call)
    {
        // Two games are needed to win, so scores can reach a second game and a set-and-match call.
        StartMatch(InGameMode.SoloMode, "stadium0", 2);
        int ads = AdinCube.Interstitial.Shown;
        Assert.True(RunUntil(() => scores.Count > 0, 600));
        foreach (char winner in winners)
        {
            bool aWins = winner == 'A';
            int[] before = scores.Last();
            NetworkedBallManager ball = Ball();
            // Waits until one character is enabled to serve, since the serve changes sides.
            Assert.True(RunUntil(() => Characters().Any(c => c.GetComponent<GameCharacterServing>().enabled), 600));
            // The local player is A (see StartMatch), so the test serves only A's points by
            // joystick; the AI serves for B.
            if (Characters().Single(c => c.GetComponent<GameCharacterServing>().enabled).IsPlayerA)
            {
                Program.Execute("hold Joystick");
                Program.Execute("release Joystick");
            }
            Assert.True(RunUntil(() => ball.BallExists && ball.IsBallMovingOverTheCourt && ball.CurrentHitType == BallHitType.Serve, 600));
            // Once the serve is in flight, the test hits the ball out on the loser's side. The
            // sign of z picks that side: positive when A wins, negative when B wins.
            ball.ReturnBallToOpponent(new Vector3(0f, 1f, aWins ? 5f : -5f), new Vector3(0f, 0f, aWins ? 25f : -25f), 1f, aWins, BallHitType.Regular);
            // Waits for the score to change, so each character in winners counts as exactly one
            // point.
            Assert.True(RunUntil(() => !scores.Last().SequenceEqual(before), 600));
        }

        // For example, "AAAA" gives A four straight points, which makes one game for A and resets
        // the points to 0-0.
        Assert.Equal(new[] { gamesA, gamesB, pointsA, pointsB }, scores.Last());
        if (gamesB == 2)
        {
            Assert.True(RunUntilScene("OutGameGameOver", 600));
            Assert.False(InOutGameExchangeLayer.PlayerHasWon);
        }
        else
        {
            Assert.True(RunUntil(() => Characters().Any(c => c.GetComponent<GameCharacterServing>().enabled), 600));
            bool aServes = Characters().Single(c => c.GetComponent<GameCharacterServing>().enabled).IsPlayerA;
            // A serves when the points played in the current game add up to an even number. For
            // example, "BAB" leaves 1 + 2 = 3 points, so B serves.
            Assert.Equal((pointsA + pointsB) % 2 == 0, aServes);
        }
        // Takes the last referee call that is a score, skipping the out and match-point calls.
        Assert.Equal(call, MasterAudio.PlayedSounds.Last(s => s.StartsWith("Referee_") && s != "Referee_Out" && s != "Referee_BalleDeMatch"));
        // One ad per three points. When B takes the match, the final point goes to game over and
        // is not counted: "BBBBAAAABBBB" gives (12 - 1) / 3 = 3, and "AAABBBAA" gives 8 / 3 = 2.
        Assert.Equal((winners.Length - (gamesB == 2 ? 1 : 0)) / 3, AdinCube.Interstitial.Shown - ads);
    }

    [Theory]
    [InlineData(BallHitType.Serve, 0.8f, -11.87f, 2.07f, -2f, 5f, BallMissType.None)]
    [InlineData(BallHitType.Regular, 0f, -12f, 1.5f, 4.1f, 11.85f, BallMissType.None)]
    [InlineData(BallHitType.Regular, 0f, -12f, 1.5f, 4.2f, 8f, BallMissType.OffCourtHit)]
    [InlineData(BallHitType.Lob, 0f, -12f, 3f, 0f, 12.2f, BallMissType.OffCourtHit)]
    [InlineData(BallHitType.Regular, 0f, -10f, 0.1f, 0f, 5f, BallMissType.NetHit)]
    public void TheBallIsJudgedWhereItFirstLandsAndAtTheNetAndASecondBounceIsAMiss(BallHitType type, float x, float z, float peak, float toX, float toZ, BallMissType miss)
    {
        NewDevice();
        LocalBall ball = UnityEngine.Object.Instantiate(Resources.Load<LocalBall>("LocalBall"));
        ball.StartMoving(new Vector3(x, 0f, z), new Vector3(toX, 0f, toZ), 1.5f, peak, type, false);
        // The first landing alone decides the case's miss type. The second landing then always
        // gives TwoGroundHits.
        Assert.True(RunUntil(() => ball.GroundHitsNum == 1, 200));
        Assert.Equal(miss, ball.MissType);
        Assert.True(RunUntil(() => ball.GroundHitsNum == 2, 200));
        Assert.Equal(BallMissType.TwoGroundHits, ball.MissType);
    }

    [Theory]
    [InlineData("stadium0", 0u, 0u, AiMode.None, false, AiMode.Easy)]
    [InlineData("stadium3", 2u, 1u, AiMode.Easy, true, AiMode.Easy)]
    [InlineData("stadium0", 3u, 2u, AiMode.Easy, true, AiMode.Medium)]
    [InlineData("stadium1", 3u, 2u, AiMode.Medium, false, AiMode.Easy)]
    [InlineData("stadium0", 3u, 2u, AiMode.Hard, false, AiMode.Medium)]
    [InlineData("stadium2", 3u, 2u, AiMode.Easy, false, AiMode.Medium)]
    [InlineData("stadium4", 3u, 2u, AiMode.Easy, false, AiMode.Hard)]
    public void TheOpponentsPlayIsChosenByTheStadiumAndThePlayersLastGames(string stadium, uint won, uint lost, AiMode last, bool lastWon, AiMode expected)
    {
        // Writes the past-games record into the profile before the scene loads, so the level is
        // chosen from it.
        StartMatch(InGameMode.Matchmaking, stadium, 1, p =>
        {
            p.GamesWon = won;
            p.GamesLost = lost;
            p.LastGameAiMode = (int)last;
            p.LastGameWon = lastWon;
        });
        Assert.True(RunUntil(() => Characters().Length == 2, 10));
        // Read once the two characters exist, after the match has chosen its level.
        Assert.Equal(expected, InOutGameExchangeLayer.UsedAiMode);
    }

    [Theory]
    [InlineData(InGameMode.Matchmaking, 300, true)]
    [InlineData(InGameMode.Matchmaking, 240, false)]
    [InlineData(InGameMode.Practice, 300, false)]
    public void LeavingTheAppForFiveSecondsLosesTheMatch(InGameMode mode, int frames, bool lost)
    {
        StartMatch(mode, "stadium0", 1);
        Assert.True(RunUntil(() => scores.Count > 0, 600));
        var pause = UnityEngine.Object.FindObjectOfType<PauseManager>();
        // Calls the pause handler the way Unity does when the app goes to the background and comes
        // back.
        pause.SendMessage("OnApplicationPause", true);
        HeadlessEngine.Run(frames);
        pause.SendMessage("OnApplicationPause", false);
        // The cases sit on either side of the limit: 300 paused frames lose a matchmaking match,
        // 240 do not, and practice is never lost. Five frames is enough for the game-over scene to
        // load.
        Assert.Equal(lost, RunUntilScene("OutGameGameOver", 5));
    }

    [Theory]
    [InlineData(InGameMode.SoloMode, 60, "OutGameSagaMapScene")]
    [InlineData(InGameMode.Matchmaking, 60, "OutGameStadiumSelectionScene")]
    [InlineData(InGameMode.Matchmaking, 600, "InGameGameScene")]
    public void TheBackKeyLeavesTheMatchOnlyBeforeItStarts(InGameMode mode, int frames, string scene)
    {
        StartMatch(mode, "stadium0", 1);
        RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted(true);
        HeadlessEngine.Run(frames);
        Program.Execute("key escape");
        HeadlessEngine.Run(5);
        // After 600 frames the match has started, so escape leaves the player in the game scene.
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }
}
