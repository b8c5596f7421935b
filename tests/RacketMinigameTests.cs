/*
 * Plays the racket minigame end to end in a headless run and checks what each play spends and
 * pays. Each test starts a fresh device and writes the account's state before the main menu loads.
 * That state is the finished first tutorial part, the last play time and any premium tokens on the
 * server. The test then waits for the minigame scene. Drops go through drag commands, or a
 * hand-built path is fed to the controller. Results are read from the server inventory, the client
 * inventory manager, the objects on the board and the scheduled notifications. All helpers share
 * the run's static Profile and UserDataManager, so setup has to happen before the menu scene is
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.Minigames;
using Selrolor.WelnoNex.Tutorial;
using Selrolor.WelnoNex.UI;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

public class RacketMinigameTests : GameRun
{
    const string Minigame = "RacketMinigameScene";
    const string Token = "RacketMinigamePremiumToken";

    /// <summary>
    /// Read afresh on each use, so it always reflects the resources of the current run's
    /// UserDataManager.
    /// </summary>
    static RacketMinigameRewardProvider Rewards => UserDataManager.Instance.ResourcesManager.RacketMinigameRewards;

    /// <summary>
    /// A new device signs in; the account is set up as one that finished the first tutorial part, then the
    /// menu opens: it sends on to the minigame while the day's token is free, else the minigames button does.
    /// </summary>
    static void OpenMinigame(bool tokenFree = true, uint premiumTokens = 0)
    {
        NewDevice();
        Program.Start();
        Assert.True(RunUntilScene("OutGameSagaMapScene"));
        RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted(true);
        // A last play time of now means the day's token is already spent: the free-token theory
        // below shows a play at or after today's midnight takes it.
        if (!tokenFree)
        {
            Profile.LastMinigamePlayedTime = UserDataManager.Instance.GetCurrentTime();
        }
        if (premiumTokens > 0)
        {
            // Premium tokens are put in the server inventory before the menu scene loads.
            ServerStandIn.AddItems(Profile.Id, new Dictionary<string, uint> { { Token, premiumTokens } });
        }
        WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainMenuScene);
        // With the day's token spent the menu does not send on by itself, so the test first checks
        // that the menu is still active after 120 frames and then taps the button.
        if (!tokenFree)
        {
            Assert.True(RunUntilScene("OutGameMainMenuScene"));
            HeadlessEngine.Run(120);
            Assert.Equal("OutGameMainMenuScene", SceneManager.GetActiveScene().name);
            Tap("minigamesButton");
        }
        // Up to 600 frames for either route: the menu sending on by itself, or the button tap.
        Assert.True(RunUntilScene(Minigame, 600));
        HeadlessEngine.Run(30);
    }

    /// <summary>The host's drag from the drag panel's ball to the first-row slot (10 slots, a unit apart, 100 pixels a unit).</summary>
    static void DropOnSlot(float slot, float dy = 200)
    {
        // The x offset is (slot - 4.5) * 100 pixels, so slot 4 drags to -50, slot 0 to -450 and
        // slot 9 to 450; the default dy of 200 lands on the first row, and a negative dy such as
        // -500 ends the drag off the slots.
        Program.Execute("drag dragPanelBall " + (slot - 4.5f) * 100 + " " + dy);
    }

    /// <summary>
    /// Ticks one frame at a time, at most maxFrames times, and stops as soon as done is true; done
    /// is checked once more at the end, so a condition met on the last tick still counts, and a
    /// condition already true means no frame is ticked.
    /// </summary>
    static bool RunUntil(Func<bool> done, int maxFrames = 1500)
    {
        for (int i = 0; i < maxFrames && !done(); i++)
        {
            HeadlessEngine.Tick();
        }
        return done();
    }

    /// <summary>
    /// False both for an object that is not found and for one hidden by an inactive parent.
    /// </summary>
    static bool Shown(string name) => HeadlessEngine.Find(name)?.activeInHierarchy == true;
    static bool RewardShown() => UnityEngine.Object.FindObjectOfType<CollectRewardPopup>() != null;

    /// <summary>Runs until the prize popup is up and has opened.</summary>
    static void RunUntilRewardShown()
    {
        Assert.True(RunUntil(RewardShown));
        HeadlessEngine.Run(30);
    }
    /// <summary>
    /// Zero when the server inventory has no entry for the item.
    /// </summary>
    static uint OnServer(string item) => ServerStandIn.GetInventory(Profile.Id).Items.TryGetValue(item, out uint n) ? n : 0;
    static uint Have(string item) => UserDataManager.Instance.InventoryManager.GetItemQuantity(item);

    /// <summary>The last-row column the ball rests in (columns a unit apart from -4.5).</summary>
    static int BallColumn()
    {
        Vector3 at = HeadlessEngine.Find("ball").transform.localPosition;
        // The ball must be at the last row's height, y = -2.1 to three decimals, before its column
        // is read.
        Assert.Equal(-2.1f, at.y, 3);
        // Columns sit a unit apart from -4.5, so x = -0.5 gives column 4 and x = 4.5 gives column
        // 9.
        return Mathf.RoundToInt(at.x + 4.5f);
    }

    [Fact]
    public void TheDayTokenDroppedOnASlotRunsDownAPathAndPaysThePrizeItLandsOn()
    {
        OpenMinigame();
        Assert.True(Shown("normalDescription"));
        Assert.False(Shown("premiumDescription"));
        Assert.Equal("1K", HeadlessEngine.Find("prize1").GetComponentInChildren<TMPro.TextMeshPro>().text);
        uint coins = OnServer(CurrencyHelper.SoftCurrency), gold = OnServer(CurrencyHelper.HardCurrency);

        // The path is drawn at random: the run starts from a known draw.
        UnityEngine.Random.InitState(0);
        DropOnSlot(4);
        // The drag panel hides as soon as the drop is accepted, before the ball has moved.
        Assert.False(Shown("dragPanel"));
        RunUntilRewardShown();

        RacketMinigameRewardProvider.RacketMinigameReward reward;
        // The false flag asks for the normal-mode prize of the column the ball ended in.
        Assert.True(Rewards.TryGetRewardForColumn(BallColumn(), out reward, false));
        Assert.False(RacketMinigameTokensProvider.IsNormalTokenAvailable());
        // The day's token comes back at midnight, and the reminder is set for then.
        DateTime now = UserDataManager.Instance.GetCurrentTime();
        // The reminder with id 2 is the one whose delay, added to now, must fall within a second
        // of the next midnight.
        var reminder = AndroidLocalNotification.Scheduled.Single(n => n.Id == 2);
        Assert.Equal(now.Date.AddDays(1), now.Add(reminder.Delay), TimeSpan.FromSeconds(1));

        Tap("collectButton");
        HeadlessEngine.Run(120);
        // With seed 0 the ball ends on a gold prize, so only hard currency grows on both the
        // server and the client, and the soft currency stays as it was.
        Assert.Equal(CurrencyHelper.HardCurrency, reward.RewardKey);
        Assert.Equal(gold + reward.RewardQuantity, OnServer(CurrencyHelper.HardCurrency));
        Assert.Equal(gold + reward.RewardQuantity, Have(CurrencyHelper.HardCurrency));
        Assert.Equal(coins, OnServer(CurrencyHelper.SoftCurrency));
        // The next play needs a premium token: the board shows the premium look and prizes.
        Assert.True(Shown("premiumDescription"));
        Assert.True(Shown("dragPanel"));
        Assert.Equal("3K", HeadlessEngine.Find("prize1").GetComponentInChildren<TMPro.TextMeshPro>().text);
    }

    [Theory]
    [InlineData(-1, true)]
    [InlineData(0, false)]
    public void TheFreeTokenComesBackOnTheDayAfterTheLastPlay(int playedSecondsAfterMidnight, bool free)
    {
        NewDevice();
        Program.Start();
        Assert.True(RunUntilScene("OutGameSagaMapScene"));
        // -1 puts the last play at one second before today's midnight, which leaves the token
        // free; 0 puts it exactly at midnight, which counts as today's play.
        Profile.LastMinigamePlayedTime = UserDataManager.Instance.GetCurrentTime().Date.AddSeconds(playedSecondsAfterMidnight);

        Assert.Equal(free, RacketMinigameTokensProvider.IsNormalTokenAvailable());
    }

    /// <summary>
    /// Each row gives a column, whether the play is premium, the prize item and its quantity.
    /// </summary>
    public static TheoryData<int, bool, string, uint> Slots => new TheoryData<int, bool, string, uint>
    {
        { 2, false, "HardCurrency", 10 },
        { 4, true, "SoftCurrency", 10000 },
        { 9, false, "StandardBag", 1 },
    };

    /// <summary>The ball sent down a path to a prize column, as the drop does: the column's prize of the mode is paid.</summary>
    [Theory]
    [MemberData(nameof(Slots))]
    public void ThePrizeIsTheOneOfTheColumnAndModeTheBallEndsIn(int column, bool premium, string key, uint quantity)
    {
        // Premium rows spend the day's token and put two premium tokens on the server; normal rows
        // leave the day's token free.
        OpenMinigame(!premium, premium ? 2u : 0u);
        Assert.Equal(premium, Shown("premiumDescription"));
        RacketMinigameRewardProvider.RacketMinigameReward reward;
        Assert.True(Rewards.TryGetRewardForColumn(column, out reward, premium));
        Assert.Equal(reward.Text, HeadlessEngine.Find("prize" + column).GetComponentInChildren<TMPro.TextMeshPro>().text);
        uint before = OnServer(key);
        // A five-row path whose element is the same column on every row, so the ball drops
        // straight into that column.
        var path = new RacketMinigamePath(5);
        for (int row = 0; row < 5; row++)
        {
            path.SetPathElement(column, row);
        }

        UnityEngine.Object.FindObjectOfType<RacketMinigameController>().SimulateMovementAlongPath(path);
        RunUntilRewardShown();
        Assert.Equal(column, BallColumn());
        // A premium play takes one of the two tokens, leaving 1; a normal play leaves none.
        Assert.Equal(premium ? 1u : 0u, OnServer(Token));
        // This holds in both modes: a normal play spends the day's token, and the premium rows
        // started with it already spent.
        Assert.False(RacketMinigameTokensProvider.IsNormalTokenAvailable());
        Tap("collectButton");

        // A bag opens in the bag scene, which draws it on arrival.
        bool bag = key.EndsWith("Bag");
        // Only a bag prize moves on to the bag scene within 120 frames; currency prizes stay in
        // the minigame.
        Assert.Equal(bag, RunUntilScene("OutGameGachaBagScene", 120));
        Assert.Equal(before + quantity, OnServer(key));
        if (bag)
        {
            Assert.Equal(key, GachaBagSceneController.Bag.Label);
        }
    }

    [Fact]
    public void ABallDroppedBesideTheSlotsSpendsNothingAndTheMenuOpensTheGameOnlyOnceARun()
    {
        OpenMinigame();

        // The negative dy ends the drag off the slots, and 600 frames give any play time to start.
        DropOnSlot(4, -500);
        HeadlessEngine.Run(600);
        Assert.False(RewardShown());
        Assert.True(RacketMinigameTokensProvider.IsNormalTokenAvailable());
        Assert.False(Shown("ball"));
        Assert.True(Shown("dragPanel"));

        // Leaving goes back to the menu, and the menu then stays active for 300 frames even though
        // the day's token is still free: it sends on to the minigame only once a run.
        Program.Execute("key escape");
        Assert.True(RunUntilScene("OutGameMainMenuScene", 120));
        HeadlessEngine.Run(300);
        Assert.Equal("OutGameMainMenuScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void WithoutAnyTokenTheDragOffersThePremiumPackWhichPaysOnlyWhenPaid(bool paid)
    {
        OpenMinigame(false);
        Assert.True(Shown("premiumDescription"));
        Assert.Equal("0.99 USD", HeadlessEngine.Find("priceLabel").GetComponent<UnityEngine.UI.Text>().text);
        // Sets whether the test store pays or declines the purchase that the drop triggers.
        TestStore.PayNextPurchase = paid;

        DropOnSlot(4);
        HeadlessEngine.Run(60);

        // The store logs the product id followed by ":paid" or ":declined".
        Assert.Equal("minigame_token" + (paid ? ":paid" : ":declined"), TestStore.Purchases.Last());
        Assert.Null(UnityEngine.Object.FindObjectOfType<LoadingPopup>());
        Assert.False(RewardShown());
        // A paid pack adds 5 tokens on both the client and the server, shown as "x5" on the
        // multi-ball panel; a declined one adds nothing, and no loading popup stays open either
        // way.
        Assert.Equal(paid ? 5u : 0u, Have(Token));
        Assert.Equal(paid ? 5u : 0u, OnServer(Token));
        Assert.Equal(paid, Shown("dragPanelMultiBall"));
        if (paid)
        {
            Assert.Equal("x5", HeadlessEngine.Find("dragPanelMultiBallText").GetComponent<TMPro.TextMeshProUGUI>().text);
        }
    }

    [Fact]
    public void APremiumTokenTheServerFailsToTakePaysNothingAndKeepsTheToken()
    {
        OpenMinigame(false, 2);
        // The next RemoveFromInventory call throws the unreachable-server exception, so taking the
        // token fails.
        ServerStandIn.FailNext("RemoveFromInventory", new Selrolor.Belvinia.ServerUnreachableException());

        DropOnSlot(4);
        // 1200 frames pass without a prize popup; the server still holds both tokens, and the
        // panel offers the drop again along with the buy button.
        Assert.False(RunUntil(RewardShown, 1200));

        Assert.Equal(2u, OnServer(Token));
        Assert.True(Shown("dragPanel"));
        Assert.True(Shown("buyMoreButton"));
    }
}
