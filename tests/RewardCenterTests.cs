/*
 * Exercises the hourly reward and the reward center reached from the main menu: videos, the
 * multiplier offer, Facebook invites and social rewards. Each test prepares an account through
 * PlayedOn plus optional extra setup, opens the menu, taps through scenes and popups, and reads
 * the server inventory to see what was paid. The amounts build on a starting balance of 5000 soft
 * currency, as the assertions show. Several tests leave and re-enter the reward center to check
 * that what was paid or spent survives a new visit.
 */
using System;
using System.Linq;
using AdinCube;
using Facebook.Unity;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class RewardCenterTests : GameRun
{
    const string RewardCenter = "OutGameRewardCenterScene";

    /// <summary>A new device signs in; the account is set up as one that has played on (see MainMenuTests) and the menu opens.</summary>
    static void OpenMenu(Action setUp = null)
    {
        // The extra setup runs after PlayedOn inside the account callback, so it can change what
        // PlayedOn set, such as removing a setting, before the menu reads it.
        OpenMenuOnNewDevice(p => { PlayedOn(p); setUp?.Invoke(); });
    }

    static void OpenRewardCenter(Action setUp = null)
    {
        OpenMenu(setUp);
        EnterRewardCenter();
    }

    /// <summary>
    /// Used on its own after returning to the menu, to check state on a later visit.
    /// </summary>
    static void EnterRewardCenter()
    {
        Tap("rewardCenterButton");
        Assert.True(RunUntilScene(RewardCenter, 120));
        HeadlessEngine.Run(60);
    }

    static uint OnServer(string label)
    {
        uint quantity;
        // The out value stays 0 when the label has no entry.
        ServerStandIn.GetInventory(Profile.Id).Items.TryGetValue(label, out quantity);
        return quantity;
    }

    static void TapAndWait(string name, int frames = 30)
    {
        Tap(name);
        HeadlessEngine.Run(frames);
    }

    /// <summary>Taps the object named NAME inside the first open object of type T.</summary>
    static void TapIn<T>(string name, int frames = 30) where T : Component
    {
        // Searching only the children of the first T found reaches a name that other open objects
        // also use; First throws if no child has the name, and a failed tap reports the name.
        var owner = UnityEngine.Object.FindObjectOfType<T>();
        Assert.True(HeadlessPointer.Tap(owner.GetComponentsInChildren<Transform>().First(t => t.name == name).gameObject), name);
        HeadlessEngine.Run(frames);
    }

    static bool Shown(string name)
    {
        GameObject go = HeadlessEngine.Find(name);
        return go != null && go.activeInHierarchy;
    }

    /// <summary>The friends listed on the invite tab, with whether each still shows its reward.</summary>
    static string[] Friends()
    {
        // Each entry is the friend's text plus " +" when its rewardElements object is active
        // itself, whatever its parents' state.
        return UnityEngine.Object.FindObjectsOfType<InvitableFriendView>()
            .Select(v => v.GetComponentInChildren<UnityEngine.UI.Text>().text + (v.transform.Find("rewardElements").gameObject.activeSelf ? " +" : ""))
            .ToArray();
    }

    /// <summary>
    /// Precondition: the player starts logged out, so the tab shows only its logged-out content
    /// until the Facebook button connects.
    /// </summary>
    static void ConnectOnTheInviteTab()
    {
        TapAndWait("inviteFriendsTab", 10);
        Assert.True(Shown("loggedOutContent"));
        Assert.False(Shown("loggedInContent"));
        TapAndWait("facebookButton", 60);
    }

    [Fact]
    public void TheHourlyRewardIsClaimedOnceAPeriod()
    {
        OpenMenu();
        TapAndWait("hourlyRewardButton", 60);
        TapAndWait("claimButton", 60);
        // One claim takes the balance from 5000 to 5500.
        Assert.Equal(5500u, OnServer("SoftCurrency"));
        TapAndWait("collectButton", 90);
        Assert.True(Shown("waiting"));

        // A second claim in the same period is refused with a message and pays nothing.
        TapAndWait("claimButton", 60);
        Assert.Contains("The hourly reward is not available yet", Texts<MessagePopup>());
        Assert.Equal(5500u, OnServer("SoftCurrency"));

        // The server clock moves on an hour and the game restarts, so the client reloads the claim
        // state and shows the reward as ready; the next claim gives 6000.
        ServerStandIn.AdvanceTime(TimeSpan.FromHours(1));
        Restart();
        Assert.True(RunUntilScene(Menu));
        HeadlessEngine.Run(120);
        TapAndWait("hourlyRewardButton", 60);
        Assert.True(Shown("ready"));
        TapAndWait("claimButton", 60);
        Assert.Equal(6000u, OnServer("SoftCurrency"));
    }

    [Fact]
    public void AVideoPlaysAndPaysOnce()
    {
        OpenRewardCenter();
        // The bag's video is no currency, so only the two currency videos are offered.
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<RewardedVideoUI>().Length);
        // The ad counter is compared before and after, so exactly one ad show is counted per tap.
        int shown = Rewarded.Shown;

        TapAndWait("watchVideoButton", 40);
        Assert.Equal(shown + 1, Rewarded.Shown);
        Assert.Contains("300", Texts<CollectRewardPopup>());
        // The popup shows 300 but the server still holds 5000 until collect is tapped.
        Assert.Equal(5000u, OnServer("SoftCurrency"));
        TapAndWait("collectButton", 90);
        Assert.Equal(5300u, OnServer("SoftCurrency"));

        // The next ad, of the other video, pays only that one.
        TapIn<RewardedVideoPopup>("closeButton", 60);
        // The last video entry is the other currency's video; it pays gold and leaves the soft
        // currency at 5300.
        Assert.True(HeadlessPointer.Tap(UnityEngine.Object.FindObjectsOfType<RewardedVideoUI>().Last().transform.Find("watchVideoButton").gameObject));
        HeadlessEngine.Run(40);
        TapAndWait("collectButton", 90);
        Assert.Equal(5300u, OnServer("SoftCurrency"));
        Assert.Equal(22u, OnServer("HardCurrency"));
    }

    [Theory]
    [InlineData(true, 5750u)]
    [InlineData(false, 5300u)]
    public void AfterAVideoAnotherIsOfferedAtTheMultiplierOnlyWhenTheSettingIsThere(bool multiplier, uint coins)
    {
        OpenRewardCenter(() =>
        {
            if (!multiplier)
            {
                // Removing the setting before the menu loads is what turns off the follow-up
                // offer.
                UserDataManager.Instance.SettingsManager.Settings.RemoveAll(s => s.Label == "AdditionalVideoRewardMultiplier");
            }
        });
        TapAndWait("watchVideoButton", 40);
        TapAndWait("collectButton", 90);

        Assert.Equal(multiplier, UnityEngine.Object.FindObjectOfType<RewardedVideoPopup>() != null);
        if (multiplier)
        {
            TapIn<RewardedVideoPopup>("watchButton", 40);
            // The follow-up video pays 450, so the totals are 5000 + 300 + 450 = 5750 with the
            // setting and 5000 + 300 = 5300 without it.
            Assert.Contains("450", Texts<CollectRewardPopup>());
            TapAndWait("collectButton", 90);
        }
        Assert.Equal(coins, OnServer("SoftCurrency"));
    }

    [Fact]
    public void ConnectingListsTheFriendsAndAnInvitePaysItsReward()
    {
        OpenRewardCenter();
        ConnectOnTheInviteTab();
        // Connecting pays 30 gold at once and lists both friends with their reward marker.
        Assert.Equal(30u, OnServer("HardCurrency"));
        Assert.Equal(new[] { "Friend One +", "Friend Two +" }, Friends());

        TapAndWait("inviteButton");
        // The request is the localized invite text followed by " -> " and the invited friend's id.
        Assert.Equal(I2.Loc.ScriptLocalization.FACEBOOK_INVITE_TEXT + " -> 100002", FB.Requests.Last());
        // The invite pays 5 soft currency (5000 to 5005), and only the first friend loses the
        // marker.
        Assert.Equal(5005u, OnServer("SoftCurrency"));
        Assert.Equal(new[] { "Friend One", "Friend Two +" }, Friends());
        // Inviting the same friend again pays nothing more.
        TapAndWait("inviteButton");
        Assert.Equal(5005u, OnServer("SoftCurrency"));

        // Back in the reward center later, the invited friend is listed without a reward.
        Program.Execute("key escape");
        Assert.True(RunUntilScene(Menu, 180));
        HeadlessEngine.Run(60);
        EnterRewardCenter();
        TapAndWait("inviteFriendsTab", 10);
        Assert.Equal(new[] { "Friend One", "Friend Two +" }, Friends());
    }

    [Fact]
    public void AFailedInviteShowsTheErrorAndPaysNothing()
    {
        OpenRewardCenter();
        ConnectOnTheInviteTab();
        // Logging out after connecting makes the next invite fail.
        FB.LogOut();

        TapAndWait("inviteButton");
        Assert.Contains("Not logged in", Texts<MessagePopup>());
        Assert.Equal(5000u, OnServer("SoftCurrency"));
        // The failed invite records no invited friend and leaves both markers shown.
        Assert.Empty(Profile.GetInvitedFacebookFriends());
        Assert.Equal(new[] { "Friend One +", "Friend Two +" }, Friends());
    }

    [Fact]
    public void ASocialRewardPaysOnceAndIsGoneOnTheNextVisit()
    {
        OpenRewardCenter();
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<FacebookRewardUI>().Length);

        TapAndWait("getRewardButton");
        TapAndWait("collectButton", 90);
        // The first social reward pays 25 gold after collect and its entry is removed from the
        // list.
        Assert.Equal(25u, OnServer("HardCurrency"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<FacebookRewardUI>());

        Program.Execute("key escape");
        Assert.True(RunUntilScene(Menu, 180));
        HeadlessEngine.Run(60);
        EnterRewardCenter();
        // On the next visit only the remaining entry is listed, and it is the follow reward.
        Assert.Equal("RewardCenter/FacebookFollow", UnityEngine.Object.FindObjectsOfType<FacebookRewardUI>().Single().GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
    }
}
