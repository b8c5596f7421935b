/*
 * Scroll-list row for one leaderboard score. SetData takes a LeaderboardScoreData from the
 * scroller and passes its score, its 1-based position and its profile to Init. Init sets the score
 * text, a medal for the top three or a rank number otherwise, and the profile UI. If the profile
 * has a Facebook id but no picture yet, it requests the picture. When the picture arrives, it is
 * stored on the profile and the row refreshes, but only if the row still shows that same profile.
 */
using System;
using System.CodeDom.Compiler;
using I2.Loc;
using Selrolor.Belvinia.Entities;
using Selrolor.WelnoNex;
using Selrolor.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
    public class LeaderboardScoreItem : BScrollElementView
    {
        [SerializeField] TextMeshProUGUI score;
        [SerializeField] TextMeshProUGUI rank;
        [SerializeField] Image medal;
        [SerializeField] ProfileUI profile;

        private WelnoNexProfileData profileDataCached;
        private Action<Sprite> OnRemoteUserPicLoaded;

        void Awake()
        {
            Clear();
        }

        public override void SetData(IGetNumber data)
        {
            LeaderboardScoreData leaderboardScoreData = data as LeaderboardScoreData;

            // A missing profile or one without Properties hides the whole row instead of filling
            // it.
            if (leaderboardScoreData.Profile == null || leaderboardScoreData.Profile.Profile.Properties == null)
            {
                gameObject.SetActive(false);
                return;
            }
            
            // GetNumber is the zero-based list index, so index 0 is shown as rank 1.
            Init(leaderboardScoreData.Score, leaderboardScoreData.GetNumber() + 1, leaderboardScoreData.Profile);
        }

        public void Init(long scoreNumber, int rankNumber, WelnoNexProfileData profileData)
        {
            profileDataCached = profileData;
            
            profile.gameObject.SetActive(true);
            score.text = scoreNumber.ToString("N0");

            // Ranks 1 to 3 load "LeaderboardMedals/Medal_Rank_1" and so on from Resources. If that
            // sprite is missing, the medal keeps its previous state, but the rank text is still
            // hidden.
            if (rankNumber <= 3)
            {
                var medalSprite = Resources.Load<Sprite>(string.Format("LeaderboardMedals/Medal_Rank_{0}", rankNumber));
                if (medalSprite != null)
                {
                    medal.sprite = medalSprite;
                    medal.gameObject.SetActive(true);
                }

                rank.gameObject.SetActive(false);
            }
            else
            {
                rank.text = rankNumber.ToString("N0");
                rank.gameObject.SetActive(true);
                medal.gameObject.SetActive(false);
            }

            profile.UpdateProfileData(profileData);
            
            if (profileData.FacebookPicture == null && !String.IsNullOrEmpty(profileData.FacebookId))
            {
                // Each Init on a reused row replaces the handler, and a picture is applied only
                // when it belongs to the profile the row currently shows.
                OnRemoteUserPicLoaded = LoadFacebookPicture;
                FacebookManager.GetAnyUserPicture(profileData.FacebookId, sprite =>
                {
                    if (OnRemoteUserPicLoaded != null && profileDataCached == profileData)
                        OnRemoteUserPicLoaded(sprite);
                }, null);
            }
        }

        /// <summary>
        /// Hides only the profile part of the row; Init turns it back on.
        /// </summary>
        public void Clear()
        {
            profile.gameObject.SetActive(false);
        }

        private void LoadFacebookPicture(Sprite sprite)
        {
            // Unity's overloaded comparison makes this false once the component has been
            // destroyed, so a picture callback that arrives late does nothing.
            if (this != null)
            {
                // The picture is stored on the profile object itself. A later Init with the same
                // object then finds FacebookPicture set and makes no new request.
                profileDataCached.FacebookPicture = sprite;
                profile.UpdateProfileData(profileDataCached);
            }
        }
    }
}
