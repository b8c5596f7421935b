/*
 * Tests the weekly competition screen and the rewards paid after a week ends, with the game
 * running headless against ServerStandIn. Each test signs in on a new device and readies the
 * account in a setUp callback, which runs before the menu opens, so the menu and the boards load
 * that data on their first visit. Scores go in through LeaderboardManager's own flows, which
 * RunFlow drives frame by frame. Rows, rewards and popups are then read back as text. The expected
 * boards also hold other players' entries, so the player's rank depends on their scores.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.WelnoNex.Tutorial;
using Selrolor.WelnoNex.UI;
using TMPro;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameRun
{
    /// <summary>
    /// The server's item counts for this profile, fetched again on each use so that a read follows
    /// every earlier grant.
    /// </summary>
    static IDictionary<string, uint> ServerItems => ServerStandIn.GetInventory(Profile.Id).Items;

    /// <summary>A new device signs in; the account is set up as one that has left the tutorial and the day's prompts, and the menu opens.</summary>
    static void OpenMenu(Action<WelnoNexProfileData> setUp = null)
    {
        // PlayedOn runs first, so a test's setUp can add to the prepared account or override any
        // part of it.
        OpenMenuOnNewDevice(p => { PlayedOn(p); setUp?.Invoke(p); });
    }

    static void OpenBoards(Action<WelnoNexProfileData> setUp = null)
    {
        OpenMenu(setUp);
        Tap("weeklyCompetitionsButton");
        // Opening waits at most 200 frames, then 60 more frames let the tabs fill before anything
        // is read.
        Assert.True(RunUntilScene("OutGameLeaderboardScene", 200));
        HeadlessEngine.Run(60);
    }

    static void OpenTab(string tab)
    {
        Tap(tab + "Tab");
        HeadlessEngine.Run(60);
    }

    /// <summary>Runs one of LeaderboardManager's flows to its end, as the screens' coroutines do.</summary>
    static void RunFlow(IEnumerator flow)
    {
        bool done = false;
        // Then sets done only after the whole flow has ended, because Unity waits for a yielded
        // IEnumerator, nested yields included.
        UserDataManager.Instance.StartCoroutine(Then(flow, () => done = true));
        // The loop is capped at 300 ticks, so a flow that never ends fails the assert instead of
        // hanging the run.
        for (int i = 0; i < 300 && !done; i++)
        {
            HeadlessEngine.Tick();
        }
        Assert.True(done);
    }

    static IEnumerator Then(IEnumerator flow, Action after)
    {
        yield return flow;
        after();
    }

    /// <summary>What the game over screen submits for a won match worth the given price.</summary>
    static void SubmitWin(int price)
    {
        var global = new LeaderboardManager.SubmitScoreByNameFlow();
        // These three submissions mirror the game over screen: the global board, the national
        // board named by its prefix plus the locale, and the league.
        RunFlow(global.SubmitScoreByName(LeaderboardManager.GLOBAL_LEADERBOARD_NAME, Profile.Id, price, true));
        var national = new LeaderboardManager.SubmitScoreByNameFlow();
        RunFlow(national.SubmitScoreByName(LeaderboardManager.NATIONAL_LEADERBOARD_PREFIX + LocaleHelper.GetLocale(), Profile.Id, price, true));
        var league = new LeaderboardManager.SubmitLeagueScoreFlow();
        RunFlow(league.SubmitLeagueScore(Profile.Id, price));
        // The errors are checked only at the end; the ?? chain reports the global error first,
        // then the national one, then the league one.
        Assert.Null(global.Error ?? national.Error ?? league.Error);
    }

    static string Child(Component item, string name)
    {
        Transform child = item.transform.Find(name);
        // A cell may use TextMeshPro or the legacy UI Text, and TextMeshPro is tried first; a cell
        // with neither gives null.
        return child.GetComponent<TMP_Text>()?.text ?? child.GetComponent<UnityEngine.UI.Text>()?.text;
    }

    /// <summary>A row as a player reads it: the rank (a medal for the first three), the name and the score.</summary>
    static string Row(LeaderboardScoreItem item)
    {
        var medal = item.transform.Find("medal");
        // A medal rank is read from the sprite name, so "Medal_Rank_2" becomes "medal 2";
        // otherwise the rank cell's text is used.
        string rank = medal.gameObject.activeSelf ? medal.GetComponent<UnityEngine.UI.Image>().sprite.name.Replace("Medal_Rank_", "medal ") : Child(item, "rank");
        return rank + " " + Child(item, "profile/name") + " " + Child(item, "score");
    }

    /// <summary>The rows listed on a tab, and the player's own row at its foot.</summary>
    static string[] Rows(string tab)
    {
        // The footer row named playerScore is left out, but the player's own entry still appears
        // among the ranked rows.
        return HeadlessEngine.Find(tab).GetComponentsInChildren<LeaderboardScoreItem>().Where(i => i.name != "playerScore").Select(Row).ToArray();
    }

    static string PlayerRow(string tab)
    {
        var item = HeadlessEngine.Find(tab).transform.Find("playerScore").GetComponent<LeaderboardScoreItem>();
        // The result is null when the footer's profile part is hidden, as on the friends tab.
        return item.transform.Find("profile").gameObject.activeSelf ? Row(item) : null;
    }

    static string[] Rewards(string tab)
    {
        return HeadlessEngine.Find(tab).GetComponentsInChildren<LeaderboardRewardItem>().Select(r => Child(r, "rank") + " " + Child(r, "amount")).ToArray();
    }

    /// <summary>
    /// N0 adds the culture's group separators, so 3100 reads "3,100" under en-US, as the screen
    /// formats it.
    /// </summary>
    static string N(long n) => n.ToString("N0");

    static bool Shown(string name) => HeadlessEngine.Find(name) != null;

    [Fact]
    public void WonMatchesScoresAreRankedAmongTheOtherPlayersOnTheGlobalAndNationalBoards()
    {
        // Both wins are submitted before the boards open; 1200 plus 800 gives the stored 2000,
        // because an added score adds to the stored one.
        OpenBoards(p =>
        {
            SubmitWin(1200);
            SubmitWin(800);
        });
        string me = Profile.Name;

        Assert.Equal(new[] { "medal 1 Jonas " + N(3100), "medal 2 Marta " + N(2400), "medal 3 " + me + " " + N(2000), "4 Friend One " + N(1500), "5 Friend Two " + N(900), "6 Lucia " + N(100) }, Rows("global"));
        Assert.Equal("medal 3 " + me + " " + N(2000), PlayerRow("global"));
        Assert.Equal(new[] { "1 " + N(50), "2-3 " + N(20), "4-10 " + N(5000) }, Rewards("global"));

        // The player's button starts the list at the player's rank.
        Tap("playerButton");
        HeadlessEngine.Run(30);
        // Cutting at the last space drops the score so that only rank and name are compared; after
        // the tap the list begins at the player's rank 3.
        Assert.Equal(new[] { "medal 3 " + me, "4 Friend One", "5 Friend Two", "6 Lucia" }, Rows("global").Select(r => r.Substring(0, r.LastIndexOf(' '))));

        // The national board holds only the players of the player's country.
        OpenTab("national");
        // Switching tabs hides the global list, so the national rows cannot be mixed with it.
        Assert.False(Shown("global"));
        Assert.Equal(new[] { "medal 1 Marta " + N(2400), "medal 2 " + me + " " + N(2000), "medal 3 Friend One " + N(1500) }, Rows("national"));
        Assert.Equal("medal 2 " + me + " " + N(2000), PlayerRow("national"));

        Program.Execute("key escape");
        Assert.True(RunUntilScene(Menu, 120));
    }

    [Fact]
    public void TheFriendsTabAsksToConnectFacebookThenListsOnlyTheFriends()
    {
        OpenBoards();
        OpenTab("friends");
        // Before the Facebook sign-in the tab shows only its logged-out content and lists no rows.
        Assert.True(Shown("loggedOutContent"));
        Assert.Empty(Rows("friends"));

        Tap("FacebookButton");
        HeadlessEngine.Run(120);
        Assert.True(Shown("loggedInContent"));
        Assert.False(Shown("loggedOutContent"));
        Assert.Equal(new[] { "medal 1 Friend One " + N(1500), "medal 2 Friend Two " + N(900) }, Rows("friends"));
        // On the friends tab the footer row stays hidden.
        Assert.Null(PlayerRow("friends"));
        Assert.Equal(new[] { "1 " + N(10) }, Rewards("friends"));
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(5, 0)]
    [InlineData(5, 200)]
    public void TheLeagueTabOpensFromLevelFiveOnTheLeagueOfThePlayersRating(int level, int rating)
    {
        OpenBoards(p =>
        {
            // The account levels up one step at a time until it reaches the case's level.
            while (p.GetCurrentLevel() < level)
            {
                p.LevelUp();
            }
            // A rating of zero submits nothing, which leaves the player outside every league.
            if (rating > 0)
            {
                ServerStandIn.SubmitLeagueScoreChange(p.Id, rating);
            }
        });
        OpenTab("league");

        // Below level five only the lock is shown; from level five with no rating, a not-qualified
        // popup opens instead.
        Assert.Equal(level < 5, Shown("levelLock"));
        Assert.Equal(level >= 5 && rating == 0, Texts<MessagePopup>().Contains(ScriptLocalization.LEAGUE_NOT_QUALIFIED));
        if (rating == 0)
        {
            Assert.Empty(Rows("league"));
            return;
        }
        string me = Profile.Name;
        // A rating of 200 places the player third in this league.
        Assert.Equal(new[] { "medal 1 Friend One " + N(600), "medal 2 Friend Two " + N(350), "medal 3 " + me + " " + N(200), "4 Jonas " + N(150), "5 Lucia " + N(100) }, Rows("league"));
        Assert.Equal(new[] { "1 " + N(10), "2-5 " + N(2000) }, Rewards("league"));

        // The tiers: every league with its first reward, the player's glowing; the last is the top tier.
        Tap("infoButton");
        HeadlessEngine.Run(30);
        // The top tier sits outside the grid and is appended last, which is why the expected list
        // ends with it.
        var tiers = HeadlessEngine.Find("tierGrid").GetComponentsInChildren<TierItem>().Append(HeadlessEngine.Find("topTier").GetComponent<TierItem>());
        Assert.Equal(new[] { "Bronze League 10 BL", "Silver League 20 SL", "Gold League 40 GL", "Gold-Elite League 80 GEL" }, tiers.Select(t => Child(t, "tierName") + " " + Child(t, "rewardAmount") + " " + Child(t, "initials")));
        // Only the player's league glows, here the lowest tier.
        Assert.Equal(new[] { "Bronze League" }, tiers.Where(t => t.transform.Find("glow").gameObject.activeSelf).Select(t => Child(t, "tierName")));
    }

    [Fact]
    public void AnEndedWeekPaysItsRewardsAtTheNextMenuVisitOnce()
    {
        // The winning score is submitted before the first visit, and the currency baselines are
        // read after that visit.
        OpenMenu(p => SubmitWin(2000));
        uint hard = ServerItems[CurrencyHelper.HardCurrency], soft = ServerItems[CurrencyHelper.SoftCurrency];

        // Seven days end the week; the menu visit that follows should pay out.
        ServerStandIn.AdvanceTime(TimeSpan.FromDays(7));
        VisitMenu();
        var shown = new List<string>();
        // Each pass records one reward popup and collects it, then gives the next one 120 frames
        // to appear; the loop ends when none is left.
        while (UnityEngine.Object.FindObjectOfType<CollectRewardPopup>() != null)
        {
            shown.Add(string.Join(" ", Texts<CollectRewardPopup>()));
            Tap("collectButton");
            HeadlessEngine.Run(120);
        }
        // Third of six on the global board, first of two in the silver league, second of three in the country.
        Assert.Equal(new[]
        {
            ScriptLocalization.LEADERBOARDS_GLOBAL_REWARD + " " + N(20) + " HardCurrency",
            ScriptLocalization.LEADERBOARDS_LEAGUE_REWARD + " " + N(20) + " HardCurrency",
            ScriptLocalization.LEADERBOARDS_NATIONAL_REWARD + " " + N(2000) + " SoftCurrency",
        }, shown);
        // The two hard currency rewards of 20 each add up to 40, and the 2000 soft currency reward
        // comes from the national board.
        Assert.Equal(hard + 40, ServerItems[CurrencyHelper.HardCurrency]);
        Assert.Equal(soft + 2000, ServerItems[CurrencyHelper.SoftCurrency]);
        // The reward messages are deleted once they are paid, so the inbox ends up empty.
        Assert.Empty(Inbox());

        // A second visit shows no popup, and the client's totals match the server's, so nothing
        // was paid twice.
        VisitMenu();
        Assert.Null(UnityEngine.Object.FindObjectOfType<CollectRewardPopup>());
        Assert.Equal(hard + 40, UserDataManager.Instance.InventoryManager.HardCurrency);
        Assert.Equal(soft + 2000, UserDataManager.Instance.InventoryManager.SoftCurrency);
    }

    static IList<Message> Inbox()
    {
        var criteria = new Criteria();
        // Only messages addressed to this profile's id are listed.
        criteria.SetFieldFilter(MessageFields.Destination, Profile.Id);
        return ServerStandIn.GetMessages(criteria);
    }

    /// <summary>A league reward whose claim went through once, before the game could delete it, or whose delete fails once.</summary>
    [Theory]
    [InlineData("claimed before")]
    [InlineData("delete fails")]
    public void ARewardMessageIsPaidOnce(string trouble)
    {
        uint hard = 0;
        OpenMenu(p =>
        {
            var message = ServerStandIn.SendMessage(p.Id, "Your reward", new Dictionary<string, object> { { "type", "league_reward" }, { "attachments", new Dictionary<string, object> { { "HardCurrency", 10 } } } });
            if (trouble == "claimed before")
            {
                // In this case the server has already paid the attachments, so collecting must pay
                // nothing more and still remove the message.
                ServerStandIn.ClaimAttachments(message.Id, p.Id);
            }
            else
            {
                // The next DeleteMessage call throws once, which should bring up a retry popup.
                ServerStandIn.FailNext("DeleteMessage", new ServerUnreachableException());
            }
            hard = ServerItems[CurrencyHelper.HardCurrency];
        });
        Tap("collectButton");
        HeadlessEngine.Run(120);
        if (trouble == "delete fails")
        {
            Assert.Contains(ScriptLocalization.RETRY, Texts<MessagePopup>());
            // Tapping the popup's button retries the delete, which now succeeds.
            Tap("button");
            HeadlessEngine.Run(60);
        }
        Assert.Empty(Inbox());
        // Worked: in the "claimed before" case hard currency stays unchanged; in the "delete
        // fails" case it rises by 10 only once despite the retry.
        Assert.Equal(hard + (trouble == "claimed before" ? 0u : 10u), ServerItems[CurrencyHelper.HardCurrency]);
        Assert.Null(UnityEngine.Object.FindObjectOfType<CollectRewardPopup>());
    }

    [Fact]
    public void AClanBagRewardIsClaimedFromItsPopupAndOpensTheBag()
    {
        OpenMenu(p =>
        {
            // The clan reward is sent before the league reward, and its popup opens first while
            // the league popup waits.
            ServerStandIn.SendMessage(p.Id, "Clan reward", new Dictionary<string, object> { { "type", "cvc_reward" }, { "attachments", new Dictionary<string, object> { { "StandardBag", 1 } } } });
            ServerStandIn.SendMessage(p.Id, "League reward", new Dictionary<string, object> { { "type", "league_reward" }, { "attachments", new Dictionary<string, object> { { "HardCurrency", 10 } } } });
        });
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<CollectClanRewardPopup>());
        Assert.Null(UnityEngine.Object.FindObjectOfType<CollectRewardPopup>());

        Tap("collectButton");
        // Collecting the clan bag leads straight to the bag scene, leaving the league message in
        // the inbox.
        Assert.True(RunUntilScene("OutGameGachaBagScene", 200));
        Assert.Equal("StandardBag", GachaBagSceneController.Bag.Label);
        Assert.Equal(new[] { "League reward" }, Inbox().Select(m => m.Body));
        HeadlessEngine.Run(120);
        // After the bag opens, the server holds no StandardBag, or holds zero of them.
        Assert.False(ServerItems.TryGetValue("StandardBag", out uint bags) && bags > 0);
    }

    /// <summary>The game over screen retries a failed submission; a failed read of the stored score must not overwrite it.</summary>
    [Fact]
    public void AnAddedScoreWhoseReadFailsLeavesTheStoredScore()
    {
        OpenMenu(p => SubmitWin(500));
        string board = ServerStandIn.GetLeaderboard(null, LeaderboardManager.GLOBAL_LEADERBOARD_NAME).Id;

        // The next GetScore throws once, so the first submission cannot read the stored 500.
        ServerStandIn.FailNext("GetScore", new ServerUnreachableException());
        var failed = new LeaderboardManager.SubmitScoreFlow();
        RunFlow(failed.SubmitScore(board, Profile.Id, 300, true));
        Assert.IsType<ServerUnreachableException>(failed.Error);
        // The failed flow reports the error, and the stored score stays at 500 instead of being
        // replaced by 300.
        Assert.Equal(500, ServerStandIn.GetScore(board, Profile.Id).Value);

        var retried = new LeaderboardManager.SubmitScoreFlow();
        RunFlow(retried.SubmitScore(board, Profile.Id, 300, true));
        Assert.Null(retried.Error);
        // The retry reads 500 and adds 300, so the stored score becomes 800.
        Assert.Equal(800, ServerStandIn.GetScore(board, Profile.Id).Value);
    }
}
