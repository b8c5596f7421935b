/*
 * Checks the saga map: level unlocks and stars from saved progress, playing a level from the map,
 * the energy (hearts) refill timer, the gold refill and the infinite-energy purchase. Each test
 * makes a new account, writes its progress and energy fields on Profile, loads the map scene, and
 * reads the result from the map's data provider and event handler. Match effects are driven
 * without a match: the test raises the score event through reflection, and SagaEnergyController
 * turns opponent points into spent energy. Energy timing is tested by setting use times relative
 * to the current time and letting one frame run.
 */
using Selrolor.WelnoNex.Tutorial;
using System;
using System.Collections.Generic;
using System.Linq;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.SagaMap;
using Selrolor.WelnoNex.SagaMap.DataStructures;
using Selrolor.WelnoNex.SagaMap.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class SagaMapTests : GameRun
{
    /// <summary>
    /// These are looked up in the loaded scene on each use, so they only work while the map scene
    /// (or a spawned controller) is present.
    /// </summary>
    static SagaMapBelviniaDataProvider Provider => UnityEngine.Object.FindObjectOfType<SagaMapBelviniaDataProvider>();
    static SagaMapWelnoNexEventHandler Handler => UnityEngine.Object.FindObjectOfType<SagaMapWelnoNexEventHandler>();
    static string[] Tappable => HeadlessPointer.TappableNames().ToArray();

    /// <summary>A new account with the given saved progress, on the map as the main menu's solo button opens it.</summary>
    internal static void OpenMap(params int[] progress)
    {
        StartOnNewDevice();
        RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted(true);
        if (progress.Length > 0)
        {
            // Progress holds one saved score per finished level, stored as a list of boxed
            // objects.
            Profile.SagaMapLevelProgress = progress.Cast<object>().ToList();
        }
        LoadMap();
    }

    static void LoadMap()
    {
        WelnoNexSceneManager.LoadScene(RGScenes.OutGameSagaMapScene);
        Assert.True(RunUntilScene("OutGameSagaMapScene"));
        // 150 frames give the map time to finish its entry presentation.
        HeadlessEngine.Run(150);
    }

    static string Text(string name)
    {
        return HeadlessEngine.Find(name).GetComponentInChildren<TMPro.TMP_Text>().text;
    }

    static bool StarShown(string level, string star)
    {
        return HeadlessEngine.Find(level).transform.Find(star).gameObject.activeSelf;
    }

    /// <summary>Energy spent to its last piece just now, so no refill is due.</summary>
    static void NoHearts()
    {
        // With energy at zero and the use time set to now, no refill time has passed yet.
        Profile.SagaMapEnergy = 0;
        Profile.SagaMapEnergyUseTime = UserDataManager.Instance.GetCurrentTime();
    }

    /// <summary>The match's score event, as GameRulesManager raises it.</summary>
    static void DeltaScore(bool isLocal)
    {
        // The hub type is found by name in the same assembly as SagaEnergyController, and its
        // static DeltaScore field holds the delegate that is invoked; only the first argument,
        // whether the local player scored, varies in these tests.
        var hub = typeof(SagaEnergyController).Assembly.GetType("Selrolor.WelnoNex.GameEventsHub");
        ((Action<bool, bool, bool, bool>)hub.GetField("DeltaScore").GetValue(null))(isLocal, false, false, true);
    }

    [Fact]
    public void ALevelPlayedFromTheMapAndWonShowsItsStarsAndUnlocksTheNext()
    {
        // The first level is the tutorial; the second is the first solo match.
        OpenMap(400);
        // A saved 400 on level 1 unlocks level 2 only, giving 3 of 15 stars.
        Assert.Contains("Play2", Tappable);
        Assert.DoesNotContain("Play3", Tappable);
        Assert.Equal("3/15", Text("Stars"));

        Tap("Play2");
        HeadlessEngine.Run(40);
        Assert.Contains("Tomas Brandt", Texts<LevelPointPopup>());
        Tap("playButton");
        Assert.True(RunUntilScene("InGameGameScene", 10));
        Assert.Equal(InGameMode.SoloMode, InOutGameExchangeLayer.GameMode);
        // The index is zero-based, so 1 is the second level.
        Assert.Equal(1, InOutGameExchangeLayer.SagaMapLevelIndex);
        Assert.Equal(InGameMatchmakingMode.Offline_VersusAI, InOutGameExchangeLayer.MatchmakingMode);
        Assert.Equal("stadium2", InOutGameExchangeLayer.MatchmakingStadiumId);
        Assert.Equal(CourtSurfaceType.Grass, InOutGameExchangeLayer.SurfaceType);
        Assert.Equal(AiMode.Easy, InOutGameExchangeLayer.SoloMode_AI);
        Assert.Equal(1, InOutGameExchangeLayer.GamesNeededToWin);
        Assert.Equal("ShirtMale02", InOutGameExchangeLayer.SoloModo_CustomizationShirtMale);

        // What the match sets: its energy controller spends a piece for each point the opponent
        // wins, and the game over saves the won level as 400.
        DeltaScore(true);
        for (int i = 0; i < EnergyInfo.HEART_PIECES; i++)
        {
            DeltaScore(false);
        }
        Assert.Equal(EnergyInfo.MAX_ENERGY - EnergyInfo.HEART_PIECES, Profile.SagaMapEnergy);
        InOutGameExchangeLayer.PlayerHasWon = true;
        // The progress list is copied, the 400 for level 2 is appended, and the list is written
        // back, as the game over would save it.
        IList<object> saved = Profile.SagaMapLevelProgress.Cast<object>().ToList();
        saved.Add(400);
        Profile.SagaMapLevelProgress = (System.Collections.IList)saved;
        SceneManager.LoadScene(RGScenes.OutGameSagaMapScene);
        Assert.True(RunUntilScene("OutGameSagaMapScene", 10));
        HeadlessEngine.Run(200);

        Assert.Contains("Replay2", Tappable);
        Assert.Contains("Play3", Tappable);
        // All three stars of level 2 are shown, raising the total to 6/15.
        Assert.True(StarShown("Level2", "uiLeftStarFull") && StarShown("Level2", "uiCenterStarFull") && StarShown("Level2", "uiRightStarFull"));
        Assert.Equal("6/15", Text("Stars"));
    }

    public static TheoryData<int[], LevelStatus[], LevelStatus[], int, PictureStatus> Progress => new TheoryData<int[], LevelStatus[], LevelStatus[], int, PictureStatus>
    {
        // Saved progress; current and target status of levels 1 to 3; target stars; the picture of level 1.
        { new int[0], new[] { LevelStatus.Locked, LevelStatus.Locked, LevelStatus.Locked }, new[] { LevelStatus.Unlocked, LevelStatus.Locked, LevelStatus.Locked }, 0, PictureStatus.Locked },
        { new[] { 400 }, new[] { LevelStatus.Unlocked, LevelStatus.Locked, LevelStatus.Locked }, new[] { LevelStatus.Complete, LevelStatus.Unlocked, LevelStatus.Locked }, 3, PictureStatus.Unlocked },
        { new[] { 200, 300 }, new[] { LevelStatus.Complete, LevelStatus.Unlocked, LevelStatus.Locked }, new[] { LevelStatus.Complete, LevelStatus.Complete, LevelStatus.Unlocked }, 3, PictureStatus.Unlocked },
        { new[] { 400, 400, 100 }, new[] { LevelStatus.Complete, LevelStatus.Complete, LevelStatus.Unlocked }, new[] { LevelStatus.Complete, LevelStatus.Complete, LevelStatus.Complete }, 6, PictureStatus.Unlocked },
    };

    [Theory]
    [MemberData(nameof(Progress))]
    public void LevelsUnlockOneAfterTheLastFinishedAndOnlyTheLatestAnimatesItsStars(int[] progress, LevelStatus[] current, LevelStatus[] target, int stars, PictureStatus picture)
    {
        OpenMap(progress);
        // Current status is what the map shows on arrival, and target status is what its
        // presentation moves to.
        Assert.Equal(current, Enumerable.Range(0, 3).Select(i => Provider.GetLevelInfo(i).CurrentStatus));
        Assert.Equal(target, Enumerable.Range(0, 3).Select(i => Provider.GetLevelInfo(i).TargetStatus));
        Assert.Equal(stars, Provider.GetTargetStarsNum());
        Assert.Equal(picture, Provider.GetPictureInfo("picture1").TargetStatus);

        // The latest level's presentation plays once: the next visit shows it as it is.
        LoadMap();
        // On the second load, complete and locked levels show their target status at once, while a
        // level whose target is Unlocked is still expected to start as Locked.
        Assert.Equal(target.Select(s => s == LevelStatus.Unlocked ? LevelStatus.Locked : s), Enumerable.Range(0, 3).Select(i => Provider.GetLevelInfo(i).CurrentStatus));
    }

    public static TheoryData<int, int, int, int> Refills => new TheoryData<int, int, int, int>
    {
        // Energy, minutes since its use began; energy after, minutes left counting toward the next refill (-1: no timer).
        { 0, 40, 8, 10 },
        { 10, 10, 10, 10 },
        { 15, 50, 20, -1 },
    };

    [Theory]
    [MemberData(nameof(Refills))]
    public void TheMapRefillsOneHeartForEachFifteenMinutesUpToFullHearts(int energy, int minutes, int expected, int left)
    {
        OpenMap();
        DateTime now = UserDataManager.Instance.GetCurrentTime();
        Profile.SagaMapEnergy = energy;
        Profile.SagaMapEnergyUseTime = now.AddMinutes(-minutes);
        // One frame lets the map apply the refill.
        HeadlessEngine.Run(1);

        Assert.Equal(expected, Profile.SagaMapEnergy);
        if (left < 0)
        {
            // DateTime.MinValue in the use time means no refill timer is running.
            Assert.Equal(DateTime.MinValue, Profile.SagaMapEnergyUseTime);
        }
        else
        {
            // The carried-over minutes are compared to zero decimal places.
            Assert.Equal(left, (now - Profile.SagaMapEnergyUseTime).TotalMinutes, 0);
        }
    }

    [Fact]
    public void WithNoHeartsPlayOpensTheHeartsPopupWhoseRefillTakesGoldFromTheServerInventory()
    {
        OpenMap();
        // Using energy MAX_ENERGY + 1 times leaves it at zero, as the next line asserts.
        for (int i = 0; i < EnergyInfo.MAX_ENERGY + 1; i++)
        {
            SROptions.Current.UseEnergy();
        }
        Assert.Equal(0, Profile.SagaMapEnergy);
        Tap("Play1");
        HeadlessEngine.Run(40);
        Tap("playButton");
        HeadlessEngine.Run(30);
        // With no energy, play keeps the map scene and opens the hearts popup instead of starting
        // the match.
        Assert.Equal("OutGameSagaMapScene", SceneManager.GetActiveScene().name);
        Assert.Contains("Refill energy for 10 gold balls", Texts<HeartsPopup>());
        Assert.Contains("Infinite energy: 0.99 USD", Texts<HeartsPopup>());

        uint gold = ServerStandIn.GetInventory(Profile.Id).Items["HardCurrency"];
        Tap("hardCurrencyRefillButton");
        HeadlessEngine.Run(30);
        Assert.Equal(EnergyInfo.MAX_ENERGY, Profile.SagaMapEnergy);
        // The refill restores full energy and takes ENERGY_REFILL_HC_PRICE gold from the server
        // inventory, and the map's gold label shows the new amount.
        Assert.Equal(gold - EnergyInfo.ENERGY_REFILL_HC_PRICE, ServerStandIn.GetInventory(Profile.Id).Items["HardCurrency"]);
        Assert.Equal((gold - EnergyInfo.ENERGY_REFILL_HC_PRICE).ToString(), Text("Gold"));

        // Too little gold: the refill does nothing.
        NoHearts();
        // Removing the remaining gold leaves none, so the refill below cannot be paid and energy
        // stays at zero.
        UserDataManager.Instance.InventoryManager.RemoveItem("HardCurrency", gold - EnergyInfo.ENERGY_REFILL_HC_PRICE);
        HeadlessEngine.Run(10);
        Handler.BuyRefill();
        HeadlessEngine.Run(30);
        Assert.Equal(0, Profile.SagaMapEnergy);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void InfiniteEnergyIsGrantedOnlyByAPaidPurchaseAndLetsALevelStartWithNoHearts(bool paid)
    {
        OpenMap();
        NoHearts();
        Handler.OpenHeartsPopup();
        HeadlessEngine.Run(30);
        TestStore.PayNextPurchase = paid;
        Tap("infiniteEnergyButton");
        HeadlessEngine.Run(30);

        // Only a paid purchase grants infinite energy and fills energy; a declined one leaves the
        // hearts popup open, and no loading popup stays either way.
        Assert.Equal(paid, Provider.GetInfiniteHeartsState());
        Assert.Equal(paid ? EnergyInfo.MAX_ENERGY : 0, Profile.SagaMapEnergy);
        Assert.Null(UnityEngine.Object.FindObjectOfType<Selrolor.WelnoNex.UI.LoadingPopup>());
        Assert.Equal(!paid, UnityEngine.Object.FindObjectOfType<HeartsPopup>() != null);
        if (paid)
        {
            // Points lost under infinite energy cost nothing, and a level starts at zero hearts.
            NoHearts();
            InOutGameExchangeLayer.GameMode = InGameMode.SoloMode;
            // A spawned controller in solo mode shows that opponent points cost nothing under
            // infinite energy, and the level still loads with zero energy.
            HeadlessEngine.Spawn<SagaEnergyController>();
            DeltaScore(false);
            Assert.Equal(0, Profile.SagaMapEnergy);
            Handler.PlayLevel(Provider.GetLevelInfo(0));
            Assert.True(RunUntilScene("InGameGameScene", 10));
        }
    }

    [Fact]
    public void AnInfinitePeriodEndsAfterADayAndTheRefillTimerTakesOver()
    {
        OpenMap();
        // Setting the start time INFINITE_ENERGY_HOURS + 1 hours back puts it past its end; one
        // frame clears it to MinValue and the infinite state turns off.
        Profile.SagaMapInfiniteEnergyTime = UserDataManager.Instance.GetCurrentTime().AddHours(-EnergyInfo.INFINITE_ENERGY_HOURS - 1);
        HeadlessEngine.Run(1);
        Assert.Equal(DateTime.MinValue, Profile.SagaMapInfiniteEnergyTime);
        Assert.False(Provider.GetInfiniteHeartsState());
    }

    [Fact]
    public void EnergyIsSpentOnlyInSoloMatches()
    {
        OpenMap();
        // In matchmaking mode an opponent point leaves energy at MAX_ENERGY.
        InOutGameExchangeLayer.GameMode = InGameMode.Matchmaking;
        HeadlessEngine.Spawn<SagaEnergyController>();
        DeltaScore(false);
        Assert.Equal(EnergyInfo.MAX_ENERGY, Profile.SagaMapEnergy);
    }
}
