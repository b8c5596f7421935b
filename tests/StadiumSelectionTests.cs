/*
 * Exercises the stadium selection screen and the match scene's matchmaking setup in the headless
 * game. Each test first calls SignIn, which gives a fresh device at the main menu and a server
 * holding only the profiles the test adds. Tests then either tap through the selection screen, or
 * use StartMatch to set InOutGameExchangeLayer's static fields and load the match scene directly.
 * RunUntilOpponentAndFee waits for the opponent and fee step by firing
 * GameEventsHub.ReadyToFetchProfile if the match has not yet fired it. It then ticks until the
 * test's condition holds. Photon rooms are checked with remote players that each test adds and
 * removes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Stadium selection, the matchmaking match's fee and opponent, and the Photon room flow.</summary>
public class StadiumSelectionTests : GameRun
{
    /// <summary>
    /// Every stadium id in card order; Seasons expects this full list for a season that shows all
    /// surfaces and for an unknown season.
    /// </summary>
    static readonly string[] AllStadiums = { "stadium0", "stadium1", "stadium2", "stadium3", "stadium4" };

    /// <summary>
    /// Read on each use, so it follows whatever UserDataManager.Instance exists after NewDevice.
    /// </summary>
    static WelnoNexInventoryManager Inventory => UserDataManager.Instance.InventoryManager;

    /// <summary>
    /// Set by AskedForProfile when ReadyToFetchProfile fires, cleared in SignIn, and read by
    /// RunUntilOpponentAndFee to decide whether the test must fire the event itself.
    /// </summary>
    static bool profileAsked;
    /// <summary>
    /// Held in one static field so that SignIn can unsubscribe the same delegate instance; a new
    /// lambda each time could not be removed with -=.
    /// </summary>
    static readonly Action AskedForProfile = () => profileAsked = true;

    /// <summary>A new device signs in and reaches the main menu; Photon starts disconnected.</summary>
    static void SignIn()
    {
        NewDevice();
        // Clears the static opponent selection an earlier test may have left, so each test's fetch
        // starts empty.
        OpponentProfileFetcher.selectedProfiles = null;
        // Tests that need the debug unlock set it again after SignIn.
        SROptions.Current.PvpUnlocked = false;
        profileAsked = false;
        // Removing before adding keeps exactly one subscription, however many tests have called
        // SignIn.
        GameEventsHub.ReadyToFetchProfile -= AskedForProfile;
        GameEventsHub.ReadyToFetchProfile += AskedForProfile;
        Program.Start();
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
        // The players shipped for the leaderboards leave: the server holds only the profiles a test adds.
        ServerStandIn.Catalogue.Players.ForEach(p => ServerStandIn.DeleteAccount(p.AccountId));
    }

    /// <summary>The main menu's play button: loads the stadium selection.</summary>
    static void OpenStadiumSelection()
    {
        // Loads the scene the main menu's play button leads to; the frames after the load let the
        // cards appear before Cards() reads them.
        WelnoNexSceneManager.LoadScene(RGScenes.OutGameStadiumSelectionScene);
        Assert.True(RunUntilScene("OutGameStadiumSelectionScene"));
        Frames(5);
    }

    /// <summary>
    /// Advances the headless engine n frames; zero or a negative n does nothing.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            HeadlessEngine.Tick();
        }
    }

    static StadiumSelectionCard[] Cards()
    {
        // Cards come back in the order of the container's children; a child without a
        // StadiumSelectionCard gives a null entry.
        Transform content = GameObject.Find("content").transform;
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<StadiumSelectionCard>()).ToArray();
    }

    static string[] CardTexts(StadiumSelectionCard card)
    {
        // Tests take the first text of the card as its stadium id.
        return card.GetComponentsInChildren<TextMeshProUGUI>().Select(t => t.text).ToArray();
    }

    static void SetCoins(uint coins)
    {
        uint now = Inventory.SoftCurrency;
        // Only the larger value is subtracted from, so the uint difference cannot wrap. For
        // example, 5000 coins set to 3000 removes 2000, and 2999 set to 3000 adds 1; equal values
        // change nothing.
        if (now > coins)
        {
            Inventory.RemoveItem(CurrencyHelper.SoftCurrency, now - coins);
        }
        else if (now < coins)
        {
            Inventory.AddItem(CurrencyHelper.SoftCurrency, coins - now);
        }
        // The frames let the inventory change settle before the total is checked.
        Frames(5);
        Assert.Equal(coins, Inventory.SoftCurrency);
    }

    /// <summary>
    /// Once both players of the match are ready, GameRulesManager asks for the opponent's profile; where the match
    /// does not get that far, the test asks as it would.
    /// </summary>
    static void RunUntilOpponentAndFee(Func<bool> done, int frames = 600)
    {
        // Sixty frames give the match scene a chance to fire ReadyToFetchProfile itself before the
        // test steps in.
        Frames(60);
        if (!profileAsked)
        {
            // The event is never null here because SignIn subscribed AskedForProfile; invoking it
            // also runs that handler and sets profileAsked.
            GameEventsHub.ReadyToFetchProfile();
        }
        // Stops at the first frame where done() holds, or after the given number of frames;
        // nothing is asserted here, so callers check the outcome themselves.
        for (int i = 0; i < frames && !done(); i++)
        {
            HeadlessEngine.Tick();
        }
    }

    static Profile AddServerProfile(string name)
    {
        string account = ServerStandIn.CreateAccount(name + "@example.test", "secret");
        return ServerStandIn.CreateProfile(new Profile
        {
            AccountId = account,
            Name = name,
            TemplateLabel = "PT_NEWUSER",
            Properties = new Dictionary<string, object> { { "FacebookId", "fb-" + name } }
        });
    }

    [Fact]
    public void AnAffordableStadiumDownloadsItsCourtAndStartsAMatchThatTakesTheFeeWithAServerOpponent()
    {
        SignIn();
        // Finishing the last tutorial part unlocks the cards, as
        // ACardIsLockedUntilTheLastTutorialPartOrTheDebugOption shows.
        UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartFour = true;
        AddServerProfile("Rival");
        OpenStadiumSelection();
        uint coins = Inventory.SoftCurrency;
        // With no season setting, only these two stadiums are listed, matching the null row of
        // Seasons.
        Assert.Equal(new[] { "stadium1", "stadium4" }, Cards().Select(c => CardTexts(c)[0]));

        Tap("playButton");
        Assert.True(RunUntilScene("InGameGameScene", 300));
        // The first card's match runs offline against the AI on clay at stadium1, with a fee of
        // 250 and the clay court bundle loaded.
        Assert.Equal("CourtClayAndroid", InOutGameExchangeLayer.CourtAssetBundle.name);
        Assert.Equal(InGameMode.Matchmaking, InOutGameExchangeLayer.GameMode);
        Assert.Equal(InGameMatchmakingMode.Offline_VersusAI, InOutGameExchangeLayer.MatchmakingMode);
        Assert.Equal("stadium1", InOutGameExchangeLayer.MatchmakingStadiumId);
        Assert.Equal(CourtSurfaceType.Clay, InOutGameExchangeLayer.SurfaceType);
        Assert.Equal(250u, InOutGameExchangeLayer.MatchmakingStadiumFee);

        // The match is running before the fee is taken; the coins change only after the opponent
        // step.
        RunUntilOpponentAndFee(() => Inventory.SoftCurrency != coins);
        Assert.Equal("Rival", InOutGameExchangeLayer.OpponentProfile.Name);
        Assert.Equal(coins - 250, Inventory.SoftCurrency);
        // Both the local inventory and the server's inventory show the single 250 charge.
        Assert.Equal(coins - 250, ServerStandIn.GetInventory(UserDataManager.Instance.ProfileManager.UserProfile.Id).Items[CurrencyHelper.SoftCurrency]);
        Assert.False(PhotonNetwork.inRoom);
    }

    [Theory]
    [InlineData(3000u, "InGameGameScene")]
    [InlineData(2999u, "OutGameMainShopScene")]
    public void TheNextArrowFocusesTheNextCardWhosePlayButtonNeedsTheFeeElseGoesToTheShop(uint coins, string scene)
    {
        SignIn();
        UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartFour = true;
        OpenStadiumSelection();
        SetCoins(coins);
        StadiumSelectionCard[] cards = Cards();
        // Unlocked, each card starts playable; a card that loses the focus is not.
        Assert.Equal(new[] { true, true }, cards.Select(c => c.transform.Find("playButton").GetComponent<UnityEngine.UI.Button>().interactable));

        // Holding and then releasing the arrow moves the focus to the second card; the first
        // card's play button then stops being interactable.
        Assert.True(Program.Execute("hold nextCardArrow"));
        Frames(2);
        Assert.True(Program.Execute("release nextCardArrow"));
        Frames(2);
        Assert.Equal(new[] { false, true }, cards.Select(c => c.transform.Find("playButton").GetComponent<UnityEngine.UI.Button>().interactable));

        Tap("playButton");
        Frames(5);
        if (scene == "OutGameMainShopScene")
        {
            // When the player is short, the popup's button leads to the shop instead of the match.
            Assert.Contains("STADIUM_SELECTION_CANT_PAY_FEE", Texts<MessagePopup>());
            Tap("button");
        }
        Assert.True(RunUntilScene(scene, 300));
        // No coins are spent in either row: the shop path charges nothing, and loading the match
        // does not yet take the fee.
        Assert.Equal(coins, Inventory.SoftCurrency);
        if (scene == "OutGameMainShopScene")
        {
            Assert.Equal(ShopSceneMenu.Cash, ShopSceneController.InitialMenu);
        }
        else
        {
            // The play path starts the second card's stadium, which needs three games to win.
            Assert.Equal("stadium4", InOutGameExchangeLayer.MatchmakingStadiumId);
            Assert.Equal(3, InOutGameExchangeLayer.GamesNeededToWin);
        }
    }

    /// <summary>
    /// A null season adds no setting. Wimbledon also lists stadium2, while UsOpen and an unknown
    /// name list all five stadiums.
    /// </summary>
    public static TheoryData<string, string[]> Seasons => new TheoryData<string, string[]>
    {
        { null, new[] { "stadium1", "stadium4" } },
        { "Wimbledon", new[] { "stadium1", "stadium2", "stadium4" } },
        { "UsOpen", AllStadiums },
        { "NoSuchSeason", AllStadiums },
    };

    [Theory]
    [MemberData(nameof(Seasons))]
    public void TheSeasonDecidesWhichSurfacesAreListed(string season, string[] shown)
    {
        SignIn();
        if (season != null)
        {
            // Adds the tournament setting that the selection screen reads to choose which surfaces
            // to list.
            UserDataManager.Instance.SettingsManager.Settings.Add(new Setting { Label = "v1.24_CurrentTournament", Content = { Data = season } });
        }
        OpenStadiumSelection();
        Assert.Equal(shown, Cards().Select(c => CardTexts(c)[0]));
    }

    [Theory]
    [InlineData("none", true)]
    [InlineData("tutorial", false)]
    [InlineData("debug", false)]
    public void ACardIsLockedUntilTheLastTutorialPartOrTheDebugOption(string unlock, bool locked)
    {
        SignIn();
        if (unlock == "tutorial")
        {
            UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartFour = true;
        }
        // Assigned in every row, so only the "debug" row turns the option on.
        SROptions.Current.PvpUnlocked = unlock == "debug";
        OpenStadiumSelection();
        foreach (StadiumSelectionCard card in Cards())
        {
            // A locked card shows both its lock overlay and the locked text; an unlocked card
            // shows neither.
            Assert.Equal(locked, card.transform.Find("cardLock").gameObject.activeSelf);
            Assert.Equal(locked, CardTexts(card).Contains("STADIUM_CARD_IS_LOCKED"));
        }
        // The focused card can be played only once unlocked.
        Assert.Equal(!locked, Cards()[0].transform.Find("playButton").GetComponent<UnityEngine.UI.Button>().interactable);
    }

    /// <summary>Loads the match scene as a card does, in the given matchmaking mode.</summary>
    static void StartMatch(InGameMode mode, InGameMatchmakingMode matchmaking, string stadium = "stadium1", uint fee = 250, WelnoNexProfileBaseData opponent = null)
    {
        // Sets the fields a card would set, then loads the match scene without the selection
        // screen. A null opponent leaves the match to fetch one.
        InOutGameExchangeLayer.GameMode = mode;
        InOutGameExchangeLayer.MatchmakingMode = matchmaking;
        InOutGameExchangeLayer.MatchmakingStadiumId = stadium;
        InOutGameExchangeLayer.MatchmakingStadiumFee = fee;
        InOutGameExchangeLayer.OpponentProfile = opponent;
        SceneManager.LoadScene(RGScenes.InGameGameScene.name);
        Assert.True(RunUntilScene("InGameGameScene"));
        Frames(10);
    }

    static Hashtable RemoteProfile(string name)
    {
        // Ids are derived from the name, so "Visitor" gives Id p-Visitor and AccountId a-Visitor;
        // the profile travels as JSON under the player property key the game reads.
        var profile = new WelnoNexProfileData(new Profile { Id = "p-" + name, AccountId = "a-" + name, Name = name, Properties = new Dictionary<string, object>() });
        return new Hashtable { { ConnectionController.PROFILE_DATA_PROPERTY, WelnoNexProfileData.ToJson(profile) } };
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OnlineMatchmakingCreatesARoomForTheStadiumAndTheJoinedPlayersProfileIsTheOpponent(bool connectedBefore)
    {
        SignIn();
        // Covers starting the match with Photon already connected, as well as from the
        // disconnected state that SignIn leaves.
        if (connectedBefore)
        {
            PhotonNetwork.ConnectUsingSettings("1");
            Frames(2);
        }
        uint coins = Inventory.SoftCurrency;
        StartMatch(InGameMode.Matchmaking, InGameMatchmakingMode.OnlinePVP_JoinOrCreate);

        // With no room to join, the local player creates the stadium's two-player room and becomes
        // its master client.
        Assert.True(PhotonNetwork.inRoom);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.Equal("stadium1", PhotonNetwork.room.CustomProperties["stadiumId"]);
        Assert.Equal(2, PhotonNetwork.room.MaxPlayers);
        string mine = (string)PhotonNetwork.player.customProperties[ConnectionController.PROFILE_DATA_PROPERTY];
        // The local player's own Photon properties carry its profile, which round-trips through
        // the JSON.
        Assert.Equal(UserDataManager.Instance.ProfileManager.UserProfile.Id, WelnoNexProfileData.FromJson(mine).Id);

        // The remote player's profile becomes the opponent, and the fee is taken once someone has
        // joined.
        PhotonPlayer remote = PhotonNetwork.AddRemotePlayer("Visitor", RemoteProfile("Visitor"));
        try
        {
            RunUntilOpponentAndFee(() => Inventory.SoftCurrency != coins);
            Assert.Equal("Visitor", InOutGameExchangeLayer.OpponentProfile.Name);
            Assert.Equal(coins - 250, Inventory.SoftCurrency);
        }
        finally
        {
            // Removed in finally so that a failed assertion does not leave the player in the room
            // for later tests.
            PhotonNetwork.RemoveRemotePlayer(remote);
        }
    }

    [Theory]
    [InlineData(InGameMatchmakingMode.OnlinePVP_JoinOrCreate, "stadium1", true)]
    [InlineData(InGameMatchmakingMode.OnlinePVP_JoinOrCreate, "stadium4", false)]
    [InlineData(InGameMatchmakingMode.OnlinePVP_Create, "stadium1", false)]
    public void JoinOrCreateJoinsAnOpenRoomOfTheSameStadiumAndCreateAlwaysOpensItsOwn(InGameMatchmakingMode mode, string remoteStadium, bool joins)
    {
        SignIn();
        // The waiting player is added before the match starts, so its room already exists when
        // matchmaking runs.
        PhotonPlayer remote = PhotonNetwork.AddRemotePlayer("Waiting", RemoteProfile("Waiting"), new Hashtable { { "stadiumId", remoteStadium } });
        try
        {
            StartMatch(InGameMode.Matchmaking, mode);
            Assert.True(PhotonNetwork.inRoom);
            Assert.Equal(joins, PhotonNetwork.otherPlayers.Contains(remote));
            Assert.Equal(!joins, PhotonNetwork.isMasterClient);
        }
        finally
        {
            PhotonNetwork.RemoveRemotePlayer(remote);
        }
    }

    [Theory]
    [InlineData(InGameMode.Matchmaking, InGameMatchmakingMode.Offline_VersusAI, "stadium1")]
    [InlineData(InGameMode.Practice, InGameMatchmakingMode.OnlinePVP_JoinOrCreate, "stadium0")]
    [InlineData(InGameMode.Tutorial, InGameMatchmakingMode.OnlinePVP_Create, "stadium0")]
    public void OfflineMatchesNeverJoinARoomAndPracticeAndTutorialPlayOfflineInTheFirstStadium(InGameMode mode, InGameMatchmakingMode matchmaking, string stadium)
    {
        SignIn();
        StartMatch(mode, matchmaking);
        Frames(30);
        // Photon is connected, but the local player never enters a room.
        Assert.True(PhotonNetwork.connected);
        Assert.False(PhotonNetwork.inRoom);
        Assert.Equal(InGameMatchmakingMode.Offline_VersusAI, InOutGameExchangeLayer.MatchmakingMode);
        Assert.Equal(stadium, InOutGameExchangeLayer.MatchmakingStadiumId);
    }

    [Theory]
    [InlineData("CountProfiles", false)]
    [InlineData("GetProfiles", false)]
    [InlineData(null, true)]
    public void AFailedOrEmptyProfileSearchGivesAnAiOpponentAndStillTakesTheFee(string failing, bool noOtherProfiles)
    {
        SignIn();
        if (!noOtherProfiles)
        {
            AddServerProfile("Rival");
        }
        if (failing != null)
        {
            ServerStandIn.FailNext(failing, new ServerUnreachableException());
        }
        uint coins = Inventory.SoftCurrency;
        StartMatch(InGameMode.Matchmaking, InGameMatchmakingMode.Offline_VersusAI);
        RunUntilOpponentAndFee(() => Inventory.SoftCurrency != coins);
        // With no fetched profile, the opponent is an AI profile, and the 250 fee is still
        // charged.
        Assert.IsType<WelnoNexAIProfileData>(InOutGameExchangeLayer.OpponentProfile);
        Assert.Equal(coins - 250, Inventory.SoftCurrency);
    }

    [Fact]
    public void AFailedFeeChargeIsRetriedWhenThePlayerChoosesAndTakesTheFeeOnce()
    {
        SignIn();
        // Only the first inventory removal fails, so the retry that the popup offers goes through.
        ServerStandIn.FailNext("RemoveFromInventory", new ServerUnreachableException());
        uint coins = Inventory.SoftCurrency;
        bool charged = false;
        Action onCharged = () => charged = true;
        // The handler is removed in finally because GameEventsHub is static and would keep it for
        // later tests.
        GameEventsHub.OnFeeCharged += onCharged;
        try
        {
            StartMatch(InGameMode.Matchmaking, InGameMatchmakingMode.Offline_VersusAI);
            // Runs the full frame allowance, since the failed charge leaves charged false until
            // the player acts.
            RunUntilOpponentAndFee(() => charged);
            Assert.False(charged);
            Assert.Contains(I2.Loc.ScriptLocalization.RETRY, Texts<MessagePopup>());

            Tap("button");
            Frames(120);
        }
        finally
        {
            GameEventsHub.OnFeeCharged -= onCharged;
        }
        Assert.True(charged);
        // A single 250 deduction shows the fee was taken once, not once per attempt.
        Assert.Equal(coins - 250, Inventory.SoftCurrency);
    }

    [Fact]
    public void ATournamentMatchSkipsTheFetchAndTheFee()
    {
        SignIn();
        // Gives a fetch someone to pick, so keeping the same opponent instance shows that no fetch
        // replaced it.
        AddServerProfile("Rival");
        uint coins = Inventory.SoftCurrency;
        var bracketOpponent = new WelnoNexAIProfileData();
        bool charged = false;
        Action onCharged = () => charged = true;
        GameEventsHub.OnFeeCharged += onCharged;
        try
        {
            StartMatch(InGameMode.Tournament, InGameMatchmakingMode.Offline_VersusAI, opponent: bracketOpponent);
            RunUntilOpponentAndFee(() => charged);
        }
        finally
        {
            GameEventsHub.OnFeeCharged -= onCharged;
        }
        // The fee-charged event still fires for a tournament match, even though no coins are
        // taken.
        Assert.True(charged);
        Assert.Same(bracketOpponent, InOutGameExchangeLayer.OpponentProfile);
        Assert.Equal(coins, Inventory.SoftCurrency);
    }
}
