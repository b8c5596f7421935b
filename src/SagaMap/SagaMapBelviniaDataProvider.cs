/*
 * Builds the saga map's view of the player's progress and serves it through ISagaMapDataProvider.
 * Awake loads every LevelInfo asset from Resources and derives each level's current and target
 * status and stars from the profile's progress list. It then derives each picture's statuses from
 * its linked level. Current and target values differ where a change is still to be shown, and
 * per-level PlayerPrefs flags record which presentations have run so they are staged once. Each
 * frame UpdateHearts refills energy or expires infinite energy in the profile, and NotifyUpdate
 * forwards those ticks and profile updates to registered callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using Selrolor.WelnoNex.SagaMap.DataStructures;
using Selrolor.WelnoNex.SagaMap.UI;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Selrolor.WelnoNex.SagaMap
{
	public class SagaMapBelviniaDataProvider : MonoBehaviour, ISagaMapDataProvider
	{
		/// <summary>
		/// Static, so it persists across instances: only the first Awake takes the star baseline
		/// from the loaded levels, and later ones read the stored value.
		/// </summary>
		static bool initialLoad = true;
		
		[SerializeField] private LevelIndexToPosition levelIndexToPosition;
		[SerializeField] private PicturesToLevelsConnection picturesToLevelsConnection;
		
		private System.Action updateCallback;
		/// <summary>
		/// Returned by GetCurrentStarsNum; it is set only in Awake, so it can lag behind
		/// GetTargetStarsNum.
		/// </summary>
		private int currentStars;

		private Dictionary<int, LevelInfo> sagaMapLevels = new Dictionary<int, LevelInfo>();
		private Dictionary<string, PictureInfo> pictureInfos = new Dictionary<string, PictureInfo>();

		/// <summary>
		/// Index of the most recently completed level, or -1 when none is completed; it drives
		/// player marker placement.
		/// </summary>
		private int latestUnlockedLevelIndex = -1;

		private void Awake()
		{
			if (UserDataManager.Instance.ProfileManager.UserProfile != null)
			{
				// Each entry is the saved star progression of one completed level, indexed by
				// level, so Count equals the number of completed levels.
				IList sagaMapLevelProgression = UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress;
				LevelInfo[] allLevelsFromResources = Resources.LoadAll<LevelInfo>("SagaMapLevels");

				foreach (LevelInfo levelInfo in allLevelsFromResources)
				{
					// Reset first so that a level without saved progress shows zero stars.
					levelInfo.TargetProgression = LevelProgression.ZeroStars;
					levelInfo.CurrentProgression = LevelProgression.ZeroStars;
					
					if (sagaMapLevels.ContainsKey(levelInfo.LevelIndex))
					{
						Debug.LogErrorFormat("There's more than one level with the LevelIndex {0}", levelInfo.LevelIndex);
						break;
					}

					// Example with three progress entries: levels 0 to 2 are Complete, level 3
					// goes from Locked to Unlocked, and level 4 onward stays Locked.
					if (levelInfo.LevelIndex < sagaMapLevelProgression.Count)
					{
						int levelProgression = Convert.ToInt32(sagaMapLevelProgression[levelInfo.LevelIndex]);
						levelInfo.TargetProgression = (LevelProgression) levelProgression;
						levelInfo.CurrentProgression = levelInfo.TargetProgression;
						levelInfo.TargetStatus = LevelStatus.Complete;
						levelInfo.CurrentStatus = LevelStatus.Complete;
						// Only the most recently completed level can still have its stars
						// presentation pending.
						if (levelInfo.LevelIndex == sagaMapLevelProgression.Count - 1)
						{
							if (!GetStarsAnimationForLevelIsPlayed(levelInfo.LevelIndex))
							{
								// If the stars animation hasn't been played yet, overwrite the current values so we display the presentation
								levelInfo.CurrentStatus = LevelStatus.Unlocked;
								levelInfo.CurrentProgression = LevelProgression.ZeroStars;
								// Writing the flag now means the presentation is staged only on
								// this load and not on later ones.
								SetTransitionFromLevelIsPlayed(levelInfo.LevelIndex, true);
							}

							// Recorded whether or not the presentation is pending.
							if (levelInfo.LevelIndex > latestUnlockedLevelIndex)
							{
								latestUnlockedLevelIndex = levelInfo.LevelIndex;
							}
						}
					}
					else if (levelInfo.LevelIndex == sagaMapLevelProgression.Count)
					{
						levelInfo.CurrentStatus = LevelStatus.Locked;
						levelInfo.TargetStatus = LevelStatus.Unlocked;
					}
					else
					{
						levelInfo.CurrentStatus = LevelStatus.Locked;
						levelInfo.TargetStatus = LevelStatus.Locked;
					}

					sagaMapLevels.Add(levelInfo.LevelIndex, levelInfo);
				}

				// The first load stores the baseline; later loads read it back, so current and
				// target stars differ by any stars earned in between.
				if (initialLoad)
				{
					currentStars = GetTargetStarsNum();
					PlayerPrefs.SetInt("PreviousStars", currentStars);
				}
				else if (PlayerPrefs.HasKey("PreviousStars"))
				{
					// Without the key, currentStars keeps its default of 0.
					currentStars = PlayerPrefs.GetInt("PreviousStars");
				}
			}

			// Also runs without a profile, in which case no levels were loaded and no connection
			// matches.
			if (picturesToLevelsConnection)
			{
				for (int j = 0; j < picturesToLevelsConnection.connections.Length; ++j)
				{
					PicturesToLevelsConnection.Connection connection = picturesToLevelsConnection.connections[j];
					LevelInfo masterLevel = null;
					// Connections pointing to a level index that was not loaded are skipped.
					if( sagaMapLevels.TryGetValue(connection.levelIndex, out masterLevel) )
					{
						PictureInfo pictureInfo = new PictureInfo
						{
							PictureId		= connection.pictureId,
							IconImage		= connection.pictureIcon,
							TitleTextLocalized = ScriptLocalization.Get(connection.titleLocKey)
						};

						// A picture is Unlocked only when its level is Complete; a level that is
						// merely Unlocked still has a Locked picture.
						if (masterLevel.CurrentStatus == LevelStatus.Locked)
						{
							pictureInfo.CurrentStatus = PictureStatus.Locked;
						}
						else if (masterLevel.CurrentStatus == LevelStatus.Unlocked)
						{
							pictureInfo.CurrentStatus = PictureStatus.Locked;
						}
						else if (masterLevel.CurrentStatus == LevelStatus.Complete)
						{
							pictureInfo.CurrentStatus = PictureStatus.Unlocked;
						}
						else
						{
							Debug.LogError("Unknown current status of master level: " + masterLevel.CurrentStatus);
						}

						if (masterLevel.TargetStatus == LevelStatus.Locked)
						{
							pictureInfo.TargetStatus = PictureStatus.Locked;
						}
						else if (masterLevel.TargetStatus == LevelStatus.Unlocked)
						{
							pictureInfo.TargetStatus = PictureStatus.Locked;
						}
						else if (masterLevel.TargetStatus == LevelStatus.Complete)
						{
							pictureInfo.TargetStatus = PictureStatus.Unlocked;
						}
						else
						{
							Debug.LogError("Unknown target status of master level: " + masterLevel.TargetStatus);
						}

						// Only the latest completed level with a pending stars presentation is
						// staged as Unlocked with a Complete target, so only its picture reaches
						// this reveal, shown if the popup exists in the scene.
						if (pictureInfo.CurrentStatus == PictureStatus.Locked && pictureInfo.TargetStatus == PictureStatus.Unlocked)
						{
							PicturePointPopup pictureDisplayPopup = FindObjectOfType<PicturePointPopup>();
							if (pictureDisplayPopup)
							{
								pictureDisplayPopup.Show(pictureInfo.IconImage, pictureInfo.TitleTextLocalized);
							}
						}

						// Dictionary.Add throws on a repeated pictureId.
						pictureInfos.Add(pictureInfo.PictureId, pictureInfo);
					}
				}
			}

			// Cleared after the first Awake, whether or not a profile existed.
			initialLoad = false;
		}

		private void OnEnable()
		{
			// Subscribing here and unsubscribing in OnDisable stops a disabled provider from
			// forwarding profile updates.
			if (UserDataManager.Instance.ProfileManager != null)
			{
				UserDataManager.Instance.ProfileManager.UserProfileUpdated += OnUserProfileUpdate;
			}
		}
		
		private void OnDisable()
		{
			if (UserDataManager.Instance.ProfileManager != null)
			{
				UserDataManager.Instance.ProfileManager.UserProfileUpdated -= OnUserProfileUpdate;
			}
		}

        /// <summary>
        /// Runs the energy bookkeeping every frame.
        /// </summary>
        private void Update()
        {
            UpdateHearts();
        }

        public void UpdateHearts()
		{
			if (UserDataManager.Instance.ProfileManager.UserProfile != null)
			{
				// A set infinite-energy time takes precedence over refills; once it has expired it
				// is reset to DateTime.MinValue, and normal refilling resumes on the next frame.
				if (UserDataManager.Instance.ProfileManager.UserProfile.SagaMapInfiniteEnergyTime != DateTime.MinValue)
				{
					if (!GetInfiniteHeartsState())
					{
						UserDataManager.Instance.ProfileManager.UserProfile.SagaMapInfiniteEnergyTime = DateTime.MinValue;
					}

					NotifyUpdate();
				}
				else if (UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergy < EnergyInfo.MAX_ENERGY)
				{
					// Minutes since SagaMapEnergyUseTime, the start of the current refill
					// interval.
					double minutes = (UserDataManager.Instance.GetCurrentTime() - UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergyUseTime).TotalMinutes;
					// Each full interval grants REFILL energy. Example with 40 minutes: two
					// refills of 4, the use time moves to 10 minutes ago, and those 10 minutes
					// carry into the next interval.
					while (minutes > EnergyInfo.REFILL_MINUTES)
					{
						int energy = UserDataManager.Instance.ProfileManager.UserProfile.RefillSagaMapEnergy(EnergyInfo.REFILL);
						// Reaching the cap clears the use time and drops any leftover minutes.
						if (energy == EnergyInfo.MAX_ENERGY)
						{
							UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergyUseTime = DateTime.MinValue;
							break;
						}

						UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergyUseTime = UserDataManager.Instance.GetCurrentTime().AddMinutes(-(minutes - EnergyInfo.REFILL_MINUTES));
						minutes -= EnergyInfo.REFILL_MINUTES;
					}

					// Notifies every frame while energy is below the cap, even when no refill
					// happened.
					NotifyUpdate();
				}
			}
		}

		/// <summary>
		/// Never returns null: an unknown index gets a new LevelInfo marked Locked for both
		/// statuses, and a warning is logged.
		/// </summary>
		public LevelInfo GetLevelInfo(int levelIndex)
		{
			LevelInfo levelInfo = null;
			if (sagaMapLevels != null)
			{
				sagaMapLevels.TryGetValue(levelIndex, out levelInfo);
			}

			if (levelInfo == null)
			{
				Debug.LogWarning("Failed to get level value: " + levelIndex);

				levelInfo = new LevelInfo();
				levelInfo.LevelIndex = levelIndex;
				levelInfo.CurrentStatus = LevelStatus.Locked;
				levelInfo.TargetStatus = LevelStatus.Locked;
			}

			return levelInfo;
		}

		public int GetLevelsNum()
		{
			if (sagaMapLevels != null)
			{
				return sagaMapLevels.Count;
			}

			return 0;
		}

		/// <summary>
		/// Returns null for an unknown pictureId.
		/// </summary>
		public PictureInfo GetPictureInfo(string pictureId)
		{
			PictureInfo pictureInfo = null;
			if (pictureInfos != null)
			{
				pictureInfos.TryGetValue(pictureId, out pictureInfo);
			}

			return pictureInfo;
		}

		public int GetCurrentStarsNum()
		{
			return currentStars;
		}

		/// <summary>
		/// Recomputed on each call from every loaded level's TargetProgression; for example, levels
		/// with three, two and zero stars give 5.
		/// </summary>
		public int GetTargetStarsNum()
		{
			int targetLevelProgression = 0;
			if (sagaMapLevels != null)
			{
				foreach (LevelInfo masterLevel in sagaMapLevels.Values)
				{
					targetLevelProgression += GetLevelProgressionNumber(masterLevel.TargetProgression);
				}
			}

			return targetLevelProgression;
		}

		/// <summary>
		/// Three stars per loaded level, so 10 levels give 30.
		/// </summary>
		public int GetMaxStarsNum()
		{
			return sagaMapLevels.Count * 3;
		}

		/// <summary>
		/// True while fewer than INFINITE_ENERGY_HOURS have passed since the stored time; an unset
		/// DateTime.MinValue lies far in the past and gives false, as does a missing profile.
		/// </summary>
		public bool GetInfiniteHeartsState()
		{
			if (UserDataManager.Instance != null && UserDataManager.Instance.ProfileManager.UserProfile != null)
			{
				return (UserDataManager.Instance.GetCurrentTime() - UserDataManager.Instance.ProfileManager.UserProfile.SagaMapInfiniteEnergyTime).TotalHours < EnergyInfo.INFINITE_ENERGY_HOURS;
			}

			return false;
		}

		/// <summary>
		/// Returns the same live profile value as GetTargetHeartsNum.
		/// </summary>
		public int GetCurrentHeartsNum()
		{
			return GetTargetHeartsNum();
		}

		public int GetTargetHeartsNum()
		{
			if (UserDataManager.Instance.ProfileManager.UserProfile != null)
			{
				return UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergy;
			}
			return 0;
		}

		/// <summary>
		/// Returns DateTime.MinValue without a profile, which is also the unset value that
		/// UpdateHearts writes.
		/// </summary>
		public DateTime GetEnergyUseTime()
		{
			if (UserDataManager.Instance.ProfileManager.UserProfile != null)
			{
				return UserDataManager.Instance.ProfileManager.UserProfile.SagaMapEnergyUseTime;
			}
			return DateTime.MinValue;
		}

		public DateTime GetInfiniteEnergyTime()
		{
			if (UserDataManager.Instance.ProfileManager.UserProfile != null)
			{
				return UserDataManager.Instance.ProfileManager.UserProfile.SagaMapInfiniteEnergyTime;
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Localized store price of the infinite-energy product, or an empty string when the
		/// purchase manager or the product is not available.
		/// </summary>
		public string GetInfiniteEnergyPrice()
		{
			if (UserDataManager.Instance.InAppPurchaseManager != null)
			{
				Product product;
				if (UserDataManager.Instance.InAppPurchaseManager.TryGetProductFromPackage(EnergyInfo.INFINITE_ENERGY_IAP, out product))
				{
					return product.metadata.localizedPriceString;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Initial and target both read the live inventory value, which is 0 without an inventory
		/// manager.
		/// </summary>
		public uint GetInitialHardCurrencyNum()
		{
			return GetTargetHardCurrencyNum();
		}

		public uint GetTargetHardCurrencyNum()
		{
			if (UserDataManager.Instance.InventoryManager != null)
			{
				return UserDataManager.Instance.InventoryManager.HardCurrency;
			}

			return 0;
		}

		/// <summary>
		/// Keyed by the level before the latest one. The first time, the marker starts at the
		/// latest level's point and the flag is stored, even when that point is index 0 and the
		/// target is used instead. Example with latest 4 and 10 levels: point 4 now, then point 5
		/// from the target.
		/// </summary>
		public Transform GetInitialPlayerMarkerPos()
		{
			if (GetPlayerMarkerAnimationForLevelIsPlayed(latestUnlockedLevelIndex - 1) == false)
			{
				int initialPlayerPosition = Mathf.Clamp(latestUnlockedLevelIndex, 0, sagaMapLevels.Count - 1);
				
				SetPlayerMarkerAnimationForLevelIsPlayed(latestUnlockedLevelIndex - 1, true);

				if( initialPlayerPosition >= 1 )
					return levelIndexToPosition.GetLevelPointTransform(initialPlayerPosition);
			}

			return GetTargetPlayerMarkerPos();
		}
        
		/// <summary>
		/// One past the latest completed level, clamped to the loaded range: with none completed
		/// (-1) this is point 0, and after the last level it stays on the last point.
		/// </summary>
		public Transform GetTargetPlayerMarkerPos()
		{
			int targetPlayerPosition = Mathf.Clamp(latestUnlockedLevelIndex + 1, 0, sagaMapLevels.Count - 1);
            
			return levelIndexToPosition ? levelIndexToPosition.GetLevelPointTransform(targetPlayerPosition) : null;
		}

		/// <summary>
		/// Maps the progression enum to 1 to 3 stars; any other value counts as 0.
		/// </summary>
		private int GetLevelProgressionNumber(LevelProgression levelProgression)
		{
			if (levelProgression == LevelProgression.OneStar)
			{
				return 1;
			}
			else if (levelProgression == LevelProgression.TwoStars)
			{
				return 2;
			}
			else if (levelProgression == LevelProgression.ThreeStars)
			{
				return 3;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Returns null unless every link from the manager to the profile picture is present.
		/// </summary>
		public Sprite GetPlayerUserpicSprite()
		{
			if (UserDataManager.Instance != null && UserDataManager.Instance.ProfileManager != null && UserDataManager.Instance.ProfileManager.UserProfile != null && UserDataManager.Instance.ProfileManager.UserProfile.FacebookPicture != null)
			{
				return UserDataManager.Instance.ProfileManager.UserProfile.FacebookPicture;
			}

			return null;
		}

		public DateTime GetCurrentTime()
		{
			return UserDataManager.Instance.GetCurrentTime();
		}

		public string GetPlayerName()
		{
			if (UserDataManager.Instance.ProfileManager.UserProfile != null)
			{
				return UserDataManager.Instance.ProfileManager.UserProfile.Name;
			}
			return string.Empty;
		}

		/// <summary>
		/// Callbacks are combined into one multicast delegate; adding the same one twice makes it
		/// run twice.
		/// </summary>
		public void AddUpdateCallback(Action callback)
		{
			updateCallback += callback;
		}

		public void RemoveUpdateCallback(Action callback)
		{
			updateCallback -= callback;
		}

		/// <summary>
		/// Runs every registered callback, and does nothing when none is registered.
		/// </summary>
		private void NotifyUpdate()
		{
			if (updateCallback != null)
			{
				updateCallback();
			}
		}

		/// <summary>
		/// Forwards profile changes without reading profileData.
		/// </summary>
		private void OnUserProfileUpdate(WelnoNexProfileData profileData)
		{
			NotifyUpdate();
		}

		/// <summary>
		/// Completed-level count divided by a fixed 28, so 7 entries give 0.25; the result is not
		/// clamped, so more than 28 entries give a value above 1.
		/// </summary>
		public float GetMapProgression()
		{
			int progression = UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress.Count;
			int masterLevelsNum = 28;
			float progress = (float) progression / (float) masterLevelsNum;
			return progress;
		}

		/// <summary>
		/// A missing key reads as 0, so the presentation counts as not played until the flag is
		/// written.
		/// </summary>
		private bool GetStarsAnimationForLevelIsPlayed(int levelIndex)
		{
			string key = string.Format("StarsAnimationForLevelIsPlayed_{0}_DFKJLK3KFDLFK", levelIndex);
			return PlayerPrefs.GetInt(key, 0) != 0;
		}

		/// <summary>
		/// Writes, as 1 or 0, the same key that GetStarsAnimationForLevelIsPlayed reads.
		/// </summary>
		private void SetTransitionFromLevelIsPlayed(int levelIndex, bool played)
		{
			string key = string.Format("StarsAnimationForLevelIsPlayed_{0}_DFKJLK3KFDLFK", levelIndex);
			PlayerPrefs.SetInt(key, played ? 1 : 0);
		}
        
		/// <summary>
		/// Per-level flag for the marker animation; a missing key reads as not played.
		/// </summary>
		private bool GetPlayerMarkerAnimationForLevelIsPlayed(int levelIndex)
		{
			string key = string.Format("PlayerMarkerAnimationForLevelIsPlayed_{0}_SDKFJSLKDJFEF3", levelIndex);
			return PlayerPrefs.GetInt(key, 0) != 0;
		}

		private void SetPlayerMarkerAnimationForLevelIsPlayed(int levelIndex, bool played)
		{
			string key = string.Format("PlayerMarkerAnimationForLevelIsPlayed_{0}_SDKFJSLKDJFEF3", levelIndex);
			PlayerPrefs.SetInt(key, played ? 1 : 0);
		}
    }
}
