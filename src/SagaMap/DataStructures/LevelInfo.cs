/*
 * Describes one saga map level as a Unity asset: its index, starting games and score, court and
 * opponent setup, and reward. It also holds the current and target status and star progression,
 * which SagaMapBelviniaDataProvider overwrites for each loaded asset in Awake.
 */
using Selrolor.Belvinia.Common;
using UnityEngine;

namespace Selrolor.WelnoNex.SagaMap.DataStructures
{
	[CreateAssetMenu(fileName = "LevelInfo", menuName = "SagaMap/Level")]
	public class LevelInfo : ScriptableObject
	{
		/// <summary>
		/// The provider uses this as the key in its level dictionary, so it must be unique across
		/// assets; it also indexes the profile's progress list.
		/// </summary>
		public int LevelIndex;

		// Initial Values
		public uint InitialPlayerGames;
		public uint InitialOpponentGames;
		public uint InitialPlayerScore;
		public uint InitialOpponentScore;
		public InGameTutorialMode tutorialMode = InGameTutorialMode.None;

		/// <summary>
		/// Current is what is shown now and Target is what the level moves to; the provider sets
		/// them apart when a change still has to be presented.
		/// </summary>
		public LevelStatus CurrentStatus;
		public LevelStatus TargetStatus;

		public LevelProgression CurrentProgression;
		public LevelProgression TargetProgression;

		public CourtSurfaceType SurfaceType;
		public Sprite opponentAvatar;
		public string Court = string.Empty;
		public int Games = 1;
		public AiMode Difficulty = AiMode.Easy;
		public RequestedPlayerMode requestedPlayerMode = RequestedPlayerMode.Random;

		[Header("Opponent Personality")]
		public string opponentName = string.Empty;
		public string countryLocale = string.Empty;

		[Header("Opponent Look")]
		public string customizationHat = string.Empty;
		public string customizationHair = string.Empty;
		public string customizationShoes = string.Empty;
		public string customizationShirt = string.Empty;
		public string customizationTrousers = string.Empty;
		public string customizationWristband = string.Empty;
        public string customizationSkin = string.Empty;
		public string customizationRacket = string.Empty;

		[Header("Reward")]
		public string rewardLabel = string.Empty;
		public uint rewardAmount = 1;

		void OnValidate()
		{
		}
	}
}
