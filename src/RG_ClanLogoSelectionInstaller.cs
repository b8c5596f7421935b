/*
 * Binds the services for clan logo selection: a logo source, the shared logo notifier,
 * localization and the popup set in the inspector.
 */
using UnityEngine;

using Zenject;

using Selrolor.Social;
using Selrolor.Social.Clans;
using Selrolor.UI;


namespace Selrolor.WelnoNex
{
public class RG_ClanLogoSelectionInstaller : MonoInstaller<RG_ClanLogoSelectionInstaller>
{
	[SerializeField] private PopupFadingAnimation popup;

	public override void InstallBindings()
	{
		Container.Bind<IClanLogoGetter>().To<ClanLogosFromBelvinia>().AsSingle();
		// The notifier is ClanLogoManager's existing instance, so every consumer shares it.
		Container.Bind<IClanLogoNotifier>().To<ClanLogoNotifier>().FromInstance(ClanLogoManager.Notifier);
		Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();
		Container.BindInstance<IPopup>(this.popup);
	}
}

}
