/*
 * Binds the services for the clan progress screen: localization, clan info and the popup from the
 * inspector.
 */
using UnityEngine;

using Zenject;

using Selrolor.Social;
using Selrolor.Social.Clans;
using Selrolor.UI;


namespace Selrolor.WelnoNex
{
public class RG_ClanProgressInstaller : MonoInstaller<RG_ClanProgressInstaller>
{
	[SerializeField] private PopupFadingAnimation popup;

	public override void InstallBindings()
	{
		Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();
		Container.Bind<IClanInfoGetter>().To<ClanInfoGetterBelvinia>().AsSingle();
		// The popup is the serialized field assigned in the inspector.
		Container.BindInstance<IPopup>(this.popup);
	}
}

}
