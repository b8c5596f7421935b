/*
 * Binds the clan location services for injection, with the getter and setter both resolving to the
 * one RG_ClanLocationManager.Location object.
 */
using Zenject;

using Selrolor.Social;


namespace Selrolor.WelnoNex
{
public class RG_ClanLocationInstaller : MonoInstaller<RG_ClanLocationInstaller>
{
	public override void InstallBindings()
	{
		Container.Bind<ILocationGetter>().To<RG_ClanLocation>().FromInstance(RG_ClanLocationManager.Location);
		Container.Bind<ILocationSetter>().To<RG_ClanLocation>().FromInstance(RG_ClanLocationManager.Location);
		Container.Bind<ILocalizationService>().To<ClanLocalization>().AsSingle();
	}
}

}
