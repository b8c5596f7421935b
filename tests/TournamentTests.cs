/*
 * Drives the tournament flow in the headless game. OpenTournamentSelection and EnterTournament
 * bring a prepared new device from the main menu to a tournament's bracket. PlayMatch stands in
 * for each match by setting InOutGameExchangeLayer.PlayerHasWon and reloading the bracket scene,
 * as the game over screen would. Card reads a bracket card's names and winner from its UI objects.
 * RunUntil advances game time while checking that the player is never sent to a match. Tests check
 * the order of rounds, the AI matchups' timing, the fee and reward, the stadium's surface, and the
 * shop and back-key exits.
 */
using System.Linq;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TournamentTests : GameRun
{
    /// <summary>A new device readied by setUp opens the tournament selection with the main menu's button.</summary>
    static void OpenTournamentSelection(System.Action<WelnoNexProfileData> setUp)
    {
        OpenMenuOnNewDevice(setUp);
        // The menu's due prompt, the minigame tokens offer, is closed first.
        Tap("closeButton");
        Tap("tournamentsButton");
        Assert.True(RunUntilScene("OutGameTournamentSelectionScene", 120));
    }

    /// <summary>Taps the tournament's card on the selection screen and waits for the bracket.</summary>
    static void EnterTournament(string id)
    {
        // Clears the static matchup an earlier test may have left, so the bracket starts from its
        // first round.
        TournamentSceneController.currentMatchup = null;
        OpenTournamentSelection(PlayedOn);
        Tap(id);
        Assert.True(RunUntilScene("OutGameTournamentScene", 60));
    }

    /// <summary>A bracket card as the player reads it: the two names and the winner's, null while undecided.</summary>
    static (string left, string right, string winner) Card(string card)
    {
        Transform t = Object.FindObjectOfType<TournamentSceneController>().transform.Find(card);
        string Name(string side) => t.Find(side + "/playerName").GetComponent<Text>().text;
        // A side has won only if its win indicator is shown and its loser fade is not.
        bool Won(string side) => t.Find(side + "/winIndicator").gameObject.activeSelf && !t.Find(side + "/loserFade").gameObject.activeSelf;
        // The left side is checked first; if neither side has won, the winner is null.
        return (Name("leftPlayer"), Name("rightPlayer"), Won("leftPlayer") ? Name("leftPlayer") : Won("rightPlayer") ? Name("rightPlayer") : null);
    }

    static string Winner(string card) => Card(card).winner;

    static string User => UserDataManager.Instance.ProfileManager.UserProfile.Name;

    /// <summary>Waits for the player's match to load, then comes back with its result as the game over screen does.</summary>
    static void PlayMatch(bool won)
    {
        // The long frame allowance covers the bracket's wait before it sends the player into the
        // match.
        Assert.True(RunUntilScene("InGameGameScene", 12000));
        InOutGameExchangeLayer.PlayerHasWon = won;
        SceneManager.LoadScene(RGScenes.OutGameTournamentScene);
        Assert.True(RunUntilScene("OutGameTournamentScene", 10));
        // One more frame lets the reloaded bracket apply the result before the test reads it.
        HeadlessEngine.Tick();
    }

    /// <summary>Runs the bracket scene until the given time; the player has no match to go to.</summary>
    static void RunUntil(float time)
    {
        // Time.time is the game clock; the scene check on each frame fails the test if the bracket
        // sends the player to a match.
        while (Time.time < time)
        {
            HeadlessEngine.Tick();
            Assert.Equal("OutGameTournamentScene", SceneManager.GetActiveScene().name);
        }
    }

    [Theory]
    [InlineData("tournament0", "stadium1", CourtSurfaceType.Clay, 1, true, 5000 - 500 + 3000)]
    [InlineData("tournament1", "stadium2", CourtSurfaceType.Grass, 3, false, 5000 - 20)]
    public void ThePlayerPlaysEachRoundAndOnlyWinningTheFinalPaysTheReward(string id, string stadium, CourtSurfaceType surface, int games, bool winFinal, uint softCurrency)
    {
        EnterTournament(id);
        // The player is always on the left of the first quarterfinal, and the opponent is on the
        // right.
        string opponent = Card("firstQuartersUI").right;
        Assert.Equal(User, Card("firstQuartersUI").left);

        // The match loads without a tap, against the right-hand player of that card.
        Assert.True(RunUntilScene("InGameGameScene", 300));
        Assert.Equal(InGameMode.Tournament, InOutGameExchangeLayer.GameMode);
        Assert.Equal(opponent, InOutGameExchangeLayer.OpponentProfile.Name);
        Assert.Equal((id, stadium, surface, games), (InOutGameExchangeLayer.TournamentId, InOutGameExchangeLayer.MatchmakingStadiumId, InOutGameExchangeLayer.SurfaceType, InOutGameExchangeLayer.GamesNeededToWin));

        PlayMatch(true);
        Assert.Equal(User, Winner("firstQuartersUI"));
        Assert.Equal(User, Card("firstSemifinalsUI").left);
        PlayMatch(true);
        Assert.Equal(User, Card("finalsUI").left);
        PlayMatch(winFinal);
        Assert.Equal(winFinal, Winner("finalsUI") == User);
        if (winFinal)
        {
            // The reward is collected with the button that appears after winning the final.
            Tap("collectButton");
        }
        for (int i = 0; i < 120; i++)
        {
            HeadlessEngine.Tick();
        }
        Assert.Equal(softCurrency, UserDataManager.Instance.InventoryManager.SoftCurrency);
        // Hard currency stays at 20 in both rows.
        Assert.Equal(20u, UserDataManager.Instance.InventoryManager.HardCurrency);
    }

    [Fact]
    public void ATournamentAtAHardCourtStadiumIsPlayedOnAHardCourt()
    {
        EnterTournament("tournament0");
        // Changing the stadium before the match loads makes the surface follow stadium0.
        TournamentSceneController.tournamentData.StadiumId = "stadium0";
        Assert.True(RunUntilScene("InGameGameScene", 300));
        Assert.Equal(CourtSurfaceType.Hard, InOutGameExchangeLayer.SurfaceType);
    }

    [Fact]
    public void LosingAQuarterfinalEndsTheRunWhileTheAiMatchupsSettleAndAdvanceTheirWinners()
    {
        EnterTournament("tournament0");
        float start = Time.time;
        string opponent = Card("firstQuartersUI").right;

        // The player's loss advances the opponent to the first semifinal at once.
        PlayMatch(false);
        Assert.Equal(opponent, Winner("firstQuartersUI"));
        Assert.Equal(opponent, Card("firstSemifinalsUI").left);

        // Computer players' matches last 60 to 80 seconds.
        RunUntil(start + 59f);
        // At 59 seconds, none of the three AI quarterfinals has a winner.
        Assert.All(new[] { "secondQuartersUI", "thirdQuartersUI", "fourthQuartersUI" }, c => Assert.Null(Winner(c)));
        // By 81 seconds, all of them have settled and their winners fill both semifinals.
        RunUntil(start + 81f);
        Assert.Equal((opponent, Winner("secondQuartersUI")), (Card("firstSemifinalsUI").left, Card("firstSemifinalsUI").right));
        Assert.Equal((Winner("thirdQuartersUI"), Winner("fourthQuartersUI")), (Card("secondSemifinalsUI").left, Card("secondSemifinalsUI").right));
        Assert.Null(Winner("finalsUI"));

        // 242 seconds leaves time for the semifinals and the final to settle as well.
        RunUntil(start + 242f);
        Assert.Equal((Winner("firstSemifinalsUI"), Winner("secondSemifinalsUI")), (Card("finalsUI").left, Card("finalsUI").right));
        Assert.NotNull(Winner("finalsUI"));
        Assert.NotEqual(User, Winner("finalsUI"));
        // 5000 less the 500 fee, with no reward for a player knocked out.
        Assert.Equal(4500u, UserDataManager.Instance.InventoryManager.SoftCurrency);
    }

    [Fact]
    public void WithTooFewCoinsATournamentLeadsToTheShopAndTakesNothing()
    {
        // Removing 4501 leaves 499, one coin short of the 500 fee.
        OpenTournamentSelection(p => { PlayedOn(p); UserDataManager.Instance.InventoryManager.RemoveItem(CurrencyHelper.SoftCurrency, 4501); });
        Tap("tournament0");
        Assert.Contains(I2.Loc.ScriptLocalization.TOURNAMENT_SELECTION_CANT_PAY_FEE, Texts<MessagePopup>());
        Tap("button");
        Assert.True(RunUntilScene("OutGameMainShopScene", 300));
        // Going to the shop takes no coins, so the balance is still 499.
        Assert.Equal(499u, UserDataManager.Instance.InventoryManager.SoftCurrency);
    }

    [Fact]
    public void TheBackKeyReturnsFromTheSelectionToTheMenu()
    {
        OpenTournamentSelection(PlayedOn);
        // The escape key returns from the selection to the main menu.
        Assert.True(Program.Execute("key escape"));
        Assert.True(RunUntilScene(Menu, 60));
    }
}
