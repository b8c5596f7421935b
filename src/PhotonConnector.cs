/*
 * Keeps the client connected to Photon: connects on Start when not already connected and
 * reconnects from every disconnection or failure callback. Each connect applies the same settings,
 * logging errors only and turning off automatic lobby join and scene sync, with game version "1",
 * which Photon uses to keep clients of different versions apart.
 */
using UnityEngine;

namespace Selrolor.WelnoNex
{
    public class PhotonConnector : Photon.PunBehaviour, IPunCallbacks
    {
        private static readonly string GAME_VERSION = "1";

        private void Start()
        {
            if (!PhotonNetwork.connected)
            {
                ConnectToPhoton();
            }
        }

        public override void OnConnectedToMaster()
        {
            Debug.Log("PhotonConnector.OnConnectedToMaster");
        }

        public override void OnDisconnectedFromPhoton()
        {
            Debug.Log("PhotonConnector.OnDisconnectedFromPhoton");
            // The reconnect is immediate, with no delay or retry limit, so attempts repeat for as
            // long as failures do.
            ConnectToPhoton();
        }

        public override void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
            Debug.LogWarning("PhotonConnector.OnFailedToConnectToPhoton: " + cause);
            ConnectToPhoton();
        }

        public override void OnConnectionFail(DisconnectCause cause)
        {
            Debug.LogWarning("PhotonConnector.OnConnectionFail: " + cause);
            ConnectToPhoton();
        }

        private void ConnectToPhoton()
        {
            Debug.LogWarning("PhotonConnector.ConnectToPhoton");
            PhotonNetwork.logLevel = PhotonLogLevel.ErrorsOnly;
            PhotonNetwork.autoJoinLobby = false;
            PhotonNetwork.automaticallySyncScene = false;
            PhotonNetwork.ConnectUsingSettings(GAME_VERSION);
        }
    }
}
