// Stand-in for Photon PUN (multiplayer): Photon.PunBehaviour, a MonoBehaviour with photonView and overridable PUN callbacks.
namespace Photon
{
    /// <summary>
    /// Only eight callbacks are declared here, while PUN's PunBehaviour has many more, such as
    /// OnCreatedRoom.
    /// </summary>
    public class PunBehaviour : UnityEngine.MonoBehaviour, IPunCallbacks
    {
        private PhotonView view;

        public PhotonView photonView
        {
            get
            {
                if (view == null)
                {
                    view = GetComponent<PhotonView>();
                }
                return view;
            }
        }

        public virtual void OnConnectedToMaster()
        {
        }

        public virtual void OnDisconnectedFromPhoton()
        {
        }

        public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
        {
        }

        public virtual void OnConnectionFail(DisconnectCause cause)
        {
        }

        public virtual void OnPhotonRandomJoinFailed(object[] codeAndMsg)
        {
        }

        public virtual void OnJoinedRoom()
        {
        }

        public virtual void OnLeftRoom()
        {
        }

        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
        }
    }
}

public interface IPunCallbacks
{
    void OnConnectedToMaster();
    void OnDisconnectedFromPhoton();
    void OnFailedToConnectToPhoton(DisconnectCause cause);
    void OnConnectionFail(DisconnectCause cause);
    void OnPhotonRandomJoinFailed(object[] codeAndMsg);
    void OnJoinedRoom();
    void OnLeftRoom();
    void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer);
}
