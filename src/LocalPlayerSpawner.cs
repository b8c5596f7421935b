/*
 * Spawns the "GamePlayer" prefab at the origin through Photon each time JoinedMultiplayerRoom
 * fires while this component is enabled.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class LocalPlayerSpawner : MonoBehaviour
    {
        private readonly string PLAYER_PREFAB_NAME = "GamePlayer";

        private void OnEnable()
        {
            GameEventsHub.JoinedMultiplayerRoom += SpawnOnlinePlayer;
        }

        private void OnDisable()
        {
            GameEventsHub.JoinedMultiplayerRoom -= SpawnOnlinePlayer;
        }

        private void SpawnOnlinePlayer()
        {
            GameObject instance = PhotonNetwork.Instantiate(PLAYER_PREFAB_NAME, Vector3.zero, Quaternion.identity, 0);
        }
    }
}
