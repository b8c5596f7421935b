/*
 * Keeps exactly one of three camera placement behaviours (stadium, follow, reaction) enabled on
 * this object and can trigger a one-shot shake. Spawn and destroy events pick the local player's
 * character as the mode requester. Each frame, Update reads that requester's wanted mode, switches
 * when it changes, and passes its focus position, zoom and side to the active behaviour. The
 * camera starts in stadium mode and stays there until a requester asks for something else.
 */
using Selrolor.WelnoNex.Character;
using UnityEngine;

namespace Selrolor.WelnoNex.Camera {
	[RequireComponent(typeof(GameCameraStateStadium))]
	[RequireComponent(typeof(GameCameraStateFollow))]
	[RequireComponent(typeof(GameCameraStateReaction))]
	[RequireComponent(typeof(GameCameraShake))]
	public class GameCamera : MonoBehaviour {
		private GameCameraStateStadium stateStadium;
		private GameCameraStateFollow stateFollow;
		private GameCameraStateReaction stateReaction;

		private GameCameraShake shake;

		private ICameraModeRequester modeRequester;

		private CameraMode curMode = CameraMode.None;

		private void Awake() {
			stateStadium = GetComponent<GameCameraStateStadium>();
			stateFollow = GetComponent<GameCameraStateFollow>();
			stateReaction = GetComponent<GameCameraStateReaction>();

			shake = GetComponent<GameCameraShake>();
		}

		private void OnEnable() {
			GameEventsHub.GameCharacterSpawned += OnCharacterSpawned;
			GameEventsHub.GameCharacterDestroyed += OnCharacterDestroyed;
		}

		private void OnDisable() {
			GameEventsHub.GameCharacterSpawned -= OnCharacterSpawned;
			GameEventsHub.GameCharacterDestroyed -= OnCharacterDestroyed;
		}

		private void Start() {
			ToggleMode(CameraMode.Stadium);
		}

		private void Update() {
			// A requested mode of None is ignored, so the camera keeps its current mode. Switching
			// happens only on a change, so components are not re-enabled every frame.
			if (modeRequester != null && modeRequester.Mode != curMode && modeRequester.Mode != CameraMode.None) {
				ToggleMode(modeRequester.Mode);
			}

			if (curMode == CameraMode.FollowingCharacter) {
				if (stateFollow && modeRequester != null) {
					stateFollow.SetData(modeRequester.PosToFocusOn, modeRequester.ZoomLevel, modeRequester.IsSideA);
				}
			} else if (curMode == CameraMode.Reaction) {
				if (stateReaction && modeRequester != null) {
					stateReaction.SetData(modeRequester.PosToFocusOn, modeRequester.IsSideA);
				}
			}
		}

		/// <summary>
		/// Enables the component that matches the mode and disables the other two. Passing None
		/// disables all three. Enabling the stadium state snaps the camera back to its fixed view.
		/// </summary>
		private void ToggleMode(CameraMode mode) {
			curMode = mode;
			if (stateStadium) {
				stateStadium.enabled = mode == CameraMode.Stadium;
			}
			if (stateFollow) {
				stateFollow.enabled = mode == CameraMode.FollowingCharacter;
			}
			if (stateReaction) {
				stateReaction.enabled = mode == CameraMode.Reaction;
			}
		}

		private void OnCharacterDestroyed(GameCharacter character) {
			if (!character) {
				return;
			}
			// Only the character currently being followed clears the requester. Destroying any
			// other character leaves it in place.
			if (modeRequester == character.GetComponent<ICameraModeRequester>()) {
				modeRequester = null;
			}
		}

		private void OnCharacterSpawned(GameCharacter character) {
			if (!character) {
				return;
			}
			// In a network room this picks the character owned by this client; offline it picks
			// the non-AI one. A later spawn that qualifies replaces the current requester.
			if ((PhotonNetwork.inRoom && character.IsMine) || (!PhotonNetwork.inRoom && !character.IsAi)) {
				modeRequester = character.GetComponent<ICameraModeRequester>();
				if (modeRequester != null) {
					modeRequester.OnSingleShakeRequest += OnSingleShakeRequested;
				}
			}
		}

		private void OnSingleShakeRequested() {
			if (shake) {
				// Re-enabling the shake component restarts it, because it resets its timer in
				// OnEnable.
				shake.enabled = true;
			}
		}
	}
}
