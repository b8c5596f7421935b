/*
 * Static delegates and UnityEvents let systems raise and observe game events without holding
 * references to each other. Each Action starts as an empty delegate, so callers can invoke it
 * directly, as GameCharacterServing does with ServingCountdown, even when nothing is subscribed.
 * Because the fields are static, subscriptions last until they are removed, which is why
 * subscribers such as GamePlayer pair += in OnEnable with -= in OnDisable.
 */
using System;
using Selrolor.WelnoNex.Character;
using UnityEngine;
using UnityEngine.Events;

using Selrolor.WelnoNex.Model.SecondaryObjectives;
using Selrolor.WelnoNex.Model;
using UMP;
using PlayerMovementMode = NetworkedTransform.PlayerMovementMode;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// CLIENT & SERVER SIDE
    /// Hub with events to be used by all other systems.
    /// </summary>
    class GameEventsHub
    {
        #region Character / Game states
        public static Action JoinedMultiplayerRoom = delegate { };

        /// <summary>
        /// Raised by GamePlayer.Start with the new player.
        /// </summary>
        public static Action<GamePlayer> GamePlayerSpawned = delegate { };
        /// <summary>
        /// Raised by GamePlayer.RpcSendReadyMessage after the owning machine has spawned and
        /// initialized the character.
        /// </summary>
        public static Action<GamePlayer> GamePlayerReadyToPlay = delegate { };
        /// <summary>
        /// GamePlayer listens to this to adopt characters owned by another machine.
        /// </summary>
        public static Action<GameCharacter> GameCharacterSpawned = delegate { };
        public static Action<GameCharacter> GameCharacterDestroyed = delegate { };

        #endregion

        #region Game progression


   
        public static Action OnCourtLoaded = delegate { };


        public static Action ReadyToFetchProfile = delegate { };
        public static Action ReadyToCustomize = delegate { };
        public static Action ChargeFeeRequest = delegate { };
        public static Action OnFeeCharged = delegate { };

        public static Action ShowIntroRequest = delegate { };
        public static Action IntroIsReadyToBeShown = delegate { };
        public static Action IntroJustFinished = delegate { };
        
        public static Action ReadyToStartTheGame = delegate { };

        public static Action<int, int, int, int> OnScoreChanged = delegate { };
        
        public static Action<bool, bool, bool, bool> DeltaScore = delegate { };

        public static Action ScoreRefreshRequest = delegate { };
        /// <summary>
        /// Invokes when resume, or network reveals that the game is in a different pose at the moment
        /// </summary>
        public static Action<int, int, int, int> OnScoreRefresh = delegate { };
        #endregion

        #region Player GamePlay Reactions
        /// <summary>
        /// Raised by GameCharacterServing with 3, 2 and 1 as a human's serve timeout approaches.
        /// </summary>
        public static Action<int> ServingCountdown = delegate { };

        public static Action<float, bool> LocalCharacterHit = delegate { };

        public static Action OffCourtGroundHit = delegate { };
        public static Action BallGroundHit = delegate { };
        public static Action AcePerformed = delegate { };

        public static Action LocalBallHitTooEarly = delegate { };
        public static Action LocalBallHitTooLate = delegate { };

        public static Action OnPointWin = delegate { };   //YOU
        public static Action OnPointLose = delegate { };  //AI 

        public static Action OnGameWin = delegate { };
        public static Action OnGameLose = delegate { };

        /// <summary>
        /// UnityEvents are created instances rather than empty delegates; listeners attach with
        /// AddListener and raisers call Invoke.
        /// </summary>
        public static UnityEvent LocalPlayerServes = new UnityEvent();
        public static UnityEvent LocalPlayerFinsihedServing = new UnityEvent();

        public static Action OnTutorialJoystickPrepareTime = delegate { };
        public static Action<float> OnTutorialJoystickHoldTime = delegate { };
        public static Action OnTutorialJoystickReleaseTime = delegate { };
        public static Action OnTutorialJoystickHideTime = delegate { };

        public static Action<Vector3, Vector3> PlayerReachedTutorialBall = delegate { };
        /// <summary>
        /// Raised with the joystick's raw x while a human aims a serve.
        /// </summary>
        public static Action<float> OnPlayerAimChanged = delegate { };
        public static Action<Vector3> BallHitTutorialZone = delegate { };
        public static UnityEvent OnTutorialRequestsResume = new UnityEvent();
        public static UnityEvent OnTutorialRequestsPause = new UnityEvent();

        //slow go mo
        public static Action ReactionCameraOn = delegate { };
        public static Action ReactionCameraOff = delegate { };
        public static Action<float, float> ReturnAidShow = delegate { };
        public static Action ReturnAidHide = delegate { };
        public static Action<int, float> ComboStreak = delegate { };
        #endregion
    }
}
