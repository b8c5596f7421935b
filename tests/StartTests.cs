/*
 * Starts the game from a new device and checks the start-up path to the main menu. One test checks
 * that the first start creates an account and stores credentials, which a restart reuses. Another
 * makes one server request fail and checks the retry popup and that retrying goes on. A third
 * makes a Facebook sign-in cancel and checks its popup.
 */
using System;
using System.Linq;
using Selrolor.Authentication;
using Selrolor.Belvinia;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.UI;
using UnityEngine;
using Xunit;

public class StartTests : GameRun
{
    [Fact]
    public void FirstStartCreatesTheAccountAndLaterStartsUseIt()
    {
        StartOnNewDevice();
        string account = UserDataManager.Instance.ProfileManager.UserProfile.AccountId;
        Assert.False(string.IsNullOrEmpty(account));
        // The credentials saved for the account can be loaded back, and the password is not part
        // of the email address.
        Assert.True(new PlayerPrefsEmailPasswordCredentialSource(Selrolor.Belvinia.Services.Registry.ApplicationId).Load(out EmailPasswordLoginData credentials));
        Assert.DoesNotContain(credentials.Password, credentials.EmailAddress);

        // A restart signs in with the stored credentials and stays on the same account.
        Restart();
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
        Assert.Equal(account, UserDataManager.Instance.ProfileManager.UserProfile.AccountId);
    }

    /// <summary>
    /// Each row gives the request to fail, the exception it throws once, and the popup text
    /// expected; some texts are fixed and others carry the exception's message.
    /// </summary>
    public static TheoryData<string, Exception, string> Failures => new TheoryData<string, Exception, string>
    {
        { "Login", new ServerUnreachableException(), "Server is unreachable. Please try again later." },
        { "Login", new ProtocolBrokenException("bad"), "Server responded in unexpected way. Please contact support." },
        { "CreateAccount", new InvalidSDKUsageException("no"), "Failed to login using login flow: no" },
        { "GetServerTime", new ServerUnreachableException(), "Server unreachable" },
        { "GetProfiles", new UndefinedObjectException("no profiles"), "no profiles" },
        { "GetInventory", new UndefinedObjectException("no inventory"), "no inventory" },
        { "GetAcceleratedResources", new UndefinedObjectException("no content"), "no content" },
    };

    [Theory]
    [MemberData(nameof(Failures))]
    public void AFailedStepShowsItsRetryPopupAndRetryGoesOn(string request, Exception error, string message)
    {
        NewDevice();
        // Only the next call to that request fails, so the retry reaches the menu.
        ServerStandIn.FailNext(request, error);
        Program.Start();

        Assert.False(RunUntilScene("OutGameMainMenuScene", 300));
        Assert.Contains(message, Texts<MessagePopup>());

        Tap("button");
        Assert.True(RunUntilScene("OutGameMainMenuScene"));
    }

    [Fact]
    public void ACancelledFacebookSignInShowsItsRetryPopup()
    {
        NewDevice();
        // Marks Facebook as used before, so the start signs in through Facebook, whose next login
        // is set to cancel.
        new FacebookCredentialsProvider(Selrolor.Belvinia.Services.Registry.ApplicationId).SetUserWasAuthenticatedAtLeastOnce();
        Facebook.Unity.FB.NextLoginCancelled = true;
        Program.Start();

        Assert.False(RunUntilScene("OutGameMainMenuScene", 300));
        Assert.Contains("User canceled authentication.", Texts<MessagePopup>());
    }
}
