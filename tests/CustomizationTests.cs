/*
 * Drives the customization screen as a player would: taps by object name, frames run through
 * HeadlessEngine, and checks on the listed entries, the profile's slots and which character
 * renderers are on. Each test calls OpenCustomization first, then Buy, Show and the readers
 * Listed, Character and Part, which look objects up in the open scene. The asserted balances start
 * from 5000 soft currency.
 */
using System.Linq;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Entities;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.Tutorial;
using Selrolor.WelnoNex.UI;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CustomizationTests : GameRun
{
    /// <summary>
    /// Read through UserDataManager.Instance on every use, so after Restart it gives the inventory
    /// manager current at that moment.
    /// </summary>
    static WelnoNexInventoryManager Inventory => UserDataManager.Instance.InventoryManager;

    /// <summary>Starts the game (on a new device unless asked not to) and opens customization from the main menu's button.</summary>
    static void OpenCustomization(bool newDevice = true, System.Action atMenu = null)
    {
        // With a new device, PlayedOn sets up the profile and VisitedCustomization is cleared;
        // otherwise the game restarts on the same device, which lets the first test check that the
        // equipped shirt survives.
        if (newDevice)
        {
            // The screen's first visit is still ahead.
            OpenMenuOnNewDevice(p => { PlayedOn(p); p.VisitedCustomization = false; });
        }
        else
        {
            Restart();
            Assert.True(RunUntilScene(Menu));
            HeadlessEngine.Run(60);
        }
        // atMenu runs before the button tap, so purchases and prefs it sets are already in place
        // when the screen builds its lists and badges.
        atMenu?.Invoke();
        Tap("customizationButton");
        Assert.True(RunUntilScene("OutGameCustomizationScene", 120));
        HeadlessEngine.Run(60);
    }

    /// <summary>The items listed, in order, as the player reads them: the picture, "*" when equipped.</summary>
    static string[] Listed()
    {
        // Each child of content becomes one entry: its Image sprite name plus "*" when its
        // selected child is active, e.g. ShirtMale01* and ShirtMale02.
        Transform content = Object.FindObjectOfType<CustomizationSceneController>().transform.Find("content");
        return content.Cast<Transform>().Select(c => c.GetComponent<Image>().sprite.name + (c.Find("selected").gameObject.activeSelf ? "*" : "")).ToArray();
    }

    static void Show(params string[] tabs)
    {
        // All names are tapped before the single 30-frame run, so Show("clothesTab", "shirtsTab")
        // opens the section and then its tab; an item label taps that entry.
        foreach (string tab in tabs)
        {
            Tap(tab);
        }
        HeadlessEngine.Run(30);
    }

    static void Buy(string label)
    {
        // Fails the test on an unknown label and buys through the inventory, bypassing the shop
        // screens; the balances below put ShirtMale02 at 1500 and CapClosedMale01 at 1000.
        Item item;
        Assert.True(UserDataManager.Instance.ItemManager.TryGetItem(label, out item));
        Inventory.BuyItem(item);
        HeadlessEngine.Run(5);
    }

    static CharacterCustomization Character(string gender) => GameObject.Find("character").transform.Find(gender).GetComponent<CharacterCustomization>();

    static Renderer Part(string gender, string part, string renderer) => Character(gender).transform.Find(part).Find(renderer).GetComponent<Renderer>();

    [Fact]
    public void ABagBoughtFromCustomizationListsItsItemsThereAndTheOneEquippedStaysOnAfterARestart()
    {
        OpenCustomization();
        Show("clothesTab");
        Assert.Equal(new[] { "ShirtMale01*" }, Listed());

        Tap("bagsButton");
        Assert.True(RunUntilScene("OutGameMainShopScene", 120));
        HeadlessEngine.Run(10);
        Tap("buyButton");
        Assert.True(RunUntilScene("OutGameGachaBagScene", 120));
        HeadlessEngine.Run(30);
        // Taps bagButton four times, i from 0 to 3; Show already runs 30 frames, and the first tap
        // gets 120 more, the rest 60.
        for (int i = 0; i <= 3; i++)
        {
            Show("bagButton");
            HeadlessEngine.Run(i == 0 ? 120 : 60);
        }
        Assert.Equal(5000u - 2000u, Inventory.SoftCurrency);
        // The first standard bag of a new device draws the same shirt three times.
        Assert.Equal(3u, Inventory.GetItemQuantity("ShirtMale02"));

        // The first bag's popup leads to customization.
        Tap("button");
        Assert.True(RunUntilScene("OutGameCustomizationScene", 120));
        Show("clothesTab");
        Assert.Equal(new[] { "ShirtMale01*", "ShirtMale02" }, Listed());
        // Child 1 is ShirtMale02, whose duplicate marker is on because three are owned.
        Assert.True(Object.FindObjectOfType<CustomizationSceneController>().transform.Find("content").GetChild(1).Find("duplicate").gameObject.activeSelf);

        // Tapping the entry moves the star and writes the profile's male shirt slot.
        Show("ShirtMale02");
        Assert.Equal(new[] { "ShirtMale01", "ShirtMale02*" }, Listed());
        Assert.Equal("ShirtMale02", Profile.CustomizationShirtMale);
        Assert.Null(Object.FindObjectOfType<LoadingPopup>());

        OpenCustomization(newDevice: false);
        Show("clothesTab");
        Assert.Equal(new[] { "ShirtMale01", "ShirtMale02*" }, Listed());
    }

    [Fact]
    public void ABoughtClosedCapIsListedOwnedAndEquippingItPutsItOnTheCharacterOverTheHair()
    {
        OpenCustomization();
        Show("accessoriesTab", "hatsTab");
        Assert.Empty(Listed());

        Buy("CapClosedMale01");
        Assert.Equal(5000u - 1000u, Inventory.SoftCurrency);
        Assert.True(Inventory.HasItem("CapClosedMale01"));
        // The cap was bought while the hats tab was open, so the test leaves for wristbands and
        // comes back before reading the list.
        Show("wristbandsTab", "hatsTab");
        Assert.Equal(new[] { "CapClosedMale01" }, Listed());

        Tap("CapClosedMale01");
        HeadlessEngine.Run(30);
        Assert.Equal(new[] { "CapClosedMale01*" }, Listed());
        Assert.Equal("CapClosedMale01", Profile.CustomizationHatMale);
        // The closed cap renders with a texture, while the open cap and the hair beneath are
        // hidden.
        Assert.True(Part("male", "customizationHat", "closedCap").enabled);
        Assert.NotNull(Part("male", "customizationHat", "closedCap").material.mainTexture);
        Assert.False(Part("male", "customizationHat", "openCap").enabled);
        Assert.False(Part("male", "customizationHat", "hair").enabled);
        Assert.Null(Object.FindObjectOfType<LoadingPopup>());
    }

    /// <summary>
    /// Each row gives the skin to tap, the tabs to tap next and the expected list. The test buys
    /// ShirtMale02 first, so the female shirts row shows that an owned male shirt is left out.
    /// </summary>
    public static TheoryData<string, string[], string[]> Lists => new TheoryData<string, string[], string[]>
    {
        // Skin and shoes list the items for both genders (shoes only the owned ones); hair every
        // item of the player's gender, shirts only the owned ones of it.
        { "Male", new[] { "skinTab" }, new[] { "Female", "Male*" } },
        { "Male", new[] { "hairTab" }, new[] { "HairMale01*", "HairMale02" } },
        { "Female", new[] { "hairTab" }, new[] { "HairFemale01*", "HairFemale02" } },
        { "Female", new[] { "clothesTab", "shirtsTab" }, new[] { "ShirtFemale01*" } },
        { "Female", new[] { "clothesTab", "shoesTab" }, new[] { "ShoesFemale01*", "ShoesMale01" } },
    };

    [Theory]
    [MemberData(nameof(Lists))]
    public void EachTabListsItsCategoryForTheSkinsGenderAndOnlyWhatIsOwnedWhereItAsks(string skin, string[] tabs, string[] listed)
    {
        OpenCustomization();
        Buy("ShirtMale02");
        Show("skinTab", skin);
        Assert.Equal(skin == "Male", Profile.isMale);
        Show(tabs);
        Assert.Equal(listed, Listed());
    }

    [Fact]
    public void ChoosingTheFemaleSkinShowsTheFemaleCharacterWithHerOwnSlots()
    {
        OpenCustomization();
        Assert.True(Character("male").gameObject.activeSelf);
        Assert.False(Character("female").gameObject.activeSelf);

        Show("Female");
        Assert.Equal("Female", Profile.CustomizationSkin);
        Assert.Equal(new[] { "Female*", "Male" }, Listed());
        Assert.False(Character("male").gameObject.activeSelf);
        Assert.True(Character("female").gameObject.activeSelf);
        Assert.NotNull(Part("female", "customizationSkin", "head").material.mainTexture);
        Assert.Null(Object.FindObjectOfType<LoadingPopup>());

        // Shoes are for both; the player's gender picks the slot.
        Show("clothesTab", "shoesTab", "ShoesMale01");
        // Pairs are (female slot, male slot). With the female skin on, ShoesMale01 lands in the
        // female slot. After switching to Male, ShoesFemale01 lands in the male slot while the
        // female slot keeps ShoesMale01.
        Assert.Equal(("ShoesMale01", "ShoesMale01"), (Profile.CustomizationShoesFemale, Profile.CustomizationShoesMale));
        Show("styleTab", "Male", "clothesTab", "ShoesFemale01");
        Assert.True(Character("male").gameObject.activeSelf);
        Assert.Equal(("ShoesMale01", "ShoesFemale01"), (Profile.CustomizationShoesFemale, Profile.CustomizationShoesMale));
    }

    [Theory]
    [InlineData("accessoriesTab wristbandsTab", "Wristbands01", "CustomizationWristbandsMale", "")]
    [InlineData("accessoriesTab hatsTab", "CapOpenMale01", "CustomizationHatMale", "")]
    [InlineData("clothesTab shirtsTab", "ShirtMale02", "CustomizationShirtMale", "ShirtMale02")]
    public void TappingTheEquippedItemTakesOffWristbandsAndHatsButKeepsOtherClothes(string tabs, string label, string slot, string afterSecondTap)
    {
        OpenCustomization();
        Buy(label);
        Show(tabs.Split(' '));
        Show(label);
        // slot names a WelnoNexProfileData property read by reflection. The first tap equips the
        // item; the second leaves "" for wristbands and hats but keeps ShirtMale02.
        Assert.Equal(label, typeof(WelnoNexProfileData).GetProperty(slot).GetValue(Profile));
        Show(label);
        Assert.Equal(afterSecondTap, typeof(WelnoNexProfileData).GetProperty(slot).GetValue(Profile));
        Assert.Equal(afterSecondTap == label, Listed().Contains(label + "*"));
        // A removed cap leaves the open cap renderer off and the hair shown again.
        if (label.StartsWith("Cap"))
        {
            Assert.False(Part("male", "customizationHat", "openCap").enabled);
            Assert.True(Part("male", "customizationHat", "hair").enabled);
        }
    }

    [Fact]
    public void ANewItemIsMarkedOnItsSectionAndTabUntilItsListIsShownOnce()
    {
        // Before the screen opens, TrousersMale02 is bought and its PlayerPrefs flag, keyed by the
        // label, is set, which marks it as new.
        OpenCustomization(atMenu: () =>
        {
            Buy("TrousersMale02");
            PlayerPrefsExtras.SetBool("TrousersMale02", true);
        });
        GameObject sectionBadge = GameObject.Find("clothesTab").transform.Find("clothesBadge").gameObject;
        Assert.True(sectionBadge.activeSelf);
        Assert.False(GameObject.Find("styleTab").transform.Find("styleBadge").gameObject.activeSelf);

        Show("clothesTab");
        Assert.Equal(new[] { "ShirtMale01*" }, Listed());
        // The section opens on shirts, so its badge stays on and only the trousers tab shows a
        // notification.
        Assert.True(sectionBadge.activeSelf);
        Assert.True(GameObject.Find("trousersTab").transform.Find("notification").gameObject.activeSelf);
        Assert.False(GameObject.Find("shirtsTab").transform.Find("notification").gameObject.activeSelf);

        Show("trousersTab");
        Assert.Equal(new[] { "TrousersMale01*", "TrousersMale02" }, Listed());
        Transform content = Object.FindObjectOfType<CustomizationSceneController>().transform.Find("content");
        // Showing the trousers list marks the new row pending, clears its flag, and turns off both
        // the section badge and the tab notification.
        Assert.True(content.GetChild(1).Find("pending").gameObject.activeSelf);
        Assert.False(content.GetChild(0).Find("pending").gameObject.activeSelf);
        Assert.False(PlayerPrefsExtras.GetBool("TrousersMale02"));
        Assert.False(sectionBadge.activeSelf);
        Assert.False(GameObject.Find("trousersTab").transform.Find("notification").gameObject.activeSelf);
    }

    [Fact]
    public void SellingADuplicateKeepsOneAndPaysTheCompensationRetryingAfterAFailure()
    {
        OpenCustomization();
        Buy("ShirtMale02");
        Buy("ShirtMale02");
        // Two buys at 1500 each take 5000 down to 2000.
        Assert.Equal(2000u, Inventory.SoftCurrency);
        Show("clothesTab", "shirtsTab");
        Assert.Equal(new[] { "ShirtMale01*", "ShirtMale02" }, Listed());

        // The first RemoveFromInventory call fails, so the sale leaves both copies; the popup's
        // button then retries it.
        ServerStandIn.FailNext("RemoveFromInventory", new ServerUnreachableException());
        Show("sellDuplicateButton");
        Assert.Equal(2u, Inventory.GetItemQuantity("ShirtMale02"));
        Tap("button");
        HeadlessEngine.Run(30);
        // After the retry one copy stays and the balance rises by the 1000 compensation, from 2000
        // to 3000.
        Assert.Equal(1u, Inventory.GetItemQuantity("ShirtMale02"));
        Assert.Equal(3000u, Inventory.SoftCurrency);
        Assert.Equal(new[] { "ShirtMale01*" }, Listed());
        Assert.Null(Object.FindObjectOfType<LoadingPopup>());
    }
}
