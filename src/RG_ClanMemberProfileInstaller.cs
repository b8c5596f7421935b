/*
 * Binds the services for the clan member profile screen: clan info, logos, member info and
 * localization, each as one instance, plus the popup.
 */
using UnityEngine;

using Zenject;

using Selrolor.Social;
using Selrolor.Social.Clans;
using Selrolor.UI;


namespace Selrolor.WelnoNex
{
public class RG_ClanMemberProfileInstaller : MonoInstaller<RG_ClanMemberProfileInstaller>
{
	[SerializeField] private PopupFadingAnimation popup;

	public override void InstallBindings()
	{
		Container.Bind<IClanInfoGetter>().To<ClanInfoGetterBelvinia>().AsSingle();
		Container.Bind<IClanLogoGetter>().To<ClanLogosFromBelvinia>().AsSingle();
		Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();
		Container.Bind<IClanMemberInfoGetter>().To<ClanMemberInfoFromBelvinia>().AsSingle();
		// Injects the serialized PopupFadingAnimation as IPopup.
		Container.BindInstance<IPopup>(this.popup);
	}
}

}
