// Stand-in for Photon PUN (multiplayer): players, rooms and their options, kept by the in-process lobby.
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;

public class PhotonPlayer
{
    public PhotonPlayer(int id, string name)
    {
        ID = id;
        NickName = name;
    }

    public int ID { get; internal set; }

    public string NickName { get; set; }

    public Hashtable customProperties { get; } = new Hashtable();

    internal int lastViewSubId;

    /// <summary>
    /// Changes stay local in this stub, while PUN also sends them to the room so that other clients
    /// see them.
    /// </summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (propertiesToSet == null)
        {
            return;
        }
        foreach (KeyValuePair<object, object> pair in propertiesToSet)
        {
            if (pair.Value == null)
            {
                customProperties.Remove(pair.Key);
            }
            else
            {
                customProperties[pair.Key] = pair.Value;
            }
        }
    }

    public override string ToString()
    {
        return "#" + ID.ToString("00") + " '" + NickName + "'";
    }
}

public class RoomOptions
{
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;
}

public class TypedLobby
{
}

/// <summary>
/// This stub handles joining, matching and the master client in process, while in PUN the Photon
/// server gives actor numbers, picks the master client and matches rooms.
/// </summary>
public class Room
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal readonly string[] lobbyKeys;
    internal int masterId;
    internal int nextActorId = 1;

    internal Room(string name, RoomOptions options)
    {
        Name = name;
        MaxPlayers = options.MaxPlayers;
        lobbyKeys = options.CustomRoomPropertiesForLobby ?? new string[0];
        if (options.CustomRoomProperties != null)
        {
            foreach (KeyValuePair<object, object> pair in options.CustomRoomProperties)
            {
                CustomProperties[pair.Key] = pair.Value;
            }
        }
    }

    public string Name { get; }

    public byte MaxPlayers { get; }

    public Hashtable CustomProperties { get; } = new Hashtable();

    public int PlayerCount
    {
        get { return players.Count; }
    }

    internal void Add(PhotonPlayer player)
    {
        player.ID = nextActorId++;
        player.lastViewSubId = 0;
        players.Add(player);
        if (masterId == 0)
        {
            masterId = player.ID;
        }
    }

    internal void Remove(PhotonPlayer player)
    {
        players.Remove(player);
        if (masterId == player.ID)
        {
            masterId = players.Count > 0 ? players.Min(p => p.ID) : 0;
        }
    }

    internal bool Fits(Hashtable expected, byte expectedMaxPlayers)
    {
        if ((MaxPlayers > 0 && players.Count >= MaxPlayers) || (expectedMaxPlayers > 0 && MaxPlayers != expectedMaxPlayers))
        {
            return false;
        }
        if (expected != null)
        {
            foreach (KeyValuePair<object, object> pair in expected)
            {
                if (!lobbyKeys.Contains(pair.Key as string) || !Equals(CustomProperties[pair.Key], pair.Value))
                {
                    return false;
                }
            }
        }
        return true;
    }
}

public enum PhotonTargets
{
    Others,
    AllViaServer,
    AllBufferedViaServer
}

public enum DisconnectCause
{
    Exception,
    DisconnectByServerTimeout
}

public enum PhotonLogLevel
{
    ErrorsOnly,
    Informational,
    Full
}
