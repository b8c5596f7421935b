/*
 * Prepares Photon matchmaking when the scene starts. Tutorial and practice are forced to
 * offline-versus-AI, with the first configured stadium's banner colour, sprite, name, id, fee and
 * games-to-win copied into the exchange layer. The local profile is then published as a player
 * property, and room options are built around the stadium id. A random room is joined, or a room
 * is created, according to the matchmaking mode: immediately if already connected, otherwise from
 * the master-server callback. If a random join fails, a room is created instead; a successful join
 * raises JoinedMultiplayerRoom.
 */
using ExitGames.Client.Photon;
using I2.Loc;
using Photon;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Selrolor.WelnoNex {
	public class ConnectionController : PunBehaviour {
		public static readonly string PROFILE_DATA_PROPERTY = "profileData";

		private static readonly byte MAX_PLAYERS = 2;

		private RoomOptions roomOptions;
		private Hashtable roomProperties;

		private bool joinedRoom;

		private void Awake() {
		}

		private void Start() {
			if (InOutGameExchangeLayer.GameMode == InGameMode.Tutorial || InOutGameExchangeLayer.GameMode == InGameMode.Practice) {
				InOutGameExchangeLayer.MatchmakingMode = InGameMatchmakingMode.Offline_VersusAI;
				if (UserDataManager.Instance && UserDataManager.Instance.ResourcesManager && UserDataManager.Instance.ResourcesManager.StadiumsConfig != null && UserDataManager.Instance.ResourcesManager.StadiumsConfig.Stadiums != null && UserDataManager.Instance.ResourcesManager.StadiumsConfig.Stadiums.Count > 0) {
					StadiumData stadium = UserDataManager.Instance.ResourcesManager.StadiumsConfig.Stadiums[0];
					Color stadiumBannerColor = Color.clear;
					// The banner colour is replaced only when the stadium's colour string parses
					// as an HTML colour; otherwise the previous value stays.
					if (ColorUtility.TryParseHtmlString(stadium.Color, out stadiumBannerColor)) {
						InOutGameExchangeLayer.MatchmakingStadiumColor = stadiumBannerColor;
					}
					InOutGameExchangeLayer.MatchmakingStadiumSprite = Resources.Load<Sprite>("StadiumImages/" + stadium.Image);
					InOutGameExchangeLayer.MatchmakingStadiumName = ScriptLocalization.Get(stadium.Id);
					InOutGameExchangeLayer.MatchmakingStadiumId = stadium.Id;
					InOutGameExchangeLayer.MatchmakingStadiumFee = stadium.Fee;
					InOutGameExchangeLayer.GamesNeededToWin = stadium.NumberOfGames;
				} else {
					Debug.LogError("Can't get information about first stadium to start PvP-game");
				}
			}

			Hashtable playerProperties = new Hashtable();
			// Other clients can read the opponent's profile as JSON under the "profileData" player
			// property.
			playerProperties.Add(PROFILE_DATA_PROPERTY, WelnoNexProfileData.ToJson(UserDataManager.Instance.ProfileManager.UserProfile));
			PhotonNetwork.player.SetCustomProperties(playerProperties);

			if (InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.None) {
				// This only logs; execution continues and no join is attempted later for this
				// mode.
				Debug.LogErrorFormat("ConnectionController: unknown matchmaking mode: {0}", InOutGameExchangeLayer.MatchmakingMode.ToString(), this);
			}

			// Both players will get this as "room properties" to see current settings.
			roomProperties = new Hashtable {
				{ "stadiumId", InOutGameExchangeLayer.MatchmakingStadiumId }
			};

			// Exposing stadiumId to the lobby lets JoinRandomRoom filter by roomProperties, so
			// players are matched only into rooms for the same stadium.
			roomOptions = new RoomOptions() {
				MaxPlayers = MAX_PLAYERS, CustomRoomProperties = roomProperties,
				CustomRoomPropertiesForLobby = new string[1] { "stadiumId" }
			};

			// When not yet connected, OnConnectedToMaster performs the join later instead.
			if (PhotonNetwork.connected) {
				JoinOrCreateRoomIfNeeded();
			}
		}

		public override void OnConnectedToMaster() {
			Debug.Log("ConnectionController.OnConnectedToMaster");
			// The flag stops a repeated master-server callback from starting a second join after a
			// room was entered.
			if (!joinedRoom) {
				JoinOrCreateRoomIfNeeded();
			}
		}

		public override void OnPhotonRandomJoinFailed(object[] codeAndMsg) {
			Debug.Log("ConnectionController.OnPhotonRandomJoinFailed: " + codeAndMsg);
			// After failing to join the random room, we can now create our own one.
			PhotonNetwork.CreateRoom(null, roomOptions, null);
		}

		public override void OnJoinedRoom() {
			Debug.Log("ConnectionController.OnJoinedRoom");
			joinedRoom = true;
			GameEventsHub.JoinedMultiplayerRoom();
		}

		private void JoinOrCreateRoomIfNeeded() {
			// Offline modes match neither branch, so no room is joined or created.
			if (InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.OnlinePVP_JoinOrCreate) {
				PhotonNetwork.JoinRandomRoom(roomProperties, MAX_PLAYERS);
			} else if (InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.OnlinePVP_Create) {
				PhotonNetwork.CreateRoom(null, roomOptions, null);
			}
		}
	}
}
