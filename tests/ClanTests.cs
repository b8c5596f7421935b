/*
 * Tests how the clan screens' dependencies are wired by loading each scene and reading its
 * installer's container. The first test requires every contract in the scenes table to resolve to
 * a non-null object. The second checks which services are shared objects, and that the create
 * installer leaves out the currency display when its field is empty.
 */
using System;
using System.Linq;
using Selrolor.Social;
using Selrolor.Social.Clans;
using Selrolor.UI;
using Selrolor.WelnoNex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Zenject;

public class ClanTests : GameRun
{
    /// <summary>
    /// One row per clan scene: the scene, the installer type found in it, and the contracts its
    /// container must resolve. ClanCreate's row is the only one listing IUpdateCurrencyUI, which
    /// the second test shows can be left unbound.
    /// </summary>
    static readonly (string scene, Type installer, Type[] contracts)[] scenes =
    {
        ("ClanCreate", typeof(RG_ClanCreateInstaller), new[] { typeof(IClanLogoGetter), typeof(IClanLogoNotifier), typeof(ILocationGetter), typeof(ILocationSetter), typeof(ICurrentPlayerInfoGetter), typeof(ICurrentPlayerInfoSetter), typeof(IClanCreateService), typeof(ILocalizationService), typeof(IClanInfoGetter), typeof(IPopup), typeof(IUpdateCurrencyUI), typeof(IClanIDSetter) }),
        ("ClanDetail", typeof(RG_ClanDetailInstaller), new[] { typeof(IClanInfoGetter), typeof(IClanLogoGetter), typeof(ILocationGetter), typeof(ILocalizationService), typeof(ICurrentPlayerInfoGetter), typeof(ICurrentPlayerInfoSetter), typeof(IPopup), typeof(IClanIDSetter) }),
        ("ClanList", typeof(RG_ClanListInstaller), new[] { typeof(IClanLogoGetter), typeof(IClanListService), typeof(ILocationGetter), typeof(ILocalizationService), typeof(IClanFilter), typeof(ICurrentPlayerInfoGetter), typeof(IClanInfoGetter), typeof(IPopup) }),
        ("ClanLocationSelection", typeof(RG_ClanLocationInstaller), new[] { typeof(ILocationGetter), typeof(ILocationSetter), typeof(ILocalizationService) }),
        ("ClanLogoSelection", typeof(RG_ClanLogoSelectionInstaller), new[] { typeof(IClanLogoGetter), typeof(IClanLogoNotifier), typeof(ILocalizationService), typeof(IPopup) }),
        ("ClanMemberProfile", typeof(RG_ClanMemberProfileInstaller), new[] { typeof(IClanInfoGetter), typeof(IClanLogoGetter), typeof(ILocalizationService), typeof(IClanMemberInfoGetter), typeof(IPopup) }),
        ("ClanProgress", typeof(RG_ClanProgressInstaller), new[] { typeof(ILocalizationService), typeof(IClanInfoGetter), typeof(IPopup) }),
        ("ClanVsClanLeaderboard", typeof(RG_ClanVsClanLeaderboardInstaller), new[] { typeof(IClanLogoGetter), typeof(IClanVsClanLeaderboardService), typeof(ILocalizationService), typeof(ICurrentPlayerInfoGetter), typeof(IClanInfoGetter), typeof(IPopup) }),
    };

    /// <summary>
    /// Returns the container of the first installer of that type in the scene. The Tick lets the
    /// installer's Start run Install before anything is read; the Container getter alone would only
    /// make an empty container holding its self-binding.
    /// </summary>
    static DiContainer LoadClanScene(string scene, Type installer)
    {
        SceneManager.LoadScene(scene);
        Assert.True(RunUntilScene(scene));
        HeadlessEngine.Tick();
        return ((MonoInstaller)UnityEngine.Object.FindObjectOfType(installer)).Container;
    }

    [Fact]
    public void EachClanSceneBindsWhatItsScreenResolves()
    {
        StartOnNewDevice();
        foreach (var (scene, installer, contracts) in scenes)
        {
            DiContainer container = LoadClanScene(scene, installer);
            foreach (Type contract in contracts)
            {
                Assert.NotNull(container.Resolve(contract));
            }
        }
    }

    [Fact]
    public void SharedServicesAreOneObjectAndTheCurrencyDisplayIsOptional()
    {
        StartOnNewDevice();

        DiContainer create = LoadClanScene("ClanCreate", typeof(RG_ClanCreateInstaller));
        // ClanCreate hands out RG_ClanLocationManager's static location for both getter and
        // setter, and ClanLogoManager's static notifier, while ClanList resolves a different
        // location object.
        Assert.Same(RG_ClanLocationManager.Location, create.Resolve<ILocationGetter>());
        Assert.Same(RG_ClanLocationManager.Location, create.Resolve<ILocationSetter>());
        Assert.Same(ClanLogoManager.Notifier, create.Resolve<IClanLogoNotifier>());
        Assert.NotSame(RG_ClanLocationManager.Location, LoadClanScene("ClanList", typeof(RG_ClanListInstaller)).Resolve<ILocationGetter>());

        // This installer is made outside any scene, and reflection clears its private currencyUI
        // after FillReferences. Install runs here directly; because Install only works once, a
        // later Start changes nothing, and the container must then lack IUpdateCurrencyUI.
        var installer = new GameObject("installer").AddComponent<RG_ClanCreateInstaller>();
        HeadlessEngine.FillReferences(installer);
        typeof(RG_ClanCreateInstaller).GetField("currencyUI", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(installer, null);
        Assert.False(installer.Install().HasBinding<IUpdateCurrencyUI>());
    }
}
