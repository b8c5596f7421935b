using System;
using System.IO;
using System.Linq;
using Facebook.Unity;
using Selrolor.Belvinia.Server;
using Selrolor.WelnoNex;
using Selrolor.WelnoNex.Minigames;
using Selrolor.WelnoNex.Tutorial;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game as the host does, on a data folder of the tests' own.</summary>
public abstract class GameRun
{
    /// <summary>The match's static events, which a new process starts without the game's listeners.</summary>
    static readonly System.Reflection.FieldInfo[] events = typeof(Selrolor.WelnoNex.UserDataManager).Assembly.GetType("Selrolor.WelnoNex.GameEventsHub")
        .GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public).Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType)).ToArray();

    static GameRun()
    {
        string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(folder);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", folder);
    }

    /// <summary>A first start on a new device: no account, no saved settings.</summary>
    protected static void NewDevice()
    {
        Quit();
        ServerStandIn.Reset();
        FB.LogOut();
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }

    /// <summary>Quits the game and starts it again on the same device.</summary>
    protected static void Restart()
    {
        Quit();
        Program.Start();
    }

    /// <summary>Ends the game as quitting would: the engine and the screen history start anew.</summary>
    static void Quit()
    {
        HeadlessEngine.Reset();
        var history = (System.Collections.IList)typeof(Selrolor.WelnoNex.WelnoNexSceneManager).GetField("sceneList", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        history.Clear();
        // The once-a-run flags start cleared.
        foreach (var type in new[] { typeof(StarterPackNotificationChecker), typeof(RacketMinigameTokensPopupChecker), typeof(RacketMinigameController) })
        {
            foreach (var flag in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Where(f => f.FieldType == typeof(bool)))
            {
                flag.SetValue(null, false);
            }
        }
        foreach (var field in events)
        {
            var listeners = ((Delegate)field.GetValue(null))?.GetInvocationList().Where(d => !(d.Target is UnityEngine.Object));
            field.SetValue(null, listeners == null ? null : Delegate.Combine(listeners.ToArray()));
        }
    }

    protected const string Menu = "OutGameMainMenuScene";

    protected static WelnoNexProfileData Profile => UserDataManager.Instance.ProfileManager.UserProfile;

    /// <summary>A first start on a new device, to the main menu.</summary>
    protected static void StartOnNewDevice()
    {
        NewDevice();
        Program.Start();
        Assert.True(RunUntilScene(Menu));
    }

    /// <summary>A new device signs in and is sent to the saga map, as a new player is; setUp then readies the account and the menu opens.</summary>
    protected static void OpenMenuOnNewDevice(Action<WelnoNexProfileData> setUp)
    {
        NewDevice();
        Program.Start();
        Assert.True(RunUntilScene("OutGameSagaMapScene"));
        setUp(Profile);
        VisitMenu();
    }

    protected static void VisitMenu()
    {
        WelnoNexSceneManager.LoadScene(RGScenes.OutGameMainMenuScene);
        Assert.True(RunUntilScene(Menu));
        HeadlessEngine.Run(120);
    }

    /// <summary>The account as the game leaves it once the first tutorial part, today's free minigame and the menu's one-time prompts are behind.</summary>
    protected static void PlayedOn(WelnoNexProfileData profile)
    {
        RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted(true);
        profile.LastMinigamePlayedTime = UserDataManager.Instance.GetCurrentTime();
        MenuPromptsSeen(profile);
    }

    /// <summary>The main menu's one-time prompts (first bag, customization, level reward, starter pack) are behind.</summary>
    protected static void MenuPromptsSeen(WelnoNexProfileData profile)
    {
        profile.GotFirstBag = true;
        profile.VisitedCustomization = true;
        profile.ReceivedRewardForLevel = 1;
        profile.LastPurchasedStarterPack = 1;
    }

    protected static bool RunUntilScene(string scene, int maxFrames = 1200)
    {
        for (int i = 0; i < maxFrames && SceneManager.GetActiveScene().name != scene; i++)
        {
            HeadlessEngine.Tick();
        }
        return SceneManager.GetActiveScene().name == scene;
    }

    /// <summary>The texts of every active object of type T, as a player would read them.</summary>
    protected static string[] Texts<T>() where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().SelectMany(p => p.GetComponentsInChildren<TextMeshProUGUI>()).Select(t => t.text).ToArray();
    }

    protected static void Tap(string name)
    {
        Assert.True(Program.Execute("tap " + name), name);
    }
}
