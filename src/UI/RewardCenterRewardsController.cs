/*
 * Rebuilds the reward list under content with one rewarded video entry per configured video. It
 * also adds one entry for each Facebook reward whose profile flag is not set. Only the video
 * entries are kept, so their enabled state can follow ad events. A fetched ad enables them. A
 * completed ad disables them and starts a new fetch. Init can run again: it clears the old entries
 * and re-registers its event handlers, which stay registered until the object is destroyed.
 */
using System.Collections.Generic;
using AdinCube;
using UnityEngine;

namespace Selrolor.WelnoNex.UI
{
    public class RewardCenterRewardsController : MonoBehaviour
    {
        [SerializeField] private Transform rewardedVideoPrefab;
        [SerializeField] private Transform facebookRewardPrefab;
        [SerializeField] private Transform content;

        /// <summary>
        /// Holds video entries only; Facebook entries don't react to ad state.
        /// </summary>
        private List<RewardedVideoUI> loadedVideos = new List<RewardedVideoUI>();

        public void Init()
        {
            // Unity defers Destroy to the end of the frame, so old children still sit under
            // content while new entries are added.
            foreach (Transform child in content)
            {
                Object.Destroy(child.gameObject);
            }

            // Cleared so entries that are being destroyed are not toggled by later ad events.
            loadedVideos.Clear();

            bool rewardAvailable = false;

            // Gives only the starting state; later changes arrive through the ad events.
            rewardAvailable = Rewarded.IsReady();


            WelnoNexResourcesManager resourcesManager = UserDataManager.Instance.ResourcesManager;
            List<RewardedVideoData> rewardedVideos = resourcesManager.RewardedVideosConfig.RewardedVideos;
            foreach (RewardedVideoData rewardedVideoData in rewardedVideos)
            {
                Transform rewardedTransform = Instantiate(rewardedVideoPrefab);
                rewardedTransform.SetParent(content, false);
                rewardedTransform.GetComponent<RewardedVideoUI>().Init(rewardedVideoData, rewardAvailable);
                loadedVideos.Add(rewardedTransform.GetComponent<RewardedVideoUI>());
            }

            List<FacebookRewardData> facebookRewards = resourcesManager.FacebookRewardsConfig.FacebookRewards;
            foreach (FacebookRewardData facebookReward in facebookRewards)
            {
                // A true flag means the reward was already claimed; a missing property defaults to
                // false, so its entry is shown.
                if (UserDataManager.Instance.ProfileManager.UserProfile
                    .GetPropertyValueOrDefault<bool>(facebookReward.Id))
                {
                    continue;
                }

                Transform facebookRewardTransform = Instantiate(facebookRewardPrefab);
                facebookRewardTransform.SetParent(content, false);
                facebookRewardTransform.GetComponent<FacebookRewardUI>().Init(facebookReward);
            }

            // Removing handlers first keeps repeated Init calls from registering them twice;
            // removing a handler that isn't registered does nothing.
            AdinCubeRewardedEventManager.OnAdFetched -= OnAdFetched;
            AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
            AdinCubeRewardedEventManager.OnAdHidden -= OnAdHidden;
            AdinCubeRewardedEventManager.OnError -= OnError;

            AdinCubeRewardedEventManager.OnAdFetched += OnAdFetched;
            AdinCubeRewardedEventManager.OnAdCompleted += OnAdCompleted;
            AdinCubeRewardedEventManager.OnAdHidden += OnAdHidden;
            AdinCubeRewardedEventManager.OnError += OnError;
        }

        public void Show()
        {
            gameObject.SetActive(true);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Unsubscribing here rather than in OnDisable lets entries keep updating while the panel
        /// is hidden.
        /// </summary>
        private void OnDestroy()
        {
            AdinCubeRewardedEventManager.OnAdFetched -= OnAdFetched;
            AdinCubeRewardedEventManager.OnAdCompleted -= OnAdCompleted;
            AdinCubeRewardedEventManager.OnAdHidden -= OnAdHidden;
            AdinCubeRewardedEventManager.OnError -= OnError;
        }

        private void SetVideosState(bool active)
        {
            foreach (var rewardedVideoUI in loadedVideos)
            {
                rewardedVideoUI.SetState(active);
            }
        }

        private void OnAdFetched()
        {
            SetVideosState(true);
        }

        private void OnAdCompleted()
        {
            // Entries stay disabled until the new fetch raises OnAdFetched.
            SetVideosState(false);
            Rewarded.Fetch();
        }

        private void OnAdHidden()
        {
        }

        private void OnError(string errorCode)
        {
            Debug.LogError(errorCode);
        }
    }
}
