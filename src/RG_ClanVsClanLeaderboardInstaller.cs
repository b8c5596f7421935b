/*
 * Binds the services for the clan-versus-clan leaderboard: logos, leaderboard data, localization,
 * current player info and clan info, each as one instance, plus the inspector popup.
 */
using UnityEngine;

using Zenject;

using Selrolor.Social;
using Selrolor.Social.Clans;
using Selrolor.UI;


namespace Selrolor.WelnoNex
{
public class RG_ClanVsClanLeaderboardInstaller : MonoInstaller<RG_ClanListInstaller>
{
	[SerializeField] private PopupFadingAnimation popup;

	public override void InstallBindings()
	{
		Container.Bind<IClanLogoGetter>().To<ClanLogosFromBelvinia>().AsSingle();
		Container.Bind<IClanVsClanLeaderboardService>().To<ClanVsClanLeaderboardFromBelvinia>().AsSingle();
		Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();
		Container.Bind<ICurrentPlayerInfoGetter>().To<ClanPlayerInfoBelvinia>().AsSingle();
		Container.Bind<IClanInfoGetter>().To<ClanInfoGetterBelvinia>().AsSingle();
		// Injects the serialized PopupFadingAnimation as IPopup.
		Container.BindInstance<IPopup>(this.popup);
	}
}

}
