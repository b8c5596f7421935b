// Stand-in for Photon PUN (multiplayer): PhotonNetwork over an in-process lobby; callbacks go by name to every MonoBehaviour.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork
{
    private const int MaxViewIds = 1000;
    private const int SerializeEveryFrames = 6;

    private static readonly List<Room> rooms = new List<Room>();
    private static readonly List<KeyValuePair<int, Action>> jobs = new List<KeyValuePair<int, Action>>();
    private static readonly List<KeyValuePair<GameObject, PhotonPlayer>> spawned = new List<KeyValuePair<GameObject, PhotonPlayer>>();
    private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
    private static PhotonHandler handler;
    private static bool connecting;
    private static bool busy;
    private static bool leaving;
    private static int roomCount;
    private static int sceneViewCount;

    public static PhotonLogLevel logLevel = PhotonLogLevel.ErrorsOnly;
    public static bool autoJoinLobby = true;
    public static bool automaticallySyncScene;

    public static PhotonPlayer player { get; } = new PhotonPlayer(-1, "");

    public static bool connected { get; private set; }

    public static Room room { get; private set; }

    public static bool inRoom
    {
        get { return room != null && !leaving; }
    }

    public static bool isMasterClient
    {
        get { return room != null && room.masterId == player.ID; }
    }

    public static PhotonPlayer[] otherPlayers
    {
        get { return room == null ? new PhotonPlayer[0] : room.players.Where(p => p != player).OrderBy(p => p.ID).ToArray(); }
    }

    /// <summary>
    /// This stub ignores gameVersion and reads no server settings; the connection simply succeeds
    /// on a later frame, whereas Photon keeps clients of different game versions apart.
    /// </summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected || connecting)
        {
            Debug.LogWarning("PhotonNetwork.ConnectUsingSettings: already connected or connecting.");
            return false;
        }
        connecting = true;
        Later(() =>
        {
            connecting = false;
            connected = true;
            OnMaster();
        });
        return true;
    }

    public static void Disconnect()
    {
        if (!connected)
        {
            return;
        }
        leaving = room != null;
        Later(() =>
        {
            if (LeftRoomCleanup())
            {
                Send("OnLeftRoom");
            }
            connected = false;
            busy = false;
            Send("OnDisconnectedFromPhoton");
        });
    }

    public static bool JoinRandomRoom(Hashtable expectedCustomRoomProperties, byte expectedMaxPlayers)
    {
        if (!ReadyToMatch("JoinRandomRoom"))
        {
            return false;
        }
        Later(() =>
        {
            busy = false;
            Room found = rooms.FirstOrDefault(r => r.Fits(expectedCustomRoomProperties, expectedMaxPlayers));
            if (found == null)
            {
                Send("OnPhotonRandomJoinFailed", new object[] { new object[] { (short)32760, "No match found" } });
            }
            else
            {
                Join(found, false);
            }
        });
        return true;
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!ReadyToMatch("CreateRoom"))
        {
            return false;
        }
        Later(() =>
        {
            busy = false;
            // In this stub a null name becomes Room plus a counter, while Photon's server gives an
            // unnamed room a GUID.
            string name = roomName ?? "Room" + (++roomCount);
            if (rooms.Any(r => r.Name == name))
            {
                Send("OnPhotonCreateRoomFailed", new object[] { new object[] { (short)32766, "A game with the specified id already exist." } });
                return;
            }
            Room created = new Room(name, roomOptions ?? new RoomOptions());
            rooms.Add(created);
            Join(created, true);
        });
        return true;
    }

    public static bool LeaveRoom()
    {
        if (!inRoom)
        {
            Debug.LogWarning("PhotonNetwork.LeaveRoom: not in a room.");
            return false;
        }
        leaving = true;
        Later(() =>
        {
            if (LeftRoomCleanup())
            {
                Send("OnLeftRoom");
                Later(OnMaster);
            }
        });
        return true;
    }

    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (!inRoom)
        {
            Debug.LogError("PhotonNetwork.Instantiate: " + prefabName + " needs the client to be in a room.");
            return null;
        }
        // This stub drops the group argument and sends no OnPhotonInstantiate message, whereas PUN
        // sets each new PhotonView's group and sends that message to the new object.
        return Spawn(player, prefabName, position, rotation);
    }

    // Test hook: a second player in this process. Outside a room it opens a two-player room that JoinRandomRoom can find.
    public static PhotonPlayer AddRemotePlayer(string name, Hashtable properties, Hashtable roomProperties = null)
    {
        PhotonPlayer remote = new PhotonPlayer(-1, name);
        remote.SetCustomProperties(properties);
        if (inRoom)
        {
            room.Add(remote);
            Send("OnPhotonPlayerConnected", remote);
        }
        else
        {
            RoomOptions options = new RoomOptions { MaxPlayers = 2, CustomRoomProperties = roomProperties };
            options.CustomRoomPropertiesForLobby = roomProperties == null ? null : roomProperties.Keys.OfType<string>().ToArray();
            Room opened = new Room("Room" + (++roomCount), options);
            opened.Add(remote);
            rooms.Add(opened);
        }
        return remote;
    }

    // Test hook: the remote player leaves its room; its networked objects go with it.
    public static void RemoveRemotePlayer(PhotonPlayer remote)
    {
        Room held = rooms.FirstOrDefault(r => r.players.Contains(remote));
        if (held == null || remote == player)
        {
            return;
        }
        held.Remove(remote);
        DestroySpawned(remote);
        if (held.players.Count == 0)
        {
            rooms.Remove(held);
        }
        if (held == room && !leaving)
        {
            Send("OnPhotonPlayerDisconnected", remote);
        }
    }

    // Test hook: what the remote player's own PhotonNetwork.Instantiate would create here.
    public static GameObject InstantiateForRemote(PhotonPlayer remote, string prefabName, Vector3 position, Quaternion rotation)
    {
        return inRoom && room.players.Contains(remote) ? Spawn(remote, prefabName, position, rotation) : null;
    }

    // The process's Photon object is gone (the game quit): the connection, its rooms and pending answers go with it.
    internal static void Drop()
    {
        jobs.Clear();
        rooms.Clear();
        spawned.Clear();
        connected = connecting = busy = leaving = false;
        room = null;
        handler = null;
        player.ID = -1;
        player.customProperties.Clear();
    }

    internal static PhotonPlayer FindPlayer(int id)
    {
        return room == null || id <= 0 ? null : room.players.FirstOrDefault(p => p.ID == id);
    }

    internal static int NewSceneViewId()
    {
        return ++sceneViewCount;
    }

    internal static void SendRpc(PhotonView view, string methodName, PhotonTargets target, object[] args)
    {
        if (!inRoom)
        {
            Debug.LogError("PhotonView.RPC " + methodName + ": RPCs can only be sent in a room.");
            return;
        }
        int id = view.viewID;
        PhotonPlayer sender = player;
        // Every recipient, this client included, runs the RPC on a later frame, while PUN runs a
        // PhotonTargets.All call on the sending client at once. Any target other than Others
        // reaches every view with the ID, so MasterClient and the buffered targets act like All
        // here and nothing is kept for players who join later.
        Later(() =>
        {
            foreach (PhotonView other in UnityEngine.Object.FindObjectsOfType<PhotonView>())
            {
                if (other != null && other.viewID == id && (target != PhotonTargets.Others || !ReferenceEquals(other, view)))
                {
                    InvokeRpc(other, methodName, args, sender);
                }
            }
        });
    }

    internal static void Tick()
    {
        int frame = Time.frameCount;
        KeyValuePair<int, Action>[] due = jobs.Where(j => j.Key != frame).ToArray();
        jobs.RemoveAll(j => j.Key != frame);
        foreach (KeyValuePair<int, Action> job in due)
        {
            try
            {
                job.Value();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
        // In this stub, views are serialized only on every sixth frame and only while another
        // player is in the room, rather than at PUN's sendRateOnSerialize rate, 10 a second by
        // default.
        if (inRoom && room.players.Count > 1 && frame % SerializeEveryFrames == 0)
        {
            Serialize();
        }
    }

    private static void Later(Action action)
    {
        if (handler == null)
        {
            GameObject go = new GameObject("PhotonMono");
            UnityEngine.Object.DontDestroyOnLoad(go);
            handler = go.AddComponent<PhotonHandler>();
        }
        jobs.Add(new KeyValuePair<int, Action>(Time.frameCount, action));
    }

    private static void OnMaster()
    {
        if (connected && room == null)
        {
            Send(autoJoinLobby ? "OnJoinedLobby" : "OnConnectedToMaster");
        }
    }

    private static bool ReadyToMatch(string operation)
    {
        if (!connected || room != null || busy)
        {
            Debug.LogError("PhotonNetwork." + operation + ": the client must be connected, out of a room and not busy.");
            return false;
        }
        busy = true;
        return true;
    }

    private static void Join(Room target, bool created)
    {
        target.Add(player);
        room = target;
        if (created)
        {
            Send("OnCreatedRoom");
        }
        Send("OnJoinedRoom");
    }

    private static bool LeftRoomCleanup()
    {
        Room left = room;
        leaving = false;
        if (left == null)
        {
            return false;
        }
        room = null;
        left.Remove(player);
        player.ID = -1;
        if (left.players.Count == 0)
        {
            rooms.Remove(left);
        }
        DestroySpawned(null);
        return true;
    }

    private static GameObject Spawn(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate: no prefab " + prefabName + " in Resources.");
            return null;
        }
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>())
        {
            view.ownerId = owner.ID;
            view.viewID = owner.ID * MaxViewIds + (++owner.lastViewSubId);
        }
        spawned.Add(new KeyValuePair<GameObject, PhotonPlayer>(go, owner));
        return go;
    }

    private static void DestroySpawned(PhotonPlayer owner)
    {
        foreach (KeyValuePair<GameObject, PhotonPlayer> pair in spawned.Where(s => owner == null || s.Value == owner).ToArray())
        {
            if (pair.Key != null)
            {
                UnityEngine.Object.Destroy(pair.Key);
            }
            spawned.Remove(pair);
        }
    }

    private static void Serialize()
    {
        PhotonView[] views = UnityEngine.Object.FindObjectsOfType<PhotonView>();
        foreach (PhotonView writer in views.Where(v => v != null && v.isMine))
        {
            List<object> data = new List<object>();
            PhotonMessageInfo info = new PhotonMessageInfo(writer.owner ?? player, writer);
            PhotonStream stream = new PhotonStream(true, data);
            foreach (IPunObservable observed in Observed(writer))
            {
                observed.OnPhotonSerializeView(stream, info);
            }
            foreach (PhotonView reader in views.Where(v => v != null && !ReferenceEquals(v, writer) && v.viewID == writer.viewID))
            {
                PhotonStream readStream = new PhotonStream(false, data);
                foreach (IPunObservable observed in Observed(reader))
                {
                    observed.OnPhotonSerializeView(readStream, info);
                }
            }
        }
    }

    private static IEnumerable<MonoBehaviour> OnObject(PhotonView view)
    {
        return view.GetComponents<MonoBehaviour>().Where(c => c != null);
    }

    private static IEnumerable<IPunObservable> Observed(PhotonView view)
    {
        return OnObject(view).OfType<IPunObservable>();
    }

    private static void InvokeRpc(PhotonView view, string methodName, object[] args, PhotonPlayer sender)
    {
        bool found = false;
        foreach (MonoBehaviour behaviour in OnObject(view))
        {
            // Only the first method of that name is tried, searched from the object's own type up
            // through its bases, whereas PUN checks every method of that name against the argument
            // types.
            MethodInfo method = FindMethod(behaviour.GetType(), methodName);
            if (method == null || !method.IsDefined(typeof(PunRPC), true))
            {
                continue;
            }
            found = true;
            ParameterInfo[] parameters = method.GetParameters();
            object[] callArgs = args;
            if (parameters.Length == args.Length + 1 && parameters[args.Length].ParameterType == typeof(PhotonMessageInfo))
            {
                callArgs = args.Concat(new object[] { new PhotonMessageInfo(sender, view) }).ToArray();
            }
            Call(behaviour, method, callArgs);
        }
        if (!found)
        {
            Debug.LogError("PhotonView " + view.viewID + " has no [PunRPC] method " + methodName + ".");
        }
    }

    private static void Send(string message, params object[] args)
    {
        foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            MethodInfo method = behaviour == null ? null : FindMethod(behaviour.GetType(), message);
            if (method != null)
            {
                Call(behaviour, method, method.GetParameters().Length == 0 ? null : args);
            }
        }
    }

    private static MethodInfo FindMethod(Type type, string name)
    {
        MethodInfo method;
        if (!methods.TryGetValue((type, name), out method))
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && method == null; t = t.BaseType)
            {
                method = t.GetMethods(flags).FirstOrDefault(m => m.Name == name);
            }
            methods[(type, name)] = method;
        }
        return method;
    }

    private static void Call(MonoBehaviour target, MethodInfo method, object[] args)
    {
        try
        {
            method.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        catch (Exception e)
        {
            Debug.LogError("Photon: " + method.Name + " on " + target.GetType().Name + " got wrong arguments: " + e.Message);
        }
    }
}

internal class PhotonHandler : MonoBehaviour
{
    private void Update()
    {
        PhotonNetwork.Tick();
    }

    private void OnDestroy()
    {
        PhotonNetwork.Drop();
    }
}
