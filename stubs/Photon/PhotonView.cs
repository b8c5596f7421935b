// Stand-in for Photon PUN (multiplayer): PhotonView, RPCs and the observed-state stream between views of the same ID.
using System;
using System.Collections.Generic;
using UnityEngine;

public class PhotonView : MonoBehaviour
{
    [SerializeField]
    private int id;
    [SerializeField]
    internal int ownerId;

    public int viewID
    {
        get
        {
            // Reading an ID of 0 claims a new scene view ID here, unlike PUN, whose getter only
            // returns the stored ID.
            if (id == 0)
            {
                id = PhotonNetwork.NewSceneViewId();
            }
            return id;
        }
        set
        {
            id = value;
        }
    }

    public PhotonPlayer owner
    {
        get { return PhotonNetwork.FindPlayer(ownerId); }
    }

    public bool isMine
    {
        get { return ownerId == PhotonNetwork.player.ID || (owner == null && PhotonNetwork.isMasterClient); }
    }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        PhotonNetwork.SendRpc(this, methodName, target, parameters ?? new object[0]);
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute
{
}

public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

public struct PhotonMessageInfo
{
    public PhotonMessageInfo(PhotonPlayer sender, PhotonView view)
    {
        this.sender = sender;
        photonView = view;
    }

    public readonly PhotonPlayer sender;
    public readonly PhotonView photonView;
}

public class PhotonStream
{
    private readonly List<object> data;
    private int readIndex;

    internal PhotonStream(bool write, List<object> data)
    {
        isWriting = write;
        this.data = data;
    }

    public bool isWriting { get; }

    public bool isReading
    {
        get { return !isWriting; }
    }

    public void SendNext(object obj)
    {
        // Writing to a reading stream is ignored silently here, while PUN logs an error.
        if (isWriting)
        {
            data.Add(obj);
        }
    }

    public object ReceiveNext()
    {
        if (isWriting || readIndex >= data.Count)
        {
            Debug.LogError("PhotonStream.ReceiveNext: nothing more to read.");
            return null;
        }
        return data[readIndex++];
    }
}

public class PhotonTransformView : MonoBehaviour, IPunObservable
{
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.isWriting)
        {
            stream.SendNext(transform.position);
            stream.SendNext(transform.rotation);
        }
        else
        {
            transform.position = (Vector3)stream.ReceiveNext();
            transform.rotation = (Quaternion)stream.ReceiveNext();
        }
    }
}
