// Stand-in for the maker's social and clans library (Selrolor.Social, Selrolor.Social.Clans): the service contracts the clan screens resolve, and their backend-side services.
using System;

namespace Selrolor.Social
{
    public interface ILocationGetter
    {
        string Location { get; }
    }

    public interface ILocationSetter
    {
        string Location { set; }
    }

    public interface ILocalizationService
    {
        string Translate(string term);
    }

    public class ClanLocalization : ILocalizationService
    {
        public string Translate(string term)
        {
            return I2.Loc.LocalizationManager.GetTermTranslation(term, false, 0, false);
        }
    }
}

namespace Selrolor.Social.Clans
{
    public interface IUpdateCurrencyUI
    {
        void RemoveClanCostOnTheCurrencyUI();
    }

    public interface IClanLogoNotifier
    {
        event Action<string> LogoChanged;
        void Notify(string logoId);
    }

    public class ClanLogoNotifier : IClanLogoNotifier
    {
        public event Action<string> LogoChanged;

        public void Notify(string logoId)
        {
            LogoChanged?.Invoke(logoId);
        }
    }

    public static class ClanLogoManager
    {
        public static readonly ClanLogoNotifier Notifier = new ClanLogoNotifier();
    }

    public interface IClanLogoGetter
    {
    }

    public interface ICurrentPlayerInfoGetter
    {
    }

    public interface ICurrentPlayerInfoSetter
    {
    }

    public interface IClanCreateService
    {
    }

    public interface IClanInfoGetter
    {
    }

    public interface IClanIDSetter
    {
        string ClanId { set; }
    }

    public interface IClanListService
    {
    }

    public interface IClanFilter
    {
    }

    public interface IClanMemberInfoGetter
    {
    }

    public interface IClanVsClanLeaderboardService
    {
    }

    public class ClanLogosFromBelvinia : IClanLogoGetter
    {
    }

    public class ClanPlayerInfoBelvinia : ICurrentPlayerInfoGetter, ICurrentPlayerInfoSetter
    {
    }

    public class ClanCreationBelvinia : IClanCreateService
    {
    }

    public class ClanInfoGetterBelvinia : IClanInfoGetter
    {
    }

    public class ClanListFromBelvinia : IClanListService
    {
    }

    public class ClanFilterHandler : IClanFilter
    {
    }

    public class ClanMemberInfoFromBelvinia : IClanMemberInfoGetter
    {
    }

    public class ClanVsClanLeaderboardFromBelvinia : IClanVsClanLeaderboardService
    {
    }
}
