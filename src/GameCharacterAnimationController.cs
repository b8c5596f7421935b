/*
 * Turns gameplay requests into Animator parameters for a character that may be networked with
 * Photon. Callers pick a state through the Set methods; each stores it in currentAnimState, and
 * UpdateAnimatorTriggers rewrites every state bool, fires celebration triggers or scrubs a
 * preparation clip. In a room, only the owning client's Set calls take effect.
 * OnPhotonSerializeView streams the state, target inertia and preparation progress to other
 * copies, which apply them the same way. AfterSpawnInit must choose the male or female animator
 * first, and tutorial pause and resume events freeze and unfreeze it.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.WelnoNex
{
    public class GameCharacterAnimationController : Photon.PunBehaviour, IPunObservable
    {
        /// <summary>
        /// Each state maps to one animator parameter in UpdateAnimatorTriggers, with two kinds of
        /// exception. The two Prep states play a clip directly, and the four celebrations fire
        /// triggers.
        /// </summary>
        private enum Anim
        {
            Idle,
            Movement,
            CelebrationPointWin,
            CelebrationPointLose,
            CelebrationGameWin,
            CelebrationGameLose,
            ForehandRegularHit,
            ForehandRegularHitPrep,
            BackhandRegularHit,
            BackhandRegularHitPrep,
            Service,
            ForehandVolley,
            BackhandVolley,
            BackhandShortHit,
            ForehandShortHit,
            BackhandLobHit,
            ForehandLobHit,
            ForehandSmash,
            ServeIdle,
        }

        /// <summary>
        /// Parameter names are hashed once so every animator call uses the integer id instead of
        /// the string.
        /// </summary>
        private static readonly int IS_IDLE_STATE = Animator.StringToHash("IsIdleState");
        private static readonly int IS_MOVEMENT = Animator.StringToHash("IsMovementState");
        private static readonly int IS_SERVE_STATE = Animator.StringToHash("IsServeState");
        private static readonly int IS_POINT_CELEBRATION_WIN = Animator.StringToHash("IsPointCelebrationWinState");
        private static readonly int IS_POINT_CELEBRATION_LOSE = Animator.StringToHash("IsPointCelebrationLoseState");
        private static readonly int IS_GAME_CELEBRATION_WIN = Animator.StringToHash("IsGameCelebrationWinState");
        private static readonly int IS_GAME_CELEBRATION_LOSE = Animator.StringToHash("IsGameCelebrationLoseState");
        private static readonly int IS_FOREHAND_REGULAR_HIT = Animator.StringToHash("IsForehandRegularHitState");
        private static readonly int IS_BACKHAND_REGULAR_HIT = Animator.StringToHash("IsBackhandRegularHitState");
        /// <summary>
        /// These two are animator state names passed to Animator.Play, not parameters.
        /// </summary>
        private static readonly int FOREHAND_REGULAR_HIT_PREP_HASH = Animator.StringToHash("ForehandRegularHitPreparation");
        private static readonly int BACKHAND_REGULAR_HIT_PREP_HASH = Animator.StringToHash("BackhandRegularHitPreparation");
        private static readonly int IS_FOREHAND_VOLLEY_HIT = Animator.StringToHash("IsForehandVolleyState");
        private static readonly int IS_BACKHAND_VOLLEY_HIT = Animator.StringToHash("IsBackhandVolleyState");
        private static readonly int IS_FOREHAND_LOB_HIT = Animator.StringToHash("IsForehandLobHit");
        private static readonly int IS_FOREHAND_SHORT_HIT = Animator.StringToHash("IsForehandShortHit");
        private static readonly int IS_BACKHAND_LOB_HIT = Animator.StringToHash("IsBackhandLobHit");
        private static readonly int IS_BACKHAND_SHORT_HIT = Animator.StringToHash("IsBackhandShortHit");
        private static readonly int IS_FOREHAND_SMASH_HIT = Animator.StringToHash("IsForehandSmashHit");
        private static readonly int IS_SERVE_IDLE = Animator.StringToHash("IsServeIdleState");
        private static readonly int KEY_DIR_X = Animator.StringToHash("MovementInertiaX");
        private static readonly int KEY_DIR_Z = Animator.StringToHash("MovementInertiaZ");
        private static readonly int RANDOM_INTEGER = Animator.StringToHash("RandomInteger");

        /// <summary>
        /// Fraction of the remaining gap closed per second in Update. At 60 frames per second each
        /// frame closes about half of it (32 × 0.0167 ≈ 0.53).
        /// </summary>
        private const float INTERTIA_SMOOTHING_SPEED = 32f;

        [SerializeField]
        private Animator maleCharacterAnimator;

        [SerializeField]
        private Animator femaleCharacterAnimator;

        /// <summary>
        /// Stays null until AfterSpawnInit picks one of the two serialized animators. Every
        /// animator write is guarded, so calls made before then change only the fields.
        /// </summary>
        private Animator characterAnimator;

        /// <summary>
        /// Normalized time passed to Animator.Play for the preparation states; it is also streamed
        /// to remote copies.
        /// </summary>
        private float preparationProgress;

        /// <summary>
        /// Starts as Movement. This is the value sent over the network and the one
        /// UpdateAnimatorTriggers turns into parameters.
        /// </summary>
        private Anim currentAnimState = Anim.Movement;

        /// <summary>
        /// Target inertia set by SetMovement or received from the owner; the animator only ever
        /// sees smoothedMovementInertia.
        /// </summary>
        private Vector3 movementIntertia = Vector3.zero;

        private Vector3 smoothedMovementInertia = Vector3.zero;

        private bool isMale = true;

        /// <summary>
        /// Set by the tutorial pause events; while it is set, Update stops smoothing the inertia.
        /// </summary>
        private bool isPaused = false;

        /// <summary>
        /// Pausing freezes the animator with speed 0 and stops the inertia smoothing; resume
        /// restores speed 1.
        /// </summary>
        private void OnTutorialRequestsPauseReaction()
        {
            isPaused = true;
            if (characterAnimator)
            {
                characterAnimator.speed = 0f;
            }
        }
        private void OnTutorialRequestsResumeReaction()
        {
            isPaused = false;
            if (characterAnimator)
            {
                characterAnimator.speed = 1f;
            }
        }

        /// <summary>
        /// Only the animator matching the gender flag is chosen and activated; the other is left as
        /// it is. Call this before any Set method, or those calls change state without touching an
        /// animator.
        /// </summary>
        public void AfterSpawnInit(bool isMale)
        {
            this.isMale = isMale;

            characterAnimator = this.isMale ? maleCharacterAnimator : femaleCharacterAnimator;
            if (characterAnimator)
            {
                characterAnimator.gameObject.SetActive(true);
            }
        }

        private void Awake()
        {
        }

        private void OnEnable()
        {
            // Subscribed in OnEnable and removed in OnDisable, so a disabled or destroyed
            // controller is not called by the hub.
            GameEventsHub.OnTutorialRequestsPause.AddListener(OnTutorialRequestsPauseReaction);
            GameEventsHub.OnTutorialRequestsResume.AddListener(OnTutorialRequestsResumeReaction);
        }

        private void OnDisable()
        {
            GameEventsHub.OnTutorialRequestsPause.RemoveListener(OnTutorialRequestsPauseReaction);
            GameEventsHub.OnTutorialRequestsResume.RemoveListener(OnTutorialRequestsResumeReaction);
        }
        
        private void Update()
        {
            if(isPaused)
                return;
            
            // Each frame the smoothed value moves toward the target by INTERTIA_SMOOTHING_SPEED ×
            // deltaTime of the gap. It reaches the animator only when UpdateAnimatorTriggers runs.
            smoothedMovementInertia +=
                (movementIntertia - smoothedMovementInertia) * INTERTIA_SMOOTHING_SPEED * Time.deltaTime;
        }

        public void SetMovement(Vector3 inertia)
        {
            // In a room, only the owning client drives its animation, and remote copies take their
            // state from OnPhotonSerializeView. Outside a room every call applies.
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            // The animator receives the smoothed inertia, which has not yet moved toward this new
            // value, so the blend catches up over later calls.
            currentAnimState = Anim.Movement;
            movementIntertia = inertia;
            UpdateAnimatorTriggers();
        }

        public void SetIdle()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.Idle;
            UpdateAnimatorTriggers();
        }

        public void SetPointCelebrationWin()
        {
            // Repeated calls while already in this celebration return early, so the trigger does
            // not fire again and the variant number is not re-rolled.
            if (currentAnimState == Anim.CelebrationPointWin)
                return;

            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.CelebrationPointWin;
            UpdateAnimatorTriggers();
        }

        public void SetPointCelebrationLose()
        {
            if (currentAnimState == Anim.CelebrationPointLose)
                return;

            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.CelebrationPointLose;
            UpdateAnimatorTriggers();
        }

        public void SetGameCelebrationWin()
        {
            if (currentAnimState == Anim.CelebrationGameWin)
                return;

            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.CelebrationGameWin;
            UpdateAnimatorTriggers();
        }

        public void SetGameCelebrationLose()
        {
            if (currentAnimState == Anim.CelebrationGameLose)
                return;

            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.CelebrationGameLose;
            UpdateAnimatorTriggers();
        }

        public void SetRegularForehandHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.ForehandRegularHit;
            UpdateAnimatorTriggers();
        }

        public void SetRegularBackhandHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.BackhandRegularHit;
            UpdateAnimatorTriggers();
        }

        public void SetLobForehandHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.ForehandLobHit;
            UpdateAnimatorTriggers();
        }

        public void SetLobBackhandHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.BackhandLobHit;
            UpdateAnimatorTriggers();
        }

        public void SetShortForehandHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.ForehandShortHit;
            UpdateAnimatorTriggers();
        }

        public void SetShortBackhandHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.BackhandShortHit;
            UpdateAnimatorTriggers();
        }

        public void SetForehandVolleyHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.ForehandVolley;
            UpdateAnimatorTriggers();
        }

        public void SetBackhandVolleyHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.BackhandVolley;
            UpdateAnimatorTriggers();
        }

        public void SetSmashForehandHit()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.ForehandSmash;
            UpdateAnimatorTriggers();
        }
        
        public void SetServeIdle()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.ServeIdle;
            UpdateAnimatorTriggers();
        }

        /// <summary>
        /// Each call plays the preparation clip at the given normalized time and freezes it there,
        /// so rising progress values step the pose forward. For example, 0.5 holds the pose halfway
        /// through the clip.
        /// </summary>
        public void SetRegularForehandPreparationHit(float progress)
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.ForehandRegularHitPrep;
            preparationProgress = progress;
            UpdateAnimatorTriggers();
        }

        public void SetRegularBackhandPreparationHit(float progress)
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.BackhandRegularHitPrep;
            preparationProgress = progress;
            UpdateAnimatorTriggers();
        }

        public void SetServe()
        {
            if (PhotonNetwork.inRoom && !photonView.isMine)
                return;

            currentAnimState = Anim.Service;
            UpdateAnimatorTriggers();
        }

        private void UpdateAnimatorTriggers()
        {
            if (characterAnimator)
            {
                characterAnimator.SetFloat(KEY_DIR_X, smoothedMovementInertia.x);
                characterAnimator.SetFloat(KEY_DIR_Z, smoothedMovementInertia.z);

                // Each bool is true only for its matching state, so writing all of them on every
                // call turns off whatever state was active before.
                characterAnimator.SetBool(IS_IDLE_STATE, currentAnimState == Anim.Idle);
                characterAnimator.SetBool(IS_MOVEMENT, currentAnimState == Anim.Movement);

                if (currentAnimState == Anim.CelebrationPointWin)
                {
                    characterAnimator.SetTrigger(IS_POINT_CELEBRATION_WIN);
                    // Random.Range with ints excludes the upper bound, so this picks variant 1 to
                    // 4. The other celebrations below pick 1 to 2, 1 to 3 and 1 to 2.
                    characterAnimator.SetInteger(RANDOM_INTEGER, 1 + UnityEngine.Random.Range(0,4));
                }
                if (currentAnimState == Anim.CelebrationPointLose)
                {
                    characterAnimator.SetTrigger(IS_POINT_CELEBRATION_LOSE);
                    characterAnimator.SetInteger(RANDOM_INTEGER, 1 + UnityEngine.Random.Range(0,2));
                }
                if (currentAnimState == Anim.CelebrationGameWin)
                {
                    characterAnimator.SetTrigger(IS_GAME_CELEBRATION_WIN);
                    characterAnimator.SetInteger(RANDOM_INTEGER, 1 + UnityEngine.Random.Range(0,3));
                }
                if (currentAnimState == Anim.CelebrationGameLose)
                {
                    characterAnimator.SetTrigger(IS_GAME_CELEBRATION_LOSE);
                    characterAnimator.SetInteger(RANDOM_INTEGER, 1 + UnityEngine.Random.Range(0,2));
                }

                characterAnimator.SetBool(IS_FOREHAND_REGULAR_HIT, currentAnimState == Anim.ForehandRegularHit);
                characterAnimator.SetBool(IS_BACKHAND_REGULAR_HIT, currentAnimState == Anim.BackhandRegularHit);

                characterAnimator.SetBool(IS_SERVE_STATE, currentAnimState == Anim.Service);
                characterAnimator.SetBool(IS_FOREHAND_VOLLEY_HIT, currentAnimState == Anim.ForehandVolley);
                characterAnimator.SetBool(IS_BACKHAND_VOLLEY_HIT, currentAnimState == Anim.BackhandVolley);

                characterAnimator.SetBool(IS_FOREHAND_LOB_HIT, currentAnimState == Anim.ForehandLobHit);
                characterAnimator.SetBool(IS_FOREHAND_SHORT_HIT, currentAnimState == Anim.ForehandShortHit);
                characterAnimator.SetBool(IS_BACKHAND_LOB_HIT, currentAnimState == Anim.BackhandLobHit);
                characterAnimator.SetBool(IS_BACKHAND_SHORT_HIT, currentAnimState == Anim.BackhandShortHit);
                characterAnimator.SetBool(IS_FOREHAND_SMASH_HIT, currentAnimState == Anim.ForehandSmash);

                characterAnimator.SetBool(IS_SERVE_IDLE, currentAnimState == Anim.ServeIdle);

                // Preparation states hold the clip by setting speed to 0. Every other state sets
                // speed back to 1, which also releases a held preparation pose.
                if (currentAnimState == Anim.ForehandRegularHitPrep)
                {
                    characterAnimator.Play(FOREHAND_REGULAR_HIT_PREP_HASH, 0, preparationProgress);
                    characterAnimator.speed = 0f;
                }
                else if (currentAnimState == Anim.BackhandRegularHitPrep)
                {
                    characterAnimator.Play(BACKHAND_REGULAR_HIT_PREP_HASH, 0, preparationProgress);
                    characterAnimator.speed = 0f;
                }
                else
                {
                    characterAnimator.speed = 1f;
                }
            }
        }

        public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
        {
            // Values must be read in the same order they are written below: state, target inertia,
            // preparation progress.
            if (stream.isReading)
            {
                currentAnimState = (Anim)stream.ReceiveNext();
                movementIntertia = (Vector3)stream.ReceiveNext();
                preparationProgress = (float)stream.ReceiveNext();
                // Remote copies rebuild animator parameters from the received state on each read.
                // The celebration variant number is not sent, so each copy picks its own.
                UpdateAnimatorTriggers();
            }
            else
            {
                // The owner sends the target inertia, not the smoothed one; the receiving copy
                // smooths it in its own Update.
                stream.SendNext(currentAnimState);
                stream.SendNext(movementIntertia);
                stream.SendNext(preparationProgress);
            }
        }

    }
}
