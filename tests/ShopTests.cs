using System;
using System.Linq;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.UI;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameRun
{
    /// <summary>A new player at the main menu opens the shop through the store button.</summary>
    static void OpenShop(int levelUps = 0)
    {
        // Each level-up is applied before the shop opens, so the rows are built for the raised
        // level.
        StartOnNewDevice();
        for (int i = 0; i < levelUps; i++)
        {
            UserDataManager.Instance.ProfileManager.UserProfile.LevelUp();
        }
        Program.Execute("add StoreButton");
        Tap("StoreButton");
        Assert.True(RunUntilScene("OutGameMainShopScene"));
        HeadlessEngine.Run(10);
    }

    static uint Have(string label)
    {
        return UserDataManager.Instance.InventoryManager.GetItemQuantity(label);
    }

    static uint OnServer(string label)
    {
        uint quantity;
        // TryGetValue leaves the quantity at zero when the server holds none of the item.
        ServerStandIn.GetInventory(UserDataManager.Instance.ProfileManager.UserProfile.Id).Items.TryGetValue(label, out quantity);
        return quantity;
    }

    static void TapAndWait(string name, int frames = 30)
    {
        Tap(name);
        HeadlessEngine.Run(frames);
    }

    /// <summary>The shop row of type T whose name field reads the given text.</summary>
    static Transform Row<T>(string nameField, string text) where T : Component
    {
        // Single fails the test when no row, or more than one row, shows the given text.
        return UnityEngine.Object.FindObjectsOfType<T>().Select(r => r.transform)
            .Single(r => r.Find(nameField).GetComponent<TextMeshProUGUI>().text == text);
    }

    static Transform RacketRow(string racket)
    {
        return Row<RacketShopItem>("racketName", "Rackets/" + racket);
    }

    static bool Shown(string name)
    {
        return HeadlessEngine.Find(name) != null;
    }

    /// <summary>Opens the bag on screen: the bag, then each card, then the grid of what was drawn.</summary>
    static void OpenTheBag(int cards)
    {
        HeadlessEngine.Run(30);
        // The loop runs cards + 1 times. The first tap opens the bag and is given 150 frames, each
        // later tap reveals one card in 90 frames, and the final tap shows the grid.
        for (int i = 0; i <= cards; i++)
        {
            TapAndWait("bagButton", i == 0 ? 150 : 90);
        }
    }

    /// <summary>
    /// How many standard bag rewards the player holds, each an item or 500 coins, counting the coins
    /// above what was left after paying; the server holds the same.
    /// </summary>
    static uint Drawn(uint coinsLeft)
    {
        var rewards = ServerStandIn.Catalogue.GachaConfigs.Single(g => g.Label == "StandardMale").Content.Rewards.Select(r => r.ItemLabel).ToList();
        // Every reward item must match between the local inventory and the server before anything
        // is counted.
        Assert.All(rewards, label => Assert.Equal(OnServer(label), Have(label)));
        // A coin reward counts as one per 500 above the coins left after paying. For example, with
        // 3000 left and 3500 held, that is one coin reward.
        return (uint)rewards.Sum(label => label == "SoftCurrency" ? (Have(label) - coinsLeft) / 500u : Have(label));
    }

    [Fact]
    public void BuyingARacketTakesItsPriceAddsItAndEquipsIt()
    {
        OpenShop();
        TapAndWait("racketShopButton");

        TapAndWait("buyButton");

        // The 3000 price is taken from 5000 both locally and on the server, and the new racket is
        // equipped straight away.
        Assert.Equal(2000u, Have("SoftCurrency"));
        Assert.Equal(2000u, OnServer("SoftCurrency"));
        Assert.Equal(1u, OnServer("Racket05"));
        Assert.Equal("Racket05", UserDataManager.Instance.ProfileManager.UserProfile.EquippedRacket);
        Assert.True(RacketRow("Racket05").Find("equipped").gameObject.activeSelf);

        // Tapping an owned button equips the starting racket again. The bought racket's row then
        // shows it as owned instead of equipped.
        TapAndWait("ownedButton");
        Assert.Equal("Racket01", UserDataManager.Instance.ProfileManager.UserProfile.EquippedRacket);
        Assert.False(RacketRow("Racket05").Find("equipped").gameObject.activeSelf);
        Assert.True(RacketRow("Racket05").Find("ownedButton").gameObject.activeSelf);
    }

    [Theory]
    [InlineData(0, "standardTab", "Racket01", "equipped")]
    [InlineData(0, "standardTab", "Racket05", "buy 3,000")]
    [InlineData(0, "standardTab", "Racket02", "locked 5,000")]
    [InlineData(1, "standardTab", "Racket02", "buy 5,000")]
    [InlineData(1, "premiumTab", "Racket03", "locked 50")]
    [InlineData(2, "premiumTab", "Racket03", "buy 50")]
    [InlineData(0, "ownedTab", "Racket01", "equipped")]
    public void ARacketRowShowsItsStateByOwnershipAndThePlayersLevel(int levelUps, string tab, string racket, string state)
    {
        OpenShop(levelUps);
        TapAndWait("racketShopButton");
        TapAndWait(tab);

        Transform row = RacketRow(racket);
        Func<string, bool> on = part => row.Find(part).gameObject.activeSelf;
        string price = row.Find("price").GetComponent<TextMeshProUGUI>().text;
        // The row's state is read in a fixed order: equipped first, then locked, then buyable,
        // otherwise owned. The price text is added for locked and buyable rows.
        Assert.Equal(state, on("equipped") ? "equipped" : on("unlockableContainer") ? "locked " + price : on("buyButton") ? "buy " + price : "owned");
    }

    [Theory]
    [InlineData("racketShopButton", "Racket05", "cashShop")]
    [InlineData("bagShopButton", "PremiumBag", "goldShop")]
    public void TooFewCoinsOpenTheShopOfThePricesCurrency(string section, string item, string opened)
    {
        OpenShop();
        // Leaves 1000 coins, too few for either item.
        UserDataManager.Instance.InventoryManager.RemoveLocalItem("SoftCurrency", 4000);
        TapAndWait(section);

        Transform row = item.EndsWith("Bag") ? Row<BagShopItem>("bagName", item) : RacketRow(item);
        Assert.True(HeadlessPointer.Tap(row.Find("buyButton").gameObject));
        HeadlessEngine.Run(30);

        // With too few coins, buying a racket opens the cash shop and buying the premium bag opens
        // the gold shop. Neither gives the item or shows a message.
        Assert.True(Shown(opened));
        Assert.Equal(0u, Have(item));
        Assert.Empty(Texts<MessagePopup>());
    }

    [Fact]
    public void TakingMoreCoinsThanTheLocalCopyHoldsLeavesNone()
    {
        StartOnNewDevice();
        UserDataManager.Instance.InventoryManager.RemoveLocalItem("SoftCurrency", 6000);
        // Removing more than the 5000 held leaves zero; the unsigned count does not wrap around.
        Assert.Equal(0u, Have("SoftCurrency"));
    }

    [Fact]
    public void ABuyTheServerRefusesShowsItsMessageAndKeepsTheCoins()
    {
        OpenShop();
        TapAndWait("racketShopButton");
        // Only the next Buy call fails. The refusal message must be shown and the local coins must
        // not be taken.
        ServerStandIn.FailNext("Buy", new InsufficientFundsException("Not enough SoftCurrency"));

        TapAndWait("buyButton");

        Assert.Contains("Not enough SoftCurrency", Texts<MessagePopup>());
        Assert.Equal(5000u, Have("SoftCurrency"));
        Assert.Equal(0u, Have("Racket05"));
        Assert.Equal("Racket01", UserDataManager.Instance.ProfileManager.UserProfile.EquippedRacket);
    }

    [Fact]
    public void BuyingABagOpensItShowsItsCardsAndAddsTheDrawnItems()
    {
        OpenShop();
        TapAndWait("bagShopButton");
        TapAndWait("buyButton");
        Assert.True(RunUntilScene("OutGameGachaBagScene"));

        OpenTheBag(3);

        Assert.Equal(0u, Have("StandardBag"));
        // The bag is used up on both sides once it is opened, and three cards are drawn for its
        // 2000 price.
        Assert.Equal(0u, OnServer("StandardBag"));
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<GachaCustomizationItem>().Length);
        Assert.Equal(3u, Drawn(5000u - 2000u));
        Assert.True(UserDataManager.Instance.ProfileManager.UserProfile.OpenedFirstBag);
        UserDataManager.Instance.AchievementManager.TryGetAchievementByLabel("OpenStandardBag", out WelnoNexAchievement opened);
        Assert.Equal(WelnoNexAchievementState.Unlocked, opened.State);
        // After the first bag the discount offer is shown, not the open-next button.
        Assert.True(Shown("discountButton"));
        Assert.False(Shown("openNextButton"));
    }

    [Fact]
    public void TheDiscountSellsAnotherBagForItsPriceLessTheDiscountAndOpensIt()
    {
        OpenShop();
        TapAndWait("bagShopButton");
        TapAndWait("buyButton");
        Assert.True(RunUntilScene("OutGameGachaBagScene"));
        OpenTheBag(3);

        TapAndWait("discountButton");
        // Intersect keeps the first list's order, so both prices must appear, the full price
        // before the discounted one.
        Assert.Equal(new[] { "2,000", "1,600" }, Texts<GachaBagDiscountPopup>().Intersect(new[] { "2,000", "1,600" }));
        TapAndWait("buyButton", 60);

        OpenTheBag(3);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<GachaCustomizationItem>().Length);
        Assert.Equal(0u, OnServer("StandardBag"));
        // After 2000 and then 1600 are paid, 1400 coins remain, and the two bags give six rewards
        // in all.
        Assert.Equal(6u, Drawn(5000u - 2000u - 1600u));
    }

    [Fact]
    public void AFailedDrawOffersRetryAndKeepsTheBagUntilADrawSucceeds()
    {
        OpenShop();
        // Only the first Draw fails. The purchase goes through, but the bag stays in the inventory
        // on both sides.
        ServerStandIn.FailNext("Draw", new ServerUnreachableException());
        TapAndWait("bagShopButton");
        TapAndWait("buyButton");
        Assert.True(RunUntilScene("OutGameGachaBagScene"));
        HeadlessEngine.Run(30);

        Assert.Equal(1u, Have("StandardBag"));
        Assert.Equal(1u, OnServer("StandardBag"));
        Assert.Single(Texts<MessagePopup>(), t => t == new ServerUnreachableException().Message);

        // The popup's button retries the draw. This time it succeeds and uses up the bag.
        TapAndWait("button");
        Assert.Equal(0u, Have("StandardBag"));
        OpenTheBag(3);
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<GachaCustomizationItem>().Length);
    }

    [Theory]
    [InlineData(false, 5000u)]
    [InlineData(true, 10000u)]
    public void AnAppStorePackAnswersUnpaidUnlessTheStorePays(bool pay, uint coins)
    {
        OpenShop();
        TapAndWait("cashShopButton");
        TestStore.PayNextPurchase = pay;

        TapAndWait("productPrefab(Clone)");

        // An unpaid purchase leaves the coins at 5000 and shows PaymentDeclined. A paid one adds
        // 5000 on both sides.
        Assert.Equal(coins, Have("SoftCurrency"));
        Assert.Equal(coins, OnServer("SoftCurrency"));
        Assert.Equal(!pay, Texts<MessagePopup>().Contains("PaymentDeclined"));
    }

    [Fact]
    public void APaidStarterPackAddsItsRacketShowsItsRewardsAndOpensItsBag()
    {
        OpenShop();
        TestStore.PayNextPurchase = true;

        TapAndWait("starterPackPrefab(Clone)");

        Assert.Equal(1u, OnServer("Racket03"));
        Assert.Equal(1u, Have("Racket03"));
        // The starter pack is recorded with index 0. Its rewards then show in a racket popup, then
        // a collect popup, and collecting opens its premium bag with four cards.
        Assert.Equal(0, UserDataManager.Instance.ProfileManager.UserProfile.LastPurchasedStarterPack);
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<RacketRewardPopup>());
        TapAndWait("actionButton");
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<CollectRewardPopup>());
        TapAndWait("collectButton");
        Assert.True(RunUntilScene("OutGameGachaBagScene"));
        Assert.Equal("PremiumBag", GachaBagSceneController.Bag.Label);
        OpenTheBag(4);
        Assert.Equal(0u, OnServer("PremiumBag"));
        Assert.Equal(4, UnityEngine.Object.FindObjectsOfType<GachaCustomizationItem>().Length);
    }

    [Fact]
    public void TheFirstFreeBagIsTheFirstShopBagAndOpensInTheBagScene()
    {
        OpenShop();
        // The first-bag popup is loaded from resources and shown directly, without waiting for the
        // game to offer it.
        PopupManager.Instance.ShowCustomPopup(Resources.Load<CollectFirstBagPopup>("collectFirstBagPopup"));
        HeadlessEngine.Run(30);

        TapAndWait("confirmButton");

        Assert.True(UserDataManager.Instance.ProfileManager.UserProfile.GotFirstBag);
        Assert.True(RunUntilScene("OutGameGachaBagScene"));
        Assert.Equal("StandardBag", GachaBagSceneController.Bag.Label);
        OpenTheBag(3);
        Assert.Equal(0u, OnServer("StandardBag"));
        Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<GachaCustomizationItem>().Length);
    }

    [Fact]
    public void FreeCashIsClaimedOnceAnHour()
    {
        OpenShop();
        TapAndWait("freeCashButton");
        Assert.True(Shown("ready"));

        TapAndWait("claimButton", 60);
        // Claiming adds 500 on the server first. The local count only reaches 5500 after
        // collecting, when the timer switches to its waiting state.
        Assert.Equal(5500u, OnServer("SoftCurrency"));

        TapAndWait("collectButton");
        Assert.Equal(5500u, Have("SoftCurrency"));
        Assert.True(Shown("waiting"));
        Assert.False(Shown("ready"));
    }
}
