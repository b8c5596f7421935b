/*
 * Network-side player object that decides where its GameCharacter is created and forwards game
 * commands to it. The Init and Prepare calls run on every machine: inside a Photon room a buffered
 * RPC is routed through the server, and otherwise the RPC method is called directly. Only the
 * owner, or any machine when offline, spawns a character, initializes it and announces readiness;
 * other machines pick up the remote character through GameEventsHub.GameCharacterSpawned. The
 * remaining public methods pass through to Character and do nothing until one is set.
 */
using System;
using Selrolor.WelnoNex.Character;
using UnityEngine;
using UnityEngine.Profiling;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Must be always spawned on the networked part of the game
    /// Stores the character data for each player.
    /// </summary>
    [RequireComponent(typeof(PhotonView))]
    public class GamePlayer : Photon.PunBehaviour, IPunObservable
    {
        /// <summary>
        /// Resource name used both by PhotonNetwork.Instantiate and by Resources.Load, so the
        /// prefab must sit in a Resources folder under this name.
        /// </summary>
        private const string CHARACTER_PREFAB_NAME = "GameCharacter";

        public GameCharacter Character { get; private set; }

        public bool IsMine
        {
            // False when the PhotonView reference is missing, so a player without one counts as
            // not local.
            get { return photonView && photonView.isMine; }
        }

        private bool isPlayerA = false;
        public bool IsPlayerA
        {
            get { return isPlayerA; }
        }

        private bool isAI = false;
        public bool IsAI
        {
            get { return isAI; }
        }

        private bool isMale = true;

        void OnEnable()
        {
            GameEventsHub.GameCharacterSpawned += OnCharacterSpawned;
        }

        void OnDisable()
        {
            GameEventsHub.GameCharacterSpawned -= OnCharacterSpawned;
        }

        void Start()
        {
            GameEventsHub.GamePlayerSpawned(this);
        }

        /// <summary>
        /// Buffered, server-routed RPCs are replayed to clients that join later and also reach the
        /// sender, so every machine runs RpcInit; the assignment above sets the flag on the sender
        /// before the RPC arrives.
        /// </summary>
        public void InitOnBothMachines(bool isPlayerA)
        {
            this.isPlayerA = isPlayerA;
  
            if (PhotonNetwork.inRoom && photonView && photonView.isMine)
            {
                photonView.RPC("RpcInit", PhotonTargets.AllBufferedViaServer, isPlayerA);
            }
            else
            {
                RpcInit(isPlayerA);
            }
        }

        /// <summary>
        /// Unlike InitOnBothMachines, any machine in a room sends this RPC, but RpcPrepareForGame
        /// only acts on the owner's copy.
        /// </summary>
        public void PrepareForGameOnBothMachines(bool isServing, bool isRightServingPosition)
        {
            if (PhotonNetwork.inRoom && photonView)
            {
                photonView.RPC("RpcPrepareForGame", PhotonTargets.AllBufferedViaServer, isServing, isRightServingPosition);
            }
            else
            {
                RpcPrepareForGame(isServing, isRightServingPosition);
            }
        }

        [PunRPC]
        private void RpcInit(bool isPlayerA)
        {
            this.isPlayerA = isPlayerA;

            bool spawnCharacter = ((PhotonNetwork.inRoom && (photonView.isMine))
                                   || !PhotonNetwork.inRoom);
            // Example: player A owned here, or any player offline, is named Player_A_Local; player
            // B owned by another machine is named Player_B_Remote.
            gameObject.name = "Player" + (this.isPlayerA ? "_A" : "_B") + (spawnCharacter ? "_Local" : "_Remote");

            // Only the owning machine spawns; inside a room the networked instantiate creates the
            // copy on the other machines.
            if (spawnCharacter)
            {
                SpawnLocalCharacter();
            }
        }

        [PunRPC]
        private void RpcPrepareForGame(bool isServing, bool isRightServingPosition)
        {
            if ((PhotonNetwork.inRoom && (photonView.isMine))
                || !PhotonNetwork.inRoom)
            {
                if (Character != null)
                {
                    Character.PrepareForGame(isServing, isRightServingPosition);
                }
            }
        }

        public void ToggleReactionState(GameCharacterReactionType reactionType)
        {
            if (Character != null)
            {
                Character.ToggleStateReaction(reactionType);
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {

        }

        public void InitializeCharacterCustomization( WelnoNexProfileBaseData profile)
        {
            if (Character != null)
            {
                Character.InitializeCharacterCustomization(profile);
                Character.InitializeCharacterAnimation(profile.isMale);
            }
        }

        /// <summary>
        /// Inside a room the character is created through Photon so it exists on every client;
        /// offline it is loaded from Resources. It is then parented under this player, given AI
        /// mode if EnableAIMode ran first, and initialized for side A or B, and only after that is
        /// readiness announced.
        /// </summary>
        private void SpawnLocalCharacter()
        {
            GameObject characterGameObject = null;

            if (PhotonNetwork.inRoom)
            {
                characterGameObject = PhotonNetwork.Instantiate(CHARACTER_PREFAB_NAME, Vector3.zero, Quaternion.identity, 0);
            }
            else
            {
                UnityEngine.Object loadedCharacterPrefab = Resources.Load(CHARACTER_PREFAB_NAME);
                if (loadedCharacterPrefab)
                {
                    characterGameObject = UnityEngine.Object.Instantiate(loadedCharacterPrefab) as GameObject;
                }
            }

            if (characterGameObject)
            {
                characterGameObject.transform.SetParent(transform);
                Character = characterGameObject.GetComponent<GameCharacter>();
                if (Character != null)
                {
                    if (isAI)
                    {
                        Character.EnableAIMode(aiMode);
                    }

                    Character.AfterSpawnInit(isPlayerA);

                    SendReadyMessageOnBothMachines();
                }
            }
        }

        private void SendReadyMessageOnBothMachines()
        {
            if (PhotonNetwork.inRoom && photonView && photonView.isMine)
            {
                photonView.RPC("RpcSendReadyMessage", PhotonTargets.AllBufferedViaServer);
            }
            else
            {
                RpcSendReadyMessage();
            }
        }

        [PunRPC]
        private void RpcSendReadyMessage()
        {
            GameEventsHub.GamePlayerReadyToPlay(this);
        }

        /// <summary>
        /// In Non-PUN game for local player we will have TWO character, local will be ACTUAL GAMEPLAY and second will be a DUMMY CHARACTER (NOT initialized)
        /// this will reference the Main Character with INITIALIZED CUSTOMISE and GAMEPLAY DATA
        /// </summary>
        private void OnCharacterSpawned(GameCharacter character)
        {
            // Runs only for a player not owned here that has no character yet, and only for a
            // character not owned here, so the first such spawn is adopted. Passing false keeps
            // the character's local position and rotation relative to this player.
            if (!IsMine && !character.IsMine && Character == null)
            {
                Character = character;
                Character.transform.SetParent(transform, false);
            }
        }

        private AiMode aiMode;
        /// <summary>
        /// Can be called before or after spawning: the stored mode is applied in
        /// SpawnLocalCharacter or, if the character already exists, right away.
        /// </summary>
        public void EnableAIMode(AiMode aiMode)
        {
            isAI = true;
            this.aiMode = aiMode;
            if (Character)
            {
                Character.EnableAIMode(aiMode);
            }
        }

        public void ReportOpponentPos(Vector3 opponentPos)
        {
            if (Character)
            {
                Character.ReportOpponentPos(opponentPos);
            }
        }

        public void ReportScore(int thisPoints, int opponentPoints)
        {
            if (Character)
            {
                Character.ReportScore(thisPoints, opponentPoints);
            }
        }

        public void EnableOftenMissMode(bool modeEnabled)
        {
            if (Character)
            {
                Character.EnableOftenMissMode(modeEnabled);
            }
        }
    }
}
