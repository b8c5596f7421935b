// Namespaces that files import but take nothing from; declared here so those imports resolve.
namespace Selrolor.WelnoNex.Model
{
}

namespace Selrolor.WelnoNex.Model.SecondaryObjectives
{
}

namespace Selrolor.WelnoNex.Ads
{
}

namespace Selrolor.WelnoNex.Data
{
}

namespace Selrolor.WelnoNex.Entities.StoreEntities
{
}

namespace Selrolor.WelnoNex.ProfileManagers
{
}

namespace Selrolor.WelnoNex.IAP
{
}

namespace Selrolor.WelnoNex.SagaMap.Entities
{
}

namespace Selrolor.Authentication.Services
{
}
