/*
 * Plays a character's post-point or post-game reaction. Init places the character and stores the
 * reaction type. Update then requests the matching celebration animation every frame. Enabling and
 * disabling the component switch the reaction camera on and off.
 */
using UnityEngine;

namespace Selrolor.WelnoNex.Character
{
  public class GameCharacterReaction : MonoBehaviour
  {
    private GameCharacterAnimationController animationController;
    /// <summary>
    /// Stays None until Init runs, and Update logs an error every frame for None.
    /// </summary>
    private GameCharacterReactionType reactionType = GameCharacterReactionType.None;

    private void Awake()
    {
      animationController = GetComponent<GameCharacterAnimationController>();
    }

    private void OnEnable()
    {
      GameEventsHub.ReactionCameraOn.Invoke();
    }

    private void OnDisable()
    {
      GameEventsHub.ReactionCameraOff.Invoke();
    }

    public void Init(Vector3 pos, GameCharacterReactionType reactionType)
    {
      this.transform.position = pos;
      this.reactionType = reactionType;
    }

    /// <summary>
    /// Runs each frame and requests the same celebration animation again every time. An unmatched
    /// type logs an error each frame.
    /// </summary>
    private void Update()
    {
      if (animationController)
      {
        if (reactionType == GameCharacterReactionType.CelebratingPointWin)
        {
          animationController.SetPointCelebrationWin();
        }
        else if (reactionType == GameCharacterReactionType.CelebratingPointLose)
        {
          animationController.SetPointCelebrationLose();
        }
        else if (reactionType == GameCharacterReactionType.CelebratingGameWin)
        {
          animationController.SetGameCelebrationWin();
        }
        else if (reactionType == GameCharacterReactionType.CelebratingGameLose)
        {
          animationController.SetGameCelebrationLose();
        }
        else
        {
          Debug.LogError("Unknown reaction type: " + reactionType.ToString(), this);
        }
      }
    }
  }
}
