/*
 * Runs the flow of one two-player match. It waits until both GamePlayer objects are registered,
 * starts the intro only after both the fee and intro-ready events, and then moves between live
 * play, timed reactions after each point or game, and game over with a scene change. Each frame
 * one machine detects a ball miss and sends the score change as an RPC to every client, or applies
 * it directly when offline, so every machine updates its own copy of the score the same way. If
 * the opponent disconnects, it leaves the room and OnLeftRoom spawns a local player and an AI
 * player to continue. gameState, gameStateTimer, the two player references and the score counters
 * are shared by all handlers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Photon;
using Selrolor.WelnoNex.Tutorial;

namespace Selrolor.WelnoNex
{
    [RequireComponent(typeof(PhotonView))]
    class GameRulesManager : PunBehaviour, IPunObservable
    {
        /// <summary>
        /// Resource name loaded by SpawnLocalAndAiPlayers, which creates both offline players from
        /// it.
        /// </summary>
        const string PLAYER_PREFAB_NAME = "GamePlayer";
        /// <summary>
        /// Seconds the point reaction lasts before play resumes. A key press ends it early by
        /// setting the timer to this value.
        /// </summary>
        const float POINT_REACTION_DURATION = 4;
        /// <summary>
        /// Seconds the end-of-game reaction lasts before the room is left and the result scene
        /// loads.
        /// </summary>
        const float GAME_REACTION_DURATION = 4;

        /// <summary>
        /// Raised each time a point reaction ends, just before play resumes. The empty default
        /// handler lets Update invoke it without a null check.
        /// </summary>
        public static event System.Action AdRequstedEvent = () => { };
        
        /// <summary>
        /// Match flow states. Update acts only in the two reaction states, and the waiting states
        /// decide whether player registration and the start event are accepted.
        /// </summary>
        enum GameState
        {
            None = -1,
            WaitingForPlayersToSpawnAndInitialize,
            WaitingForRoomLeavingToSpawnAI,
            WaitingForPlayersToSpawnAndInitialize_RecoveringAfterDisconnection,
            Gameplay,
            ReactionToPointWin,
            ReactionToGameWin,
            GameOver
        }
        /// <summary>
        /// Stays None until Awake sets the online waiting state or SpawnLocalAndAiPlayers sets the
        /// recovery waiting state.
        /// </summary>
        GameState gameState = GameState.None;

        /// <summary>
        /// Taken from the spawned local player online, or chosen by game mode when spawning against
        /// AI. It decides which initial score goes to side A and whose win sets PlayerHasWon.
        /// </summary>
        bool isLocalPlayerA;
        GamePlayer playerA;
        GamePlayer playerB;
        NetworkedBallManager ballManager;

        /// <summary>
        /// Games and points for each side. Points go back to 0 whenever a game is won. Each machine
        /// keeps its own copy, and all copies change only through RpcApplyScoreChange.
        /// </summary>
        int gamesA;
        int gamesB;
        int pointsA;
        int pointsB;

        /// <summary>
        /// Seconds since the last state change. ToggleGameplayState and RpcApplyScoreChange reset
        /// it.
        /// </summary>
        float gameStateTimer;

        /// <summary>
        /// Optional component. When it is missing, the tutorial checks are skipped and every miss
        /// scores a point.
        /// </summary>
        RGTutorial_EventHook tutorialEventHook;
        /// <summary>
        /// Tutorial progress flags read from player prefs in Start.
        /// </summary>
        bool wasFirstTutorialPartFinishedOnStart;
        bool wasSecondTutorialPartFinishedOnStart;
        bool wasFourthTutorialPartFinishedOnStart;

        /// <summary>
        /// Combined by StartIntroIfNeeded so the intro request is sent once, after both the fee and
        /// intro-ready events arrive.
        /// </summary>
        bool introWasStarted;
        bool isFeeCharged;
        bool isIntroReady;

        void Awake()
        {
            // If the scene has no ball manager, Update skips all miss handling.
            ballManager = FindObjectOfType<NetworkedBallManager>();
            // Online PVP waits for both networked players to spawn. Offline modes stay None until
            // Start spawns the players.
            if(InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.OnlinePVP_JoinOrCreate ||
               InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.OnlinePVP_Create)
            {
                gameState = GameState.WaitingForPlayersToSpawnAndInitialize;
            }
            tutorialEventHook = GetComponent<RGTutorial_EventHook>();
        }

        void Start()
        {
            // In offline play against AI, both players are spawned here instead of through the
            // network.
            if (InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.Offline_VersusAI)
            {
                SpawnLocalAndAiPlayers();
            }
            wasFirstTutorialPartFinishedOnStart = RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted();
            wasSecondTutorialPartFinishedOnStart = RGTutorial_PlayerPrefs.GetIsSecondPartIsCompleted();
            wasFourthTutorialPartFinishedOnStart = RGTutorial_PlayerPrefs.GetIsFirstPartIsCompleted();
            // Tells the tutorial system a session has begun, in tutorial mode only.
            if (InOutGameExchangeLayer.GameMode == InGameMode.Tutorial)
            {
                RGTutorial_StaticTriggersHub.InvokeOnTutorialSessionStarted();
            }
        }

        /// <summary>
        /// Every subscription made here is removed in OnDisable. The hub events are reached through
        /// the type, so a missed removal would keep calling this manager after it is disabled.
        /// </summary>
        void OnEnable()
        {
            GameEventsHub.GamePlayerSpawned += OnGamePlayerSpawned;
            GameEventsHub.GamePlayerReadyToPlay += OnGamePlayerInitialized;
            GameEventsHub.ReadyToCustomize += OnReadyToCustomize;
            GameEventsHub.ReadyToStartTheGame += OnReadyToStartGame;
            GameEventsHub.OnFeeCharged += OnFeeCharged;
            GameEventsHub.IntroIsReadyToBeShown += OnIntroIsReady;
            GameEventsHub.IntroJustFinished += OnIntroFinished;
            GameEventsHub.ScoreRefreshRequest += InvokeScoreRefresh;
            // The tutorial hook is optional, so the listener is added only when it exists.
            if (tutorialEventHook)
            {
                tutorialEventHook.OnStepEnd.AddListener(OnTutorialStepEnd);
            }
        }

        void OnDisable()
        {
            GameEventsHub.GamePlayerSpawned -= OnGamePlayerSpawned;
            GameEventsHub.GamePlayerReadyToPlay -= OnGamePlayerInitialized;
            GameEventsHub.ReadyToCustomize -= OnReadyToCustomize;
            GameEventsHub.ReadyToStartTheGame -= OnReadyToStartGame;
            GameEventsHub.OnFeeCharged -= OnFeeCharged;
            GameEventsHub.IntroIsReadyToBeShown -= OnIntroIsReady;
            GameEventsHub.IntroJustFinished -= OnIntroFinished;
            GameEventsHub.ScoreRefreshRequest -= InvokeScoreRefresh;
            if (tutorialEventHook)
            {
                tutorialEventHook.OnStepEnd.RemoveListener(OnTutorialStepEnd);
            }
        }

        void Update()
        {
            // The timer advances in every state but is read only in the two reaction states below.
            gameStateTimer += Time.deltaTime;
            if (gameState == GameState.ReactionToPointWin)
            {
                // Any key press jumps the timer to the limit, so the point reaction ends on this
                // frame.
                if (Input.anyKeyDown) { gameStateTimer = POINT_REACTION_DURATION; }
                if (gameStateTimer >= POINT_REACTION_DURATION)
                {
                    AdRequstedEvent();

                    // Resumes live play. The serving side is recomputed from the new point total.
                    ToggleGameplayState();
                }
            }
            else if (gameState == GameState.ReactionToGameWin)
            {
                if (Input.anyKeyDown) { gameStateTimer = GAME_REACTION_DURATION; }
                if (gameStateTimer >= GAME_REACTION_DURATION)
                {
                    // GameOver is set first so this branch does not run again on later frames
                    // before the scene finishes loading.
                    gameState = GameState.GameOver;
                    // leave room if connected to the network
                    PhotonNetwork.LeaveRoom();

                    //Go to End Game menu
                    if(InOutGameExchangeLayer.GameMode == InGameMode.Practice){
                        SceneManager.LoadScene((int)RGScenes.OutGamePracticeScene);
                    }else{
                        if (InOutGameExchangeLayer.PlayerHasWon)
                        {
                                                        // Winning saga level 0 in solo mode also marks
                                                        // tutorial part one completed.
                                                        if(InOutGameExchangeLayer.GameMode == InGameMode.SoloMode && InOutGameExchangeLayer.SagaMapLevelIndex == 0){
                                RGTutorial_PlayerPrefs.SetIsFirstPartIsCompleted(true);
                            }
                            ReportSagaProgression_LevelComplete();
                        }
                        else
                        {
                            ReportSagaProgression_LevelFail();
                        }
                        SceneManager.LoadScene((int)RGScenes.OutGameGameOver);
                    }
                }
            }

            if (ballManager)
            {
                // In a room, only one client judges each miss: the master client when
                // IsBallForPlayer(true) holds, the other client otherwise. Offline, this machine
                // always judges. This keeps both machines from scoring the same miss.
                bool isMissDecidedInThisCycle = false;
                if (PhotonNetwork.inRoom == true && ballManager.IsBallForPlayer(true) == PhotonNetwork.isMasterClient)
                {
                    isMissDecidedInThisCycle = true;
                }
                else if (PhotonNetwork.inRoom == false)
                {
                    isMissDecidedInThisCycle = true;
                }

                // The processed flag is set before scoring, so a miss that is still reported on
                // later frames is scored only once.
                if (isMissDecidedInThisCycle == true && ballManager.BallMissType != BallMissType.None && ballManager.IsBallMissProcessedAlready == false)
                {
                    bool isPlayerALastHittingBall = ballManager.IsBallForPlayer(true);
                    ballManager.IsBallMissProcessedAlready = true;

                    bool isPointProcessingActive = true;
                    // During an active tutorial, the miss is marked processed but no point is
                    // scored.
                    if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
                    {
                        isPointProcessingActive = false;
                    }
                    if (isPointProcessingActive)
                    {
                        // By default the point goes to the side the ball is not for. Net and
                        // off-court hits reverse this. Example: the ball is for A and it hits the
                        // net, so the flag starts false and is flipped to true, and A wins the
                        // point.
                        bool isPlayerAWonAPoint = !isPlayerALastHittingBall;
                        if (ballManager.BallMissType == BallMissType.NetHit || ballManager.BallMissType == BallMissType.OffCourtHit)
                        {
                            isPlayerAWonAPoint = !isPlayerAWonAPoint;
                        }

                        CallApplyScoreChangeOnBothMachines(isPlayerAWonAPoint, ballManager.CurrentHitType);
                    }
                }
            }

            // Each frame, both characters are given the other character's current position.
            if (playerA && playerA.Character && playerB && playerB.Character)
            {
                playerA.Character.ReportOpponentPos(playerB.Character.transform.position);
                playerB.Character.ReportOpponentPos(playerA.Character.transform.position);
            }
        }

        /// <summary>
        /// Builds "SagaLevelNo_N", where N is the saga level index plus one, and adds "_Tutorial"
        /// in tutorial mode. For example, index 2 in tutorial mode gives "SagaLevelNo_3_Tutorial".
        /// Other modes get an empty string, and the report methods skip sending in that case.
        /// </summary>
        private string GetAnalyticsKeyForCurrentLevelOrNull()
        {
            string analyticsKey = string.Empty;
            bool isTutorial = InOutGameExchangeLayer.GameMode == InGameMode.Tutorial;
            if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode || isTutorial)
            {
                analyticsKey = string.Format("SagaLevelNo_{0}", InOutGameExchangeLayer.SagaMapLevelIndex + 1);

                if (isTutorial){
                    analyticsKey += "_Tutorial";
                }
            }
            return analyticsKey;
        }

        /// <summary>
        /// Sent from OnIntroFinished, so a level counts as started only once the intro has ended.
        /// </summary>
        private void ReportSagaProgression_LevelStart()
        {
            string analyticsKey = GetAnalyticsKeyForCurrentLevelOrNull();
            if (string.IsNullOrEmpty(analyticsKey) == false)
            {
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Start, "Saga", analyticsKey);
            }
        }

        /// <summary>
        /// Sent from Update on a won match and from OnTutorialStepEnd when a tutorial part ends.
        /// </summary>
        private void ReportSagaProgression_LevelComplete()
        {
            string analyticsKey = GetAnalyticsKeyForCurrentLevelOrNull();
            if (string.IsNullOrEmpty(analyticsKey) == false)
            {
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Saga", analyticsKey);
            }
        }

        /// <summary>
        /// Sent from Update when the match ends without a local win.
        /// </summary>
        private void ReportSagaProgression_LevelFail()
        {
            string analyticsKey = GetAnalyticsKeyForCurrentLevelOrNull();
            if (string.IsNullOrEmpty(analyticsKey) == false)
            {
                GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "Saga", analyticsKey);
            }
        }

        #region PUN
        /// <summary>
        /// Only logs. No recovery is started from here.
        /// </summary>
        public override void OnDisconnectedFromPhoton()
        {
            Debug.LogWarning("GameRulesManager: OnDisconnectedFromPhoton");
        }

        /// <summary>
        /// Acts only when the leave came from an opponent disconnect. Leaves made at game over or
        /// through the back button leave other states, so nothing happens.
        /// </summary>
        public override void OnLeftRoom()
        {
            if (gameState == GameState.WaitingForRoomLeavingToSpawnAI)
            {
                if (ballManager)
                {
                    // Removes the networked ball before the offline players are created.
                    ballManager.DestroyBallOnBothMachines();
                }
                SpawnLocalAndAiPlayers();
            }
        }

        /// <summary>
        /// Clearing both references stops the position updates in Update and lets
        /// OnGamePlayerInitialized register the new offline players. OnLeftRoom then continues with
        /// the AI spawn.
        /// </summary>
        public override void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer)
        {
            Debug.LogWarning("OnPhotonPlayerDisconnected: " + otherPlayer);

            // Set game to AI mode
            gameState = GameState.WaitingForRoomLeavingToSpawnAI;
            playerA = null;
            playerB = null;
            PhotonNetwork.LeaveRoom();
        }

        #endregion PUN

        #region Gameplay state
        /// <summary>
        /// Only the object owned by this client is initialized, and only while waiting for the
        /// first spawn. The master-client flag is passed as the init argument, and the side that
        /// results is stored.
        /// </summary>
        void OnGamePlayerSpawned(GamePlayer player)
        {
            if (gameState == GameState.WaitingForPlayersToSpawnAndInitialize && player.IsMine == true)
            {
                player.InitOnBothMachines(PhotonNetwork.isMasterClient);
                isLocalPlayerA = player.IsPlayerA;
            }
        }

        /// <summary>
        /// Stores the player under its side. Once both sides are set, it asks for the profile
        /// fetch, whose follow-up events lead to customization and to the start of the game. The
        /// per-match counters are reset only in the first waiting state, so the recovery path keeps
        /// the stats gathered so far.
        /// </summary>
        void OnGamePlayerInitialized(GamePlayer player)
        {
            if (player.IsPlayerA)
            {
                playerA = player;
            }
            else
            {
                playerB = player;
            }

            if (playerA && playerB)
            {
                if (gameState == GameState.WaitingForPlayersToSpawnAndInitialize)
                {
                    InOutGameExchangeLayer.PlayerHasWon = false;
                    InOutGameExchangeLayer.AcesNumThisGame = 0;
                    InOutGameExchangeLayer.WinningLobesThisGame = 0;
                    InOutGameExchangeLayer.WinningShortsThisGame = 0;
                    // Requests fetching profile. When it's ready, it will send another event
                    GameEventsHub.ReadyToFetchProfile.Invoke();
                }
                else if (gameState == GameState.WaitingForPlayersToSpawnAndInitialize_RecoveringAfterDisconnection)
                {
                    // Requests fetching profile. When it's ready, it will send another event
                    GameEventsHub.ReadyToFetchProfile.Invoke();
                }
                else
                {
                    // In any other state, such as Gameplay, a registration that finds both sides
                    // already set is only logged.
                    Debug.LogError("Unexpected game state: " + gameState.ToString());
                }
            }
        }

        /// <summary>
        /// The local side gets the user's own profile and the other side gets the opponent profile.
        /// A side that is not registered yet is skipped.
        /// </summary>
        void OnReadyToCustomize()
        {
            if (playerA != null)
            {
                if (IsPlayerALocal())
                {
                    playerA.InitializeCharacterCustomization(UserDataManager.Instance.ProfileManager.UserProfile);
                }
                else
                {
                    playerA.InitializeCharacterCustomization(InOutGameExchangeLayer.OpponentProfile);
                }
            }

            if (playerB != null)
            {
                if (IsPlayerBLocal())
                {
                    playerB.InitializeCharacterCustomization(UserDataManager.Instance.ProfileManager.UserProfile);
                }
                else
                {
                    playerB.InitializeCharacterCustomization(InOutGameExchangeLayer.OpponentProfile);
                }
            }
        }

        /// <summary>
        /// Starts play only when both sides exist and a waiting state is active. Play sets the
        /// Gameplay state, so repeated start events are ignored. Points keep their current values.
        /// </summary>
        void OnReadyToStartGame()
        {
            if (playerA && playerB)
            {
                if (gameState == GameState.WaitingForPlayersToSpawnAndInitialize
                    || gameState == GameState.WaitingForPlayersToSpawnAndInitialize_RecoveringAfterDisconnection)
                {
                    // Initial games are mapped by local side. For example, if the local player is
                    // B and InitialScoreGamesPlayer is 2, then gamesB becomes 2.
                    if (isLocalPlayerA)
                    {
                        gamesA = InOutGameExchangeLayer.InitialScoreGamesPlayer;
                        gamesB = InOutGameExchangeLayer.InitialScoreGamesAI;
                    }
                    else
                    {
                        gamesA = InOutGameExchangeLayer.InitialScoreGamesAI;
                        gamesB = InOutGameExchangeLayer.InitialScoreGamesPlayer;
                    }

                    ToggleGameplayState();
                }
            }
        }

        /// <summary>
        /// Side A serves when the total point count is even. For example, 0-0 gives A, 1-0 gives B
        /// and 2-1 gives B. Points reset after each game, so A serves first in every game.
        /// </summary>
        bool IsPlayerAServing(int ptsA, int ptsB)
        {
            return (ptsA + ptsB) % 2 == 0;
        }

        /// <summary>
        /// Enters live play and prepares both players on every machine. It is called at match start
        /// and after each point reaction.
        /// </summary>
        void ToggleGameplayState()
        {
            gameState = GameState.Gameplay;
            gameStateTimer = 0;
            bool isPlayerAServing = IsPlayerAServing(pointsA, pointsB);
            bool isPlayerBServing = !isPlayerAServing;
            bool isDeuce = (pointsA + pointsB) % 2 == 0;

            // During an active tutorial, neither side is set to serve.
            if (tutorialEventHook && tutorialEventHook.StateInfo != null && tutorialEventHook.StateInfo.IsTutorialActive)
            {
                isPlayerAServing = false;
                isPlayerBServing = false;
            }

            if (playerA != null)
            {
                playerA.PrepareForGameOnBothMachines(isPlayerAServing, isDeuce);
            }
            
            if (playerB != null)
            {
                playerB.PrepareForGameOnBothMachines(isPlayerBServing, isDeuce);
            }

            RGTutorial_StaticTriggersHub.InvokeOnToggleGameplayState();

            // Broadcasts the current score so listeners match it when play resumes.
            GameEventsHub.OnScoreChanged.Invoke(gamesA, gamesB, pointsA, pointsB);
        }

        /// <summary>
        /// Online, the RPC goes through the server to every client, including the sender, so each
        /// machine applies the same change. Offline, the change is applied directly.
        /// </summary>
        void CallApplyScoreChangeOnBothMachines(bool isPlayerAWonAPoint, BallHitType originalHitType)
        {
            if (PhotonNetwork.inRoom && photonView)
            {
                photonView.RPC("RpcApplyScoreChange", PhotonTargets.AllViaServer, isPlayerAWonAPoint, originalHitType);
            }
            else
            {
                RpcApplyScoreChange(isPlayerAWonAPoint, originalHitType);
            }
        }

        /// <summary>
        /// Applies one point on this machine. The serving side is taken from the score before the
        /// point is added, so the ace check uses the side that actually served.
        /// </summary>
        [PunRPC]
        void RpcApplyScoreChange(bool isPlayerAWonAPoint, BallHitType originalHitType)
        {
            bool isPlayerBWonAPoint = !isPlayerAWonAPoint;
            bool isPlayerAServed = IsPlayerAServing(pointsA, pointsB);
            bool isPlayerBServed = !isPlayerAServed;

            int ptsABefore = pointsA;
            int ptsBBefore = pointsB;
            int gamesABefore = gamesA;
            int gamesBBefore = gamesB;

            if (isPlayerAWonAPoint)
            {
                pointsA += 1;
            }
            else
            {
                pointsB += 1;
            }

            // A game needs at least 4 points and a lead of 2. For example, 4-2 wins a game. 4-3
            // does not, and A must go on to 5-3.
            if (pointsA >= 4 && pointsA > pointsB + 1)
            {
                gamesA += 1;
                pointsA = 0;
                pointsB = 0;
            }

            // Only one of the two game checks can succeed, because the first one resets both point
            // counts to 0.
            if (pointsB >= 4 && pointsB > pointsA + 1)
            {
                gamesB += 1;
                pointsA = 0;
                pointsB = 0;
            }

            // This machine's side is A if A is local, otherwise B.
            bool isLocalPlayerServed = false;
            if (playerA && IsPlayerALocal())
            {
                isLocalPlayerServed = isPlayerAServed;
            }
            else
            {
                isLocalPlayerServed = isPlayerBServed;
            }

            bool isLocalPlayerWonAPoint = false;
            if ((IsPlayerALocal() && isPlayerAWonAPoint) || (IsPlayerBLocal() && isPlayerBWonAPoint))
            {
                isLocalPlayerWonAPoint = true;
            }

            // The local ace count rises only when the local side served, won the point, and the
            // point's original hit was a Serve.
            if (isLocalPlayerServed && isLocalPlayerWonAPoint && originalHitType == BallHitType.Serve)
            {
                InOutGameExchangeLayer.AcesNumThisGame += 1;
            }

            // Winning lobs and drops count only points won by the local side.
            if (isLocalPlayerWonAPoint && originalHitType == BallHitType.Lob)
            {
                InOutGameExchangeLayer.WinningLobesThisGame += 1;
            }

            if (isLocalPlayerWonAPoint && originalHitType == BallHitType.Drop)
            {
                InOutGameExchangeLayer.WinningShortsThisGame += 1;
            }

            GameEventsHub.OnScoreChanged.Invoke(gamesA, gamesB, pointsA, pointsB);


            // Combined score passed to the players as games × 4 + points, so 1 game and 2 points
            // gives 6. Each player gets its own score first.
            int rgScoreA = gamesA * 4 + pointsA;
            int rgScoreB = gamesB * 4 + pointsB;

            if (playerA)
            {
                playerA.ReportScore(rgScoreA, rgScoreB);
            }

            if (playerB)
            {
                playerB.ReportScore(rgScoreB, rgScoreA);
            }

            playerA.EnableOftenMissMode(false);
            playerB.EnableOftenMissMode(false);

            if (originalHitType == BallHitType.Serve)
            {
                GameEventsHub.AcePerformed.Invoke();
            }

            // The match is won once a side's games reach GamesNeededToWin. At match end only one
            // DeltaScore is sent, with the second flag set. Otherwise each side may get a game
            // event or a point event.
            bool isPlayerAWonAGame = gamesA >= InOutGameExchangeLayer.GamesNeededToWin;
            bool isPlayerBWonAGame = gamesB >= InOutGameExchangeLayer.GamesNeededToWin;
            if (isPlayerAWonAGame)
            {
                GameEventsHub.DeltaScore.Invoke(IsPlayerALocal(), true, false, false);
            }
            else if (isPlayerBWonAGame)
            {
                GameEventsHub.DeltaScore.Invoke(IsPlayerBLocal(), true, false, false);
            }
            else
            {
                // When a point wins a game the points reset to 0, so games are checked first.
                // Otherwise the point check would miss that point.
                if (gamesA > gamesABefore)
                {
                    GameEventsHub.DeltaScore.Invoke(IsPlayerALocal(), false, true, false);
                }
                else if (pointsA > ptsABefore)
                {
                    GameEventsHub.DeltaScore.Invoke(IsPlayerALocal(), false, false, true);
                }

                if (gamesB > gamesBBefore)
                {
                    GameEventsHub.DeltaScore.Invoke(IsPlayerBLocal(), false, true, false);
                }
                else if (pointsB > ptsBBefore)
                {
                    GameEventsHub.DeltaScore.Invoke(IsPlayerBLocal(), false, false, true);
                }
            }

            // PlayerHasWon is written after every point, so it stays false until the local side
            // reaches the needed number of games.
            if (isLocalPlayerA)
            {
                InOutGameExchangeLayer.PlayerHasWon = isPlayerAWonAGame;
            }
            else
            {
                InOutGameExchangeLayer.PlayerHasWon = isPlayerBWonAGame;
            }

            if (isPlayerAWonAGame || isPlayerBWonAGame)
            {
                Debug.Log("Local player won: " + InOutGameExchangeLayer.PlayerHasWon.ToString());
                if (InOutGameExchangeLayer.PlayerHasWon) {
                    GameEventsHub.OnGameWin.Invoke();
                } else {
                    GameEventsHub.OnGameLose.Invoke();
                }

                // Update ends the match once GAME_REACTION_DURATION has passed in this state.
                gameState = GameState.ReactionToGameWin;
                gameStateTimer = 0;
                if (playerA)
                {
                    // The side that won this point is the side that just won the match.
                    playerA.ToggleReactionState(isPlayerAWonAPoint ? Character.GameCharacterReactionType.GameWin : Character.GameCharacterReactionType.GameLose);
                }
                if (playerB)
                {
                    playerB.ToggleReactionState(isPlayerAWonAPoint ? Character.GameCharacterReactionType.GameLose : Character.GameCharacterReactionType.GameWin);
                }
            }
            else
            {
                // Update calls ToggleGameplayState once POINT_REACTION_DURATION has passed in this
                // state.
                gameState = GameState.ReactionToPointWin;
                gameStateTimer = 0;
                if (playerA)
                {
                    playerA.ToggleReactionState(isPlayerAWonAPoint ? Character.GameCharacterReactionType.PointWin : Character.GameCharacterReactionType.PointLose);
                }
                if (playerB)
                {
                    playerB.ToggleReactionState(isPlayerAWonAPoint ? Character.GameCharacterReactionType.PointLose : Character.GameCharacterReactionType.PointWin);
                }

                // The local win or loss events depend on whether the point winner is the local
                // side.
                if (isPlayerAWonAPoint ? IsPlayerALocal() : IsPlayerBLocal())
                {
                    GameEventsHub.OnPointWin.Invoke();
                }
                else
                {
                    GameEventsHub.OnPointLose.Invoke();
                }
            }
        }

        /// <summary>
        /// Against AI, the local side is the one not controlled by AI. Online, it is the one owned
        /// by this client. playerA must already be set.
        /// </summary>
        bool IsPlayerALocal()
        {
            if (InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.Offline_VersusAI)
            {
                return !playerA.IsAI;
            }

            return playerA.IsMine;
        }

        bool IsPlayerBLocal()
        {
            if (InOutGameExchangeLayer.MatchmakingMode == InGameMatchmakingMode.Offline_VersusAI)
            {
                return !playerB.IsAI;
            }

            return playerB.IsMine;
        }
        
        #endregion Gameplay state

        #region PUN Implements
        /// <summary>
        /// Left empty. All match state is kept in step through RpcApplyScoreChange instead.
        /// </summary>
        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {

        }
        #endregion

        /// <summary>
        /// Spawns the local player and an AI player, both at Start against AI and after an opponent
        /// disconnect. The recovery state lets OnGamePlayerInitialized and OnReadyToStartGame
        /// accept the new players.
        /// </summary>
        private void SpawnLocalAndAiPlayers()
        {
            gameState = GameState.WaitingForPlayersToSpawnAndInitialize_RecoveringAfterDisconnection;

            // Solo mode picks the side from the requested mode. Tutorial mode always uses side B.
            // In any other mode the current isLocalPlayerA is kept, for example the side from the
            // online match.
            if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
            {
                switch (InOutGameExchangeLayer.soloModeRequestedPlayerMode)
                {
                    case RequestedPlayerMode.Random:
                        isLocalPlayerA = UnityEngine.Random.Range(0, 2) == 0;
                        break;
                    case RequestedPlayerMode.LocalPlayerIsA:
                        isLocalPlayerA = true;
                        break;
                    case RequestedPlayerMode.LocalPlayerIsB:
                        isLocalPlayerA = false;
                        break;
                    default:
                        Debug.LogError("Unknown soloModeRequestedPlayerMode: " + InOutGameExchangeLayer.soloModeRequestedPlayerMode);
                        break;
                }
            }

            if (InOutGameExchangeLayer.GameMode == InGameMode.Tutorial)
            {
                isLocalPlayerA = false;
            }

            InOutGameExchangeLayer.IsLocalPlayerA = isLocalPlayerA;

            GamePlayer playerPrefab = (GamePlayer)Resources.Load(PLAYER_PREFAB_NAME, typeof(GamePlayer));
            if (playerPrefab)
            {
                // The first instance is the local player. The second becomes the AI on the other
                // side.
                GamePlayer player01 = Instantiate(playerPrefab);
                GamePlayer player02 = Instantiate(playerPrefab);
                if (player01)
                {
                    player01.InitOnBothMachines(isLocalPlayerA);
                }
                if (player02)
                {
                    int gamesWon = 0;
                    int gamesLost = 0;

                    // Counts the true entries in LatestGamesResults, so the order of the loop does
                    // not change the result. Without a profile every value keeps its default,
                    // which counts as a newcomer.
                    int numberTrueInGamesResult = 0;
                    AiMode aiModeLastGame = AiMode.None;
                    bool didLastGameWon = false;
                    if (UserDataManager.Instance != null && UserDataManager.Instance.ProfileManager != null && UserDataManager.Instance.ProfileManager.UserProfile != null)
                    {
                        gamesWon = (int)UserDataManager.Instance.ProfileManager.UserProfile.GamesWon;
                        gamesLost = (int)UserDataManager.Instance.ProfileManager.UserProfile.GamesLost;
                        aiModeLastGame = (AiMode)UserDataManager.Instance.ProfileManager.UserProfile.LastGameAiMode;
                        didLastGameWon = UserDataManager.Instance.ProfileManager.UserProfile.LastGameWon;

                        if (UserDataManager.Instance.ProfileManager.UserProfile.LatestGamesResults != null)
                        {
                            for (int i = UserDataManager.Instance.ProfileManager.UserProfile.LatestGamesResults.Count - 1; i >= 0; i--)
                            {
                                if ((bool)UserDataManager.Instance.ProfileManager.UserProfile.LatestGamesResults[i])
                                {
                                    numberTrueInGamesResult++;
                                }
                            }
                        }
                    }

                    bool isNewcomer = (gamesWon == 0
                                        && gamesLost == 0);
                    int gamesPlayed = gamesWon + gamesLost;

                    bool isTutorialInProcedure = false;

                    RGTutorial_PlayerPrefs.RefreshCachedValues();

                    // Solo mode uses its configured AI mode. Other modes ask AiModeDetector,
                    // passing profile statistics and a tutorial flag that is always false here.
                    AiMode detectedAiMode = AiMode.None;
                    if (InOutGameExchangeLayer.GameMode == InGameMode.SoloMode)
                    {
                        detectedAiMode = InOutGameExchangeLayer.SoloMode_AI;
                    }
                    else
                    {
                        AiModeDetector detector = new AiModeDetector();
                        AiModeDetectorInput detectorInput = new AiModeDetectorInput(isTutorialInProcedure,
                                                                                    isNewcomer,
                                                                                    InOutGameExchangeLayer.MatchmakingStadiumId,
                                                                                    numberTrueInGamesResult,
                                                                                    gamesPlayed,
                                                                                    aiModeLastGame,
                                                                                    didLastGameWon);
                        detectedAiMode = detector.Detect(detectorInput);
                    }
                    // The chosen mode is stored for other scenes and then applied to the AI
                    // player.
                    InOutGameExchangeLayer.UsedAiMode = detectedAiMode;
                    player02.EnableAIMode(detectedAiMode);
                    player02.InitOnBothMachines(!isLocalPlayerA);
                }
            }
        }

        /// <summary>
        /// Three tutorial steps end a tutorial part. Each one marks the part done in the profile,
        /// clears TutorialMode, and records saga progress. The first two also unlock an
        /// achievement.
        /// </summary>
        private void OnTutorialStepEnd(RGTutorial_StepId stepId)
        {
            bool wasTutorialPartFinished = false;
            if (stepId == RGTutorial_StepId.FirstPartFinished_Info)
            {
                wasTutorialPartFinished = true;
                UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartOne = true;
                UserDataManager.Instance.AchievementManager.UnlockAchievement(WelnoNexAchievementTypes.CompleteTutorialOne);
                InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.None;
            }
            else if (stepId == RGTutorial_StepId.SecondPartFinished_Info)
            {
                wasTutorialPartFinished = true;
                UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartTwo = true;
                UserDataManager.Instance.AchievementManager.UnlockAchievement(WelnoNexAchievementTypes.CompleteTutorialTwo);
                InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.None;
            }
            else if (stepId == RGTutorial_StepId.AfterLobs_Info)
            {
                wasTutorialPartFinished = true;
                UserDataManager.Instance.ProfileManager.UserProfile.FinishedTutorialPartFour = true;
                InOutGameExchangeLayer.TutorialMode = InGameTutorialMode.None;
            }

            if (wasTutorialPartFinished)
            {
                // Writes 400 into the current saga level slot, or appends it when the index equals
                // Count. For example, with Count 3, index 3 appends and index 5 only logs an
                // error. The list is assigned back to the profile property after it changes.
                System.Collections.IList read = UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress;
                if(InOutGameExchangeLayer.SagaMapLevelIndex < read.Count){
                    read[InOutGameExchangeLayer.SagaMapLevelIndex] = 400;
                    UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress = read;
                }else if(read.Count == InOutGameExchangeLayer.SagaMapLevelIndex){
                    read.Add(400);
                    UserDataManager.Instance.ProfileManager.UserProfile.SagaMapLevelProgress = read;
                }else{
                    Debug.LogErrorFormat("Illegal saga level, there's no state recorded for some level previous to {0}", InOutGameExchangeLayer.SagaMapLevelIndex);
                }

                // Solo and tutorial games report completion and return to the saga map at once.
                if(InOutGameExchangeLayer.GameMode == InGameMode.SoloMode || InOutGameExchangeLayer.GameMode == InGameMode.Tutorial){
                    ReportSagaProgression_LevelComplete();
                    SceneManager.LoadScene((int)RGScenes.OutGameSagaMapScene);
                }
            }
        }

        /// <summary>
        /// The fee event and the intro-ready event can arrive in either order, and both lead to the
        /// same check.
        /// </summary>
        void OnFeeCharged()
        {
            isFeeCharged = true;
            StartIntroIfNeeded();
        }

        void OnIntroIsReady()
        {
            isIntroReady = true;
            StartIntroIfNeeded();
        }

        /// <summary>
        /// Reports the level start and raises ReadyToStartTheGame, which OnReadyToStartGame in this
        /// class also handles.
        /// </summary>
        void OnIntroFinished()
        {
            ReportSagaProgression_LevelStart();
            GameEventsHub.ReadyToStartTheGame.Invoke();
        }
        
        /// <summary>
        /// Answers a refresh request with the current score and changes nothing.
        /// </summary>
        void InvokeScoreRefresh()
        {
            GameEventsHub.OnScoreRefresh.Invoke(gamesA, gamesB, pointsA, pointsB);
        }

        /// <summary>
        /// The intro is requested only after both events have arrived, and only once.
        /// </summary>
        void StartIntroIfNeeded()
        {
            if (!isFeeCharged) { return; }
            if (!isIntroReady) { return; }
            if (introWasStarted) { return; }

            introWasStarted = true;
            GameEventsHub.ShowIntroRequest.Invoke();
        }
    }
}
