/*
 * Binds one picture point on the saga map to its data. On start it fetches the entry for its
 * serialized picture id from the inherited data provider and sets up the child PicturePoint. A
 * click on that point opens the scene's popup with the same icon and title. Missing pieces are
 * logged rather than thrown.
 */
using Selrolor.WelnoNex.SagaMap.DataStructures;
using Selrolor.WelnoNex.SagaMap.UI;
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.UIMasters
{
    public class PicturePointMaster : BaseMaster
    {
        [SerializeField]
        private string pictureId = string.Empty;

        private PictureInfo pictureInfo;

        private PicturePoint picturePoint;

        #region MonoBehaviour

        private void Awake()
        {
            // Searches this object and its children, so the PicturePoint may sit on either.
            picturePoint = this.GetComponentInChildren<PicturePoint>();
        }

        private void OnEnable()
        {
            // Subscribing here and unsubscribing in OnDisable keeps exactly one handler attached
            // across enable and disable cycles.
            if (picturePoint)
            {
                picturePoint.OnClickEvent += OnClickReaction;
            }
        }

        private void OnDisable()
        {
            if (picturePoint)
            {
                picturePoint.OnClickEvent -= OnClickReaction;
            }
        }

        private void Start()
        {
            if (this.DataProvider != null)
            {
                // Get info from data provider
                this.pictureInfo = this.DataProvider.GetPictureInfo(this.pictureId);

                if (this.pictureInfo != null)
                {
                    if (this.picturePoint != null)
                    {
                        this.picturePoint.Setup(this.pictureInfo.CurrentStatus, this.pictureInfo.TargetStatus, this.pictureInfo.IconImage, this.pictureInfo.TitleTextLocalized);
                    }
                    else
                    {
                        Debug.LogError("PicturePointMaster: picturePoint reference must be not null!");
                    }
                }
                else
                {
                    Debug.LogError("PicturePointMaster: failed to get magazine info from data provider: " + this.pictureId, this);
                }
            }
            else
            {
                Debug.LogError("PicturePointMaster: Data provider must be not null!", this);
            }
        }

        #endregion

        #region HandleEvents

        private void OnClickReaction()
        {
            // Searches the whole scene on each click; if no active popup exists, the click does
            // nothing.
            PicturePointPopup popup = FindObjectOfType<PicturePointPopup>();

            if (popup)
            {
                // Reads the pictureInfo filled in Start, so it relies on Start having found the
                // entry.
                popup.Show(this.pictureInfo.IconImage, this.pictureInfo.TitleTextLocalized);
            }
        }

        #endregion
    }
}
