/*
 * Drives the debug options and the customization uploader through the running game, each test
 * starting from a new device. The tests check that the currency and energy options change the live
 * inventory and profile, and that erasing the profile asks the game to quit so that the next start
 * makes a different account. They also check that items are created only when the admin password
 * is typed. The last two tests read their results after Restart, which keeps the device's data, so
 * they see what was saved.
 */
using System.IO;
using System.Linq;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using UnityEngine;
using Xunit;

public class DebugToolsTests : GameRun
{
    [Fact]
    public void CurrencyAndEnergyOptionsActOnTheRunningGame()
    {
        StartOnNewDevice();
        uint soft = UserDataManager.Instance.InventoryManager.SoftCurrency;
        // The panel's options by name, as the host's option command runs them; a name it lacks is reported and changes nothing.
        Assert.True(Program.Execute("option NoSuchOption"));
        // Execute returns true for the unknown name as well, so only the currency check below
        // shows that an option ran.
        Assert.True(Program.Execute("option AddSoftCurrency"));
        HeadlessEngine.Run(5);
        Assert.Equal(soft + 50000, UserDataManager.Instance.InventoryManager.SoftCurrency);

        int energy = Profile.SagaMapEnergy;
        // Using one unit and then refilling is expected to return to the start value, so a new
        // device starts at the amount a refill gives.
        SROptions.Current.UseEnergy();
        Assert.Equal(energy - 1, Profile.SagaMapEnergy);
        SROptions.Current.RefillEnergy();
        Assert.Equal(energy, Profile.SagaMapEnergy);
    }

    [Fact]
    public void ErasingTheProfileDeletesTheAccountSoTheNextStartCreatesANewOne()
    {
        StartOnNewDevice();
        string account = Profile.AccountId;
        SROptions.Current.EraseProfileAndExit();
        HeadlessEngine.Run(10);
        Assert.True(HeadlessEngine.QuitRequested);

        // Restart skips the reset of the server and of PlayerPrefs that NewDevice does, so a new
        // account id can only come from the erase.
        Restart();
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
        Assert.NotEqual(account, Profile.AccountId);
    }

    [Theory]
    [InlineData("wrong-password", false)]
    [InlineData(null, true)]
    public void TheUploaderCreatesItemsOnlyWithTheAdminAccount(string password, bool created)
    {
        StartOnNewDevice();
        Program.Execute("add CustomizationItemsUploader");
        Program.Execute("type emailField " + ServerStandIn.AdminEmail);
        // A null password stands for the admin password, so the two cases differ only in what is
        // typed.
        Program.Execute("type passwordField " + (password ?? ServerStandIn.AdminPassword));
        Program.Execute("tap startButton");
        HeadlessEngine.Run(5);
        Program.Execute("tap createButton");
        HeadlessEngine.Run(5);

        // The check after the restart reads the items as the next start loads them.
        Restart();
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
        Assert.Equal(created, UserDataManager.Instance.ResourcesManager.CustomizationItems.ContainsKey("texturesToUpload"));
    }
}
