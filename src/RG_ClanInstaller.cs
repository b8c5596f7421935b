/*
 * Three Zenject installers set up the clan create, detail and list screens by binding service
 * interfaces to their implementations. Each installer's bindings live only in its own container,
 * so each screen resolves its own instances. Only the create installer reuses the shared objects
 * held by ClanLogoManager and RG_ClanLocationManager, and only it adds clan creation and an
 * optional currency display. The list installer alone adds listing and filtering.
 */
using Selrolor.WelnoNex.UI;
using Selrolor.Social;
using Selrolor.Social.Clans;
using Selrolor.UI;
using UnityEngine;
using Zenject;

namespace Selrolor.WelnoNex
{
    public class RG_ClanCreateInstaller : MonoInstaller<RG_ClanCreateInstaller>
    {
        [SerializeField] private PopupFadingAnimation popup;

        [SerializeField] private InventoryCurrencyUI currencyUI;

        public override void InstallBindings()
        {
            Container.Bind<IClanLogoGetter>().To<ClanLogosFromBelvinia>().AsSingle();
            // FromInstance reads the static notifier when bindings install, so every resolve gets
            // that one shared object instead of a new ClanLogoNotifier.
            Container.Bind<IClanLogoNotifier>().To<ClanLogoNotifier>().FromInstance(ClanLogoManager.Notifier);

            // Getter and setter both point at the same RG_ClanLocationManager.Location object, so
            // a location written through ILocationSetter is read back through ILocationGetter.
            Container.Bind<ILocationGetter>().To<RG_ClanLocation>().FromInstance(RG_ClanLocationManager.Location);
            Container.Bind<ILocationSetter>().To<RG_ClanLocation>().FromInstance(RG_ClanLocationManager.Location);

            Container.Bind<ICurrentPlayerInfoGetter>().To<ClanPlayerInfoBelvinia>().AsSingle();
            // AsSingle is per contract type here, so the getter and setter each get their own
            // ClanPlayerInfoBelvinia instance.
            Container.Bind<ICurrentPlayerInfoSetter>().To<ClanPlayerInfoBelvinia>().AsSingle();

            Container.Bind<IClanCreateService>().To<ClanCreationBelvinia>().AsSingle();
            Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();
            Container.Bind<IClanInfoGetter>().To<ClanInfoGetterBelvinia>().AsSingle();
            // Binds the inspector-assigned scene popup itself, so consumers get that object rather
            // than a container-made one.
            Container.BindInstance<IPopup>(popup);

            // Unity's null check also catches an unassigned field; with no currency UI,
            // IUpdateCurrencyUI stays unbound in this container.
            if (currencyUI != null)
                Container.BindInstance<IUpdateCurrencyUI>(currencyUI);

            Container.Bind<IClanIDSetter>().To<RG_ClanIDSetter>().AsSingle();
        }
    }

    public class RG_ClanDetailInstaller : MonoInstaller<RG_ClanDetailInstaller>
    {
        [SerializeField] private PopupFadingAnimation popup;

        public override void InstallBindings()
        {
            Container.Bind<IClanInfoGetter>().To<ClanInfoGetterBelvinia>().AsSingle();
            Container.Bind<IClanLogoGetter>().To<ClanLogosFromBelvinia>().AsSingle();
            // Unlike the create installer, the container builds its own RG_ClanLocation here
            // instead of using RG_ClanLocationManager.Location, and no ILocationSetter is bound.
            Container.Bind<ILocationGetter>().To<RG_ClanLocation>().AsSingle();
            Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();
            Container.Bind<ICurrentPlayerInfoGetter>().To<ClanPlayerInfoBelvinia>().AsSingle();
            Container.Bind<ICurrentPlayerInfoSetter>().To<ClanPlayerInfoBelvinia>().AsSingle();
            Container.BindInstance<IPopup>(popup);
            Container.Bind<IClanIDSetter>().To<RG_ClanIDSetter>().AsSingle();
        }
    }

    public class RG_ClanListInstaller : MonoInstaller<RG_ClanListInstaller>
    {
        [SerializeField] private PopupFadingAnimation popup;

        public override void InstallBindings()
        {
            Container.Bind<IClanLogoGetter>().To<ClanLogosFromBelvinia>().AsSingle();
            Container.Bind<IClanListService>().To<ClanListFromBelvinia>().AsSingle();
            Container.Bind<ILocationGetter>().To<RG_ClanLocation>().AsSingle();
            Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();  
            Container.Bind<IClanFilter>().To<ClanFilterHandler>().AsSingle();
            Container.Bind<ICurrentPlayerInfoGetter>().To<ClanPlayerInfoBelvinia>().AsSingle();
            Container.Bind<IClanInfoGetter>().To<ClanInfoGetterBelvinia>().AsSingle();
            Container.BindInstance<IPopup>(popup);
        }
    }
}
