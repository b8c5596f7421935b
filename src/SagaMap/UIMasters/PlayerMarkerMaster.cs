/*
 * On start, passes the player marker on the same object its start and target map positions and the
 * player's picture from the inherited data provider; a missing provider or marker is logged.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    [RequireComponent(typeof(Selrolor.WelnoNex.SagaMap.UI.PlayerMarker))]
    public class PlayerMarkerMaster : BaseMaster
    {
        private Selrolor.WelnoNex.SagaMap.UI.PlayerMarker playerMarker;

        #region MonoBehaviour

        private void Awake()
        {
            // RequireComponent makes Unity add a PlayerMarker whenever this component is added, so
            // this lookup normally finds one.
            this.playerMarker = this.GetComponent<Selrolor.WelnoNex.SagaMap.UI.PlayerMarker>();
        }

        private void Start()
        {
            var dataProvider = this.DataProvider;

            if (dataProvider != null)
            {
                if (this.playerMarker != null)
                {
                    this.playerMarker.Setup(dataProvider.GetInitialPlayerMarkerPos(),
                                            dataProvider.GetTargetPlayerMarkerPos(), dataProvider.GetPlayerUserpicSprite());
                }
                else
                {
                    Debug.LogError("playerMaker reference must be not null!");
                }
            }
            else
            {
                Debug.LogError("Data provider must be not null!", this);
            }
        }

        #endregion
    }
}
