/*
 * Forwards tutorial step events from the scene's RGTutorial_FlowController to UnityEvents set up
 * in the Inspector. Awake finds the controller and keeps it both as the event source and as the
 * state info. OnEnable subscribes the three handlers and OnDisable removes them. Each handler
 * applies the same filter: with Always every event passes, and with OnlyIfStepIdMatches only
 * events for expectedStepId pass.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Selrolor.WelnoNex.Tutorial
{
	[AddComponentMenu("RGTutorial/Event Hook")]
	public class RGTutorial_EventHook : MonoBehaviour
	{
		
		public RGTutorial_IStateInfo StateInfo { get; private set; }
		
		/// <summary>
		/// Set in the Inspector; a value outside the two enum members logs an error and invokes
		/// nothing.
		/// </summary>
		public InvokePolicy invokePolicy;
		
		
		public enum InvokePolicy
		{
			OnlyIfStepIdMatches = 0,
			Always,
		}
		
		/// <summary>
		/// Compared with each event's step id when the policy is OnlyIfStepIdMatches.
		/// </summary>
		public RGTutorial_StepId expectedStepId = RGTutorial_StepId.None;
		public RGTutorial_StepIdEvent OnStepBegin;
		public RGTutorial_StepIdEvent OnStepEnd;
		public RGTutorial_StepProgressEvent OnStepProgress;
		
		#region Event Handling
		private RGTutorial_IEventSender eventSender;
		
		void Awake()
		{
			// If no controller is found, or it does not implement the interface, the cast gives
			// null and the guards in OnEnable and OnDisable leave the hook unsubscribed.
			eventSender = GameObject.FindObjectOfType<RGTutorial_FlowController>() as RGTutorial_IEventSender;
			this.StateInfo = GameObject.FindObjectOfType<RGTutorial_FlowController>() as RGTutorial_IStateInfo;
		}
		
		/// <summary>
		/// Unity runs Awake before OnEnable, so eventSender is already set on the first enable;
		/// unsubscribing in OnDisable keeps the handlers from firing while the component is
		/// disabled.
		/// </summary>
		void OnEnable()
		{
			if (eventSender != null)
			{
				eventSender.OnTutorialStepBegin += OnTutorialStepBegin;
				eventSender.OnTutorialStepEnd += OnTutorialStepEnd;
				eventSender.OnTutorialStepProgress += OnTutorialStepProgress;
			}
		}
		
		void OnDisable()
		{
			if (eventSender != null)
			{
				eventSender.OnTutorialStepBegin -= OnTutorialStepBegin;
				eventSender.OnTutorialStepEnd -= OnTutorialStepEnd;
				eventSender.OnTutorialStepProgress -= OnTutorialStepProgress;
			}
		}
		
		private void OnTutorialStepBegin(RGTutorial_StepId stepId)
		{
			bool okToInvoke = false;
			if (invokePolicy == InvokePolicy.Always)
			{
				okToInvoke = true;
			}
			else if (invokePolicy == InvokePolicy.OnlyIfStepIdMatches)
			{
				if (stepId == expectedStepId)
				{
					okToInvoke = true;
				}
			}
			else
			{
				Debug.LogError("Unknown invoke policy: " + invokePolicy.ToString());
			}
			
			if (okToInvoke == true)
			{
				OnStepBegin.Invoke(stepId);
			}
		}
		
		private void OnTutorialStepEnd(RGTutorial_StepId stepId)
		{
			bool okToInvoke = false;
			if (invokePolicy == InvokePolicy.Always)
			{
				okToInvoke = true;
			}
			else if (invokePolicy == InvokePolicy.OnlyIfStepIdMatches)
			{
				if (stepId == expectedStepId)
				{
					okToInvoke = true;
				}
			}
			else
			{
				Debug.LogError("Unknown invoke policy: " + invokePolicy.ToString());
			}
			
			if (okToInvoke == true)
			{
				OnStepEnd.Invoke(stepId);
			}
		}
		
		/// <summary>
		/// Progress events are filtered by their target step id. For example, when it matches and 2
		/// of 5 substeps are done, OnStepProgress receives that step with 2 and 5.
		/// </summary>
		private void OnTutorialStepProgress(RGTutorial_StepId targetStepId, int substepsCompleted, int substepsTotal)
		{
			bool okToInvoke = false;
			if (invokePolicy == InvokePolicy.Always)
			{
				okToInvoke = true;
			}
			else if (invokePolicy == InvokePolicy.OnlyIfStepIdMatches)
			{
				if (targetStepId == expectedStepId)
				{
					okToInvoke = true;
				}
			}
			else
			{
				Debug.LogError("Unknown invoke policy: " + invokePolicy.ToString());
			}
			
			if (okToInvoke == true)
			{
				OnStepProgress.Invoke(targetStepId, substepsCompleted, substepsTotal);
			}
		}
		
		#endregion
		
	}
}
