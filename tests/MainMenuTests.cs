/*
 * Tests what the main menu does on arrival and on taps: where it sends the player, which one-time
 * prompt it shows, how it handles the back key, and what currency texts and badges it displays.
 * Further tests cover rewards and failures coming from ServerStandIn. OpenMenu prepares each
 * account through OpenMenuOnNewDevice, setting the tutorial flag and today's minigame time before
 * the test's own setUp runs, so the test's changes take precedence. Checks read the live scenes
 * through HeadlessEngine and Unity's object search. A test that calls OpenMenu twice starts from a
 * new device each time.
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
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class MainMenuTests : GameRun
{
    /// <summary>
    /// A new device signs in and is sent to the saga map; then the account is set up as the game
    /// leaves it (tutorial part one done, today's free minigame played) and the menu opens.
    /// </summary>
    static void OpenMenu(bool tutorialDone = true, bool playedMinigameToday = true, Action<WelnoNexProfileData> setUp = null)
    {
        OpenMenuOnNewDevice(p =>
        {
            // A false value is also written, so the flag never carries over from an earlier state.
            RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted(tutorialDone);
            if (playedMinigameToday)
            {
                // Setting the time to now marks today's minigame as played; otherwise the new
                // account's value is left unchanged.
                p.LastMinigamePlayedTime = UserDataManager.Instance.GetCurrentTime();
            }
            setUp?.Invoke(p);
        });
    }

    static bool Shown(string name)
    {
        GameObject go = HeadlessEngine.Find(name);
        // Unlike a plain Find, this also needs the object to be active in the hierarchy, so a
        // hidden badge counts as not shown.
        return go != null && go.activeInHierarchy;
    }

    static bool Shown<T>() where T : Component
    {
        // FindObjectOfType skips inactive objects, so a closed popup counts as not shown.
        return UnityEngine.Object.FindObjectOfType<T>() != null;
    }

    /// <summary>Taps the object named NAME inside the first open popup of type T.</summary>
    static void TapIn<T>(string name) where T : Component
    {
        var popup = UnityEngine.Object.FindObjectOfType<T>();
        // First throws when the popup has no child with that name, and the single tick lets the
        // tap's handler run before the next check.
        Assert.True(HeadlessPointer.Tap(popup.GetComponentsInChildren<Transform>().First(t => t.name == name).gameObject), name);
        HeadlessEngine.Tick();
    }

    [Theory]
    [InlineData(false, false, "InGameGameScene")]
    [InlineData(true, false, "RacketMinigameScene")]
    [InlineData(true, true, Menu)]
    public void TheMenuSendsOnByTutorialAndMinigameToken(bool tutorialDone, bool playedMinigameToday, string scene)
    {
        // Worked: with the tutorial not done the menu sends the player to the match scene; with
        // the tutorial done but no minigame today it sends them to the racket minigame; with both
        // done it stays on the menu.
        OpenMenu(tutorialDone, playedMinigameToday, MenuPromptsSeen);

        Assert.True(RunUntilScene(scene, 60));
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("tournamentsButton", "OutGameTournamentSelectionScene")]
    [InlineData("myClubButton", "ClanList")]
    [InlineData("minigamesButton", "RacketMinigameScene")]
    [InlineData("practiceButton", "OutGamePracticeScene")]
    [InlineData("weeklyCompetitionsButton", "OutGameLeaderboardScene")]
    [InlineData("soloModeButton", "OutGameSagaMapScene")]
    [InlineData("storeButton", "OutGameMainShopScene")]
    [InlineData("softCurrencyButton", "OutGameMainShopScene")]
    [InlineData("rewardCenterButton", "OutGameRewardCenterScene")]
    [InlineData("settingsButton", "OutGameSettingsScene")]
    [InlineData("profileButton", "OutGameStatsScene")]
    public void EachButtonSlidesTheMenuOutAndLoadsItsScreen(string button, string scene)
    {
        OpenMenu(setUp: MenuPromptsSeen);

        Tap(button);
        // Right after the tap the menu is still active and back handling is off while the menu
        // slides out; it comes back on once the screen loads.
        Assert.Equal(Menu, SceneManager.GetActiveScene().name);
        Assert.False(BackButtonManager.Instance.active);
        Assert.True(RunUntilScene(scene, 120));
        Assert.True(BackButtonManager.Instance.active);
    }

    [Fact]
    public void PlayOpensOnlyOnceOnlineMatchesAreUnlockedAndSaysSoOnce()
    {
        OpenMenu(setUp: MenuPromptsSeen);
        // Before tutorial part four is finished, the play button is disabled and no message is
        // shown.
        Assert.False(HeadlessEngine.Find("playButton").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.False(Shown<MessagePopup>());

        OpenMenu(setUp: p => { MenuPromptsSeen(p); p.FinishedTutorialPartFour = true; });
        // Finishing part four shows the unlock message, and the profile records it as shown.
        Assert.True(Profile.PvpUnlockedMessageShown);
        Assert.Contains(I2.Loc.ScriptLocalization.Saga.PVP_UNLOCKED_MSG_BODY, Texts<MessagePopup>());
        TapIn<MessagePopup>("button");
        Assert.True(RunUntilScene("OutGameStadiumSelectionScene", 60));

        WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainMenuScene);
        Assert.True(RunUntilScene(Menu));
        HeadlessEngine.Run(120);
        // On the next visit the message does not appear again, and play opens the stadium
        // selection directly.
        Assert.False(Shown<MessagePopup>());
        Tap("playButton");
        Assert.True(RunUntilScene("OutGameStadiumSelectionScene", 120));
    }

    /// <summary>
    /// Each setUp clears every prompt ahead of the named one, so that prompt is the first due. The
    /// rate and starter pack cases differ only in the order of LatestGamesResults.
    /// </summary>
    public static TheoryData<string, Action<WelnoNexProfileData>> Prompts => new TheoryData<string, Action<WelnoNexProfileData>>
    {
        { "first bag", p => { } },
        { "customization hint", p => p.GotFirstBag = true },
        { "level racket", p => { p.GotFirstBag = true; p.VisitedCustomization = true; } },
        { "rate app", p => { p.GotFirstBag = true; p.VisitedCustomization = true; p.ReceivedRewardForLevel = 1; p.LatestGamesResults = new List<object> { false, true }; } },
        { "starter pack", p => { p.GotFirstBag = true; p.VisitedCustomization = true; p.ReceivedRewardForLevel = 1; p.LatestGamesResults = new List<object> { true, false }; } },
        { "minigame tokens", MenuPromptsSeen },
    };

    [Theory]
    [MemberData(nameof(Prompts))]
    public void EachVisitShowsOnlyTheFirstPromptDue(string prompt, Action<WelnoNexProfileData> setUp)
    {
        OpenMenu(setUp: setUp);

        var shown = new Dictionary<string, bool>
        {
            { "first bag", Shown<CollectFirstBagPopup>() },
            { "customization hint", Shown("customizationNotification") },
            { "level racket", Shown<RacketRewardPopup>() },
            { "rate app", Texts<OptionsPopup>().Contains(I2.Loc.ScriptLocalization.RATE_APP_MESSAGE) },
            { "starter pack", Shown("starterPackButton") && Shown<StarterPackPopup>() },
            { "minigame tokens", Shown<MinigameTokensPopup>() },
        };
        // Exactly one prompt must be showing, and it must be the named one.
        Assert.Equal(new[] { prompt }, shown.Where(s => s.Value).Select(s => s.Key).ToArray());
        // Worked: the level racket case does not set ReceivedRewardForLevel, so the visit itself
        // sets it to 1; in the first two cases it stays unset.
        Assert.Equal(prompt != "first bag" && prompt != "customization hint", Profile.ReceivedRewardForLevel == 1);
        Assert.Equal(prompt == "rate app", Profile.ShownRateFirstTime);
    }

    [Fact]
    public void TheLevelRacketPromptOpensTheShopOnRackets()
    {
        OpenMenu(setUp: p => { p.GotFirstBag = true; p.VisitedCustomization = true; });

        // The action button on the racket reward popup opens the shop on its racket menu.
        Tap("actionButton");
        Assert.True(RunUntilScene("OutGameMainShopScene", 120));
        Assert.Equal(ShopSceneMenu.Racket, ShopSceneController.InitialMenu);
    }

    [Fact]
    public void TheBackKeyAsksToLeaveTheGameOnceTheChecksAreDone()
    {
        OpenMenu(setUp: MenuPromptsSeen);
        // The minigame tokens popup is closed first, so the back key reaches the menu.
        TapIn<MinigameTokensPopup>("closeButton");
        HeadlessEngine.Run(60);
        Program.Execute("key escape");
        Assert.Contains(I2.Loc.ScriptLocalization.CLOSE_GAME, Texts<OptionsPopup>());
        // The negative button closes the leave prompt without quitting.
        Tap("negativeButton");
        HeadlessEngine.Run(60);
        Assert.False(Shown<OptionsPopup>());

        WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainMenuScene);
        Assert.True(RunUntilScene(Menu));
        // On a fresh visit the back key does nothing until the menu's checks are done.
        Program.Execute("key escape");
        Assert.False(Shown<OptionsPopup>());

        HeadlessEngine.Run(120);
        Program.Execute("key escape");
        // Once the checks are done, the positive button asks the game to quit.
        Tap("positiveButton");
        Assert.True(HeadlessEngine.QuitRequested);
    }

    [Fact]
    public void TheMenuShowsCurrenciesAndBadgesAndPushesTheDailyReminderBack()
    {
        OpenMenu(setUp: MenuPromptsSeen);
        // The new account shows 5,000 and 20, formatted with group separators.
        Assert.Equal(new[] { 5000u.ToString("N0"), 20u.ToString("N0") }, Texts<InventoryCurrencyUI>());
        Assert.False(Shown("achievementNotification"));
        Assert.False(Shown("customizationPendingNotification"));
        var reminder = AndroidLocalNotification.Scheduled.Single(n => n.Id == 3);
        // The reminder with id 3 must be scheduled one day ahead, compared to two decimal places
        // of seconds.
        Assert.Equal(TimeSpan.FromDays(1).TotalSeconds, reminder.Delay.TotalSeconds, 2);

        // Unlocking an achievement during the visit shows its badge immediately.
        UserDataManager.Instance.AchievementManager.UnlockAchievement(WelnoNexAchievementTypes.CompleteTutorialOne);
        Assert.True(Shown("achievementNotification"));

        // Pending achievements and the new racket flag both have to be set before the visit for
        // both badges to show.
        OpenMenu(setUp: p => { MenuPromptsSeen(p); p.PendingAchievements = true; PlayerPrefsExtras.SetBool("NewRacketNotificationIsActive", true); });
        Assert.True(Shown("achievementNotification"));
        Assert.True(Shown("customizationPendingNotification"));
    }

    [Fact]
    public void WeeklyCompetitionRewardsAreCollectedBeforeThePrompts()
    {
        OpenMenu(setUp: p =>
        {
            MenuPromptsSeen(p);
            // The first bag prompt is made due again, so that the test can show rewards are
            // collected before it.
            p.GotFirstBag = false;
            ServerStandIn.SendMessage(p.Id, "League reward", new Dictionary<string, object> { { "type", "league_reward" }, { "attachments", new Dictionary<string, object> { { "HardCurrency", 10 } } } });
            ServerStandIn.SendMessage(p.Id, "Old reward", new Dictionary<string, object> { { "type", "something_else" } });
            ServerStandIn.SendMessage(p.Id, "Hello", new Dictionary<string, object> { { "type", "league_reward" } });
        });
        Assert.True(Shown<CollectRewardPopup>());
        Assert.False(Shown<CollectFirstBagPopup>());

        Tap("collectButton");
        // After collecting, the reward popup closes and the first bag prompt follows.
        HeadlessEngine.Run(120);
        Assert.False(Shown<CollectRewardPopup>());
        Assert.True(Shown<CollectFirstBagPopup>());
        // Only the "Hello" message is left in the inbox.
        Assert.Equal(new[] { "Hello" }, Inbox().Select(m => m.Body));
        // The new account's 20 hard currency plus the reward's 10 gives 30.
        Assert.Equal(20u + 10u, ServerStandIn.GetInventory(Profile.Id).Items["HardCurrency"]);
    }

    static IEnumerable<Selrolor.Belvinia.Entities.Message> Inbox()
    {
        var criteria = new Selrolor.Belvinia.Entities.Criteria();
        criteria.SetFieldFilter(Selrolor.Belvinia.Entities.MessageFields.Destination, Profile.Id);
        return ServerStandIn.GetMessages(criteria);
    }

    [Fact]
    public void AFailedInventoryLoadOnTheMenuOffersARetry()
    {
        // The next GetInventory throws once, which puts a retry popup on the menu in place of the
        // tokens popup.
        OpenMenu(setUp: p => { MenuPromptsSeen(p); ServerStandIn.FailNext("GetInventory", new Selrolor.Belvinia.ServerUnreachableException()); });
        Assert.Contains(I2.Loc.ScriptLocalization.RETRY, Texts<MessagePopup>());
        Assert.False(Shown<MinigameTokensPopup>());

        // The sign-in's handler stays subscribed too and offers its own retry.
        while (Shown<MessagePopup>())
        {
            TapIn<MessagePopup>("button");
        }
        HeadlessEngine.Run(120);
        // After the retries, the tokens popup shows and no loading popup is left open.
        Assert.True(Shown<MinigameTokensPopup>());
        Assert.False(Shown<LoadingPopup>());
    }
}
