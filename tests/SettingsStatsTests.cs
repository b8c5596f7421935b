/*
 * Headless end-to-end tests that start the game, drive it through simulated taps and back-key
 * presses, and check the settings screen, the stats screen, achievements, Facebook account linking
 * and the options popup. Most tests start on a new device, change something, then call Restart and
 * StartToMenu to show that the change survived a relaunch. Server-side results are read back
 * through ServerStandIn. Static events and reports used by one test are cleared or unsubscribed
 * inside that test.
 */
using Selrolor.WelnoNex.Tutorial;
using System;
using System.Linq;
using DarkTonic.MasterAudio;
using Facebook.Unity;
using I2.Loc;
using Selrolor.Authentication;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.BelviniaServices;
using Selrolor.WelnoNex.UI;
using TMPro;
using UnityEngine;
using Xunit;

public class SettingsStatsTests : GameRun
{
    static AchievementManager Achievements => UserDataManager.Instance.AchievementManager;
    static AuthenticationManager Authentication => UserDataManager.Instance.BelviniaManager.authenticationManager;

    static void StartToMenu()
    {
        // Fails the test if the main menu scene is never reached. The five extra frames let the
        // menu finish setting up before the test taps anything.
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
        HeadlessEngine.Run(5);
    }

    static void NewStart()
    {
        StartOnNewDevice();
        HeadlessEngine.Run(5);
    }

    /// <summary>Opens a screen with the main menu's button for it.</summary>
    static void Open(string button, string scene)
    {
        // The button is added through the command line before it is tapped. The tap only works
        // once that command has succeeded.
        Assert.True(Program.Execute("add " + button));
        Tap(button);
        Assert.True(RunUntilScene(scene));
        HeadlessEngine.Run(5);
    }

    static string Text(string name)
    {
        return HeadlessEngine.Find(name).GetComponent<TextMeshProUGUI>().text;
    }

    static string LinkedAccount()
    {
        try
        {
            return ServerStandIn.Login(new MobileOAuthLoginData(OAuthProviders.Facebook, "app", FB.LocalUser.Id, "token")).AccountId;
        }
        catch (UndefinedObjectException)
        {
            // The server throws UndefinedObjectException when no account is linked to that
            // Facebook id. Null therefore means "not linked".
            return null;
        }
    }

    [Fact]
    public void MusicOffAndANewLanguageAreKeptAcrossARestart()
    {
        NewStart();
        Open("SettingsButton", "OutGameSettingsScene");
        // Checks the English label first, so the Polish label asserted later proves the screen
        // re-localised.
        Assert.Equal("Language", Text("languageLabel"));

        Tap("musicToggle");
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        Tap("languageButton");
        Tap("Polish");
        Tap("confirmButton");
        Assert.Equal("Polish", LocalizationManager.CurrentLanguage);
        Assert.Equal("Język", Text("languageLabel"));
        // Confirming the choice must also close the language popup.
        Assert.Null(HeadlessEngine.Find("languagePopup"));

        // The volume is forced back to full before restarting. If the assertion after the restart
        // still reads zero, the muted music came from saved settings and not from a leftover
        // static value.
        MasterAudio.PlaylistMasterVolume = 1f;
        Restart();
        StartToMenu();
        Assert.Equal(0f, MasterAudio.PlaylistMasterVolume);
        Open("SettingsButton", "OutGameSettingsScene");
        Tap("languageButton");
        // The whiteBg child marks which language is selected. After the restart Polish must be
        // marked and English not.
        Assert.True(HeadlessEngine.Find("Polish").transform.Find("whiteBg").gameObject.activeSelf);
        Assert.False(HeadlessEngine.Find("English").transform.Find("whiteBg").gameObject.activeSelf);

        // The back key closes the popup, then leaves the screen.
        Program.Execute("key escape");
        Assert.Null(HeadlessEngine.Find("languagePopup"));
        Program.Execute("key escape");
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
    }

    [Fact]
    public void CreditsOpenAndTheBackKeyClosesThemBeforeLeaving()
    {
        NewStart();
        Open("SettingsButton", "OutGameSettingsScene");
        Tap("creditsButton");
        // Thirty frames give the credits time to fade in, so the canvas alpha is expected to have
        // reached exactly 1.
        HeadlessEngine.Run(30);
        Assert.Equal("Credits", Text("creditsText"));
        Assert.Equal(1f, HeadlessEngine.Find("creditsController").GetComponent<CanvasGroup>().alpha);

        Program.Execute("key escape");
        HeadlessEngine.Run(30);
        // The first back press only removes the credits. The active scene must still be the
        // settings screen; the second press leaves it.
        Assert.Null(HeadlessEngine.Find("creditsController"));
        Assert.Equal("OutGameSettingsScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Program.Execute("key escape");
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
    }

    [Fact]
    public void StatsShowTheProfileAndAReachedAchievementIsClaimedOnceAndPays()
    {
        NewStart();
        Profile.GamesWon = 2;
        Profile.GamesLost = 1;
        Achievements.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGames, 5);
        uint soft = UserDataManager.Instance.InventoryManager.SoftCurrency;

        Open("ProfileButton", "OutGameStatsScene");
        // Two wins and one loss give three games played, and 2 / 3 is shown as "66%", not "67%".
        Assert.Equal("66%", Text("winRatio"));
        Assert.Equal("3", Text("gamesPlayed"));
        // Five wins reach the WinFiveGames requirement, so it already counts as completed here
        // even though it has not been claimed yet.
        Assert.Equal("1 / 7", Text("achievementsCompleted"));
        Assert.True(HeadlessEngine.Find("pendingAchievements").activeSelf);
        // The stats screen shows the pending marker, yet the profile flag is expected to be
        // cleared once the screen has opened.
        Assert.False(Profile.PendingAchievements);
        Assert.Single(HeadlessEngine.Find("recentAchievements").GetComponentsInChildren<RecentAchievement>());

        Tap("achievementsButton");
        HeadlessEngine.Run(30);
        Assert.Contains("Achievements/WinFiveGames", Texts<AchievementWindowController>());
        Assert.Contains("0 / 10", Texts<AchievementWindowController>());
        // Exactly one achievement row may offer a claim button: the one that was reached.
        Assert.Single(UnityEngine.Object.FindObjectsOfType<AchievementUI>(), a => a.transform.Find("claimButton").gameObject.activeSelf);
        Tap("claimButton");
        HeadlessEngine.Run(30);
        Tap("collectButton");
        HeadlessEngine.Run(60);
        // Claiming and collecting are expected to pay 1000 soft currency on top of the balance
        // read before the screen opened.
        Assert.Equal(soft + 1000, UserDataManager.Instance.InventoryManager.SoftCurrency);
        Assert.Null(HeadlessEngine.Find("claimButton"));

        // More wins change nothing once claimed, and a restart keeps it claimed and paid.
        Achievements.IncrementAchievementProgress(WelnoNexAchievementTypes.WinGames, 1);
        Restart();
        StartToMenu();
        Assert.Equal(soft + 1000, UserDataManager.Instance.InventoryManager.SoftCurrency);
        Achievements.TryGetAchievementByLabel("WinFiveGames", out WelnoNexAchievement won);
        Assert.Equal(WelnoNexAchievementState.Claimed, won.State);
        // A claimed achievement no longer counts as unlocked, but it still counts as completed.
        Assert.False(Achievements.IsAnyAchievementUnlocked());
        Assert.Equal(1, Achievements.GetCompletedAchievements());
    }

    /// <summary>
    /// Worked cases. PlayGames +3 once gives progress 3 of 10, still locked, reported as 30.
    /// PlayGames +12 twice is capped at 10, unlocks once, and is reported as 100. Incrementing
    /// CompleteTutorialOne changes nothing, while calling UnlockAchievement twice on it unlocks it
    /// once. UnlockAchievement on WinFiveGames leaves it locked with no report.
    /// </summary>
    [Theory]
    [InlineData(WelnoNexAchievementTypes.PlayGames, 3u, 1, "PlayTenGames", 3u, WelnoNexAchievementState.Locked, "progress:ach_playtengames:30")]
    [InlineData(WelnoNexAchievementTypes.PlayGames, 12u, 2, "PlayTenGames", 10u, WelnoNexAchievementState.Unlocked, "progress:ach_playtengames:100")]
    [InlineData(WelnoNexAchievementTypes.CompleteTutorialOne, 1u, 1, "CompleteTutorialOne", 0u, WelnoNexAchievementState.Locked, null)]
    [InlineData(WelnoNexAchievementTypes.CompleteTutorialOne, 0u, 2, "CompleteTutorialOne", 0u, WelnoNexAchievementState.Unlocked, "progress:ach_completetutorialone:100")]
    [InlineData(WelnoNexAchievementTypes.WinGames, 0u, 1, "WinFiveGames", 0u, WelnoNexAchievementState.Locked, null)]
    public void ProgressUnlocksAtTheRequirementAndUnlockActsOnlyOnTheOthers(WelnoNexAchievementTypes type, uint amount, int times, string label, uint progress, WelnoNexAchievementState state, string report)
    {
        NewStart();
        // The report list is cleared so that LastOrDefault only sees reports made during this
        // test.
        Social.Reports.Clear();
        int unlocked = 0;
        Action<WelnoNexAchievement> count = a => unlocked++;
        // UnlockedAchievement is a static event. The handler is removed after the loop so it
        // cannot keep counting in later tests.
        AchievementManager.UnlockedAchievement += count;
        for (int i = 0; i < times; i++)
        {
            // An amount of zero chooses the direct unlock path instead of incrementing progress.
            if (amount > 0)
            {
                Achievements.IncrementAchievementProgress(type, amount);
            }
            else
            {
                Achievements.UnlockAchievement(type);
            }
        }
        AchievementManager.UnlockedAchievement -= count;
        Achievements.TryGetAchievementByLabel(label, out WelnoNexAchievement achievement);
        Assert.Equal(progress, achievement.Progress);
        Assert.Equal(state, achievement.State);
        // Even when the call is repeated, the event fires exactly once for an unlocked achievement
        // and never for a locked one.
        Assert.Equal(state == WelnoNexAchievementState.Unlocked ? 1 : 0, unlocked);
        // Only a newly unlocked achievement is added to the profile's recent list.
        Assert.Equal(state == WelnoNexAchievementState.Unlocked ? new[] { label } : new string[0], Profile.RecentAchievements.Cast<string>());
        Assert.Equal(report, Social.Reports.LastOrDefault());

        HeadlessEngine.Run(5);
        Restart();
        StartToMenu();
        Achievements.TryGetAchievementByLabel(label, out achievement);
        Assert.Equal(progress, achievement.Progress);
        Assert.Equal(state, achievement.State);
    }

    [Fact]
    public void FacebookConnectLinksTheAccountAndDisconnectSignsTheDeviceOut()
    {
        NewStart();
        string account = Profile.AccountId;
        string guestName = Profile.Name;
        uint hard = UserDataManager.Instance.InventoryManager.HardCurrency;
        int persisted = 0;
        // Counts completion events, so the test can check that linking completes exactly once.
        UserDataManager.Instance.BelviniaManager.authenticationManager.CompletedCreatePersistentAccount += e => persisted++;
        Open("SettingsButton", "OutGameSettingsScene");
        Tap("FacebookButton");
        HeadlessEngine.Run(60);
        Assert.Equal(1, persisted);
        Assert.Equal(account, LinkedAccount());
        // Linking Facebook is expected to grant 10 hard currency.
        Assert.Equal(hard + 10, UserDataManager.Instance.InventoryManager.HardCurrency);
        Assert.Equal("Log out", Texts<FacebookButton>().Last());

        Restart();
        StartToMenu();
        Assert.Equal(account, Profile.AccountId);
        // After the restart the profile takes its name, id, picture and friend list from the
        // Facebook user.
        Assert.Equal(FB.LocalUser.Name, Profile.Name);
        Assert.Equal(FB.LocalUser.Id, Profile.FacebookId);
        Assert.NotNull(Profile.FacebookPicture);
        Assert.True(Profile.HasFriendList());

        Open("SettingsButton", "OutGameSettingsScene");
        // Tapping the same button while connected logs out, and the button text returns to "Log
        // in".
        Tap("FacebookButton");
        HeadlessEngine.Run(30);
        Assert.False(FB.IsLoggedIn);
        Assert.Equal("Log in", Texts<FacebookButton>().Last());
        Restart();
        StartToMenu();
        // Logging out keeps the same server account but restores the guest name and clears the
        // Facebook id. No error popup appears.
        Assert.Equal(account, Profile.AccountId);
        Assert.Equal(guestName, Profile.Name);
        Assert.Null(Profile.FacebookId);
        Assert.Empty(Texts<MessagePopup>());
    }

    /// <summary>
    /// Each case names the failure to inject and the message expected on screen. "cancel" makes the
    /// Facebook login itself cancel, with nothing shown. "LinkAccount" makes the server's link call
    /// throw, and its default message is shown. The expected text is read from a new exception
    /// instance, so it always matches that type's own message.
    /// </summary>
    public static TheoryData<string, Exception, string> PersistFailures => new TheoryData<string, Exception, string>
    {
        { "cancel", null, null },
        { "LinkAccount", new ServerUnreachableException(), new ServerUnreachableException().Message },
    };

    [Theory]
    [MemberData(nameof(PersistFailures))]
    public void AFailedConnectLeavesTheAccountUnlinked(string failure, Exception error, string shown)
    {
        NewStart();
        FB.NextLoginCancelled = failure == "cancel";
        if (error != null)
        {
            ServerStandIn.FailNext(failure, error);
        }
        Open("SettingsButton", "OutGameSettingsScene");
        Tap("FacebookButton");
        HeadlessEngine.Run(60);

        Assert.Null(LinkedAccount());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<LoadingPopup>());
        // A failure with a message shows an ERROR / message / CONTINUE popup. A cancel shows no
        // popup at all. Either way no loading popup may be left behind, and no login reward may be
        // given.
        Assert.Equal(shown == null ? new string[0] : new[] { "ERROR", shown, "CONTINUE" }, Texts<MessagePopup>());
        Assert.False(Profile.ReceivedFacebookLoginReward);
    }

    [Fact]
    public void ConnectingAFacebookUserLinkedToAnotherAccountMovesThePlayerToThatAccount()
    {
        NewStart();
        // Before the device connects, a second account is created on the server and the local
        // Facebook user is linked to it.
        string other = ServerStandIn.Run("CreateAccount", () => ServerStandIn.CreateAccount("other@example.test", "other"));
        ServerStandIn.Run("LinkAccount", () => ServerStandIn.Link(new Session { AccountId = other }, new MobileOAuthLoginData(OAuthProviders.Facebook, "app", FB.LocalUser.Id, "token")));
        // The result starts as a non-null sentinel. A null result afterwards proves the completion
        // event ran, and that it reported no error.
        Exception result = new Exception("not completed");
        Authentication.CompletedCreatePersistentAccount += e => result = e;

        Authentication.StartPersistAcount();
        HeadlessEngine.Run(60);
        Assert.Null(result);
        // Because the Facebook user already belongs to another account, connecting switches the
        // profile to that account. The switch is kept across a restart.
        Assert.Equal(other, Profile.AccountId);
        Assert.Equal(FB.LocalUser.Name, Profile.Name);

        Restart();
        StartToMenu();
        Assert.Equal(other, Profile.AccountId);
    }

    [Fact]
    public void DisablingPersistenceUnlinksOnTheServerAndFailsWhenNothingIsLinked()
    {
        NewStart();
        string account = Profile.AccountId;
        string guestName = Profile.Name;
        Authentication.StartPersistAcount();
        HeadlessEngine.Run(60);
        Assert.Equal(FB.LocalUser.Name, Profile.Name);

        Exception result = new Exception("not completed");
        Authentication.CompletedDisablePersistentAccount += e => result = e;
        Authentication.StartDisableAccountPersistence();
        HeadlessEngine.Run(30);
        Assert.Null(result);
        Assert.Null(LinkedAccount());
        Assert.Equal(guestName, Profile.Name);
        // Disabling persistence must also clear the stored record that this Facebook user was ever
        // authenticated.
        Assert.False(new FacebookCredentialsProvider(Selrolor.Belvinia.Services.Registry.ApplicationId).UserWasAuthenticatedAtLeastOnce());

        Authentication.StartDisableAccountPersistence();
        HeadlessEngine.Run(30);
        // A second disable, with nothing linked, completes with the game library's own
        // InvalidOperationException, not System's.
        Assert.IsType<Selrolor.Belvinia.InvalidOperationException>(result);

        Restart();
        StartToMenu();
        // After unlinking, the device still restarts into its original guest account.
        Assert.Equal(account, Profile.AccountId);
    }

    [Theory]
    [InlineData("positiveButton", "yes")]
    [InlineData("negativeButton", "no")]
    [InlineData(null, "no")]
    public void TheOptionsPopupAnswersOnceAndTheBackKeyCountsAsNo(string button, string answer)
    {
        NewStart();
        RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted(true);
        HeadlessEngine.Run(300);
        string answered = "";
        // The base back action runs only when no popup is open to take the back key.
        BackButtonManager.Instance.SetBaseBackAction(() => answered += " back");
        PopupManager.Instance.ShowOptionsPopup("QUESTION", "YES", "NO", () => answered += "yes", () => answered += "no", PopupManager.PopupPriority.Medium);
        HeadlessEngine.Run(2);
        Assert.Equal(new[] { "QUESTION", "YES", "NO" }, Texts<OptionsPopup>());

        // A null button means the back key is pressed instead, and it must answer "no".
        Program.Execute(button == null ? "key escape" : "tap " + button);
        HeadlessEngine.Run(30);
        // The popup's own answer runs exactly once. The first back key press is used by the popup
        // and does not reach the base action.
        Assert.Equal(answer, answered);
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<OptionsPopup>());
        // With the popup gone, the next back key press reaches the base action and appends "
        // back".
        Program.Execute("key escape");
        Assert.Equal(answer + " back", answered);
    }
}
