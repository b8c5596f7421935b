/*
 * Spins this object clockwise without end, 90° every 6 s; incremental loops keep adding on, so a
 * full turn takes 24 s.
 */
#region Using Declarations

using DG.Tweening;
using UnityEngine;

#endregion

namespace Selrolor.WelnoNex.UI
{
	public class RotatingRays : MonoBehaviour
	{
		private void Start()
		{
			transform.DOLocalRotate(new Vector3(0f, 0f, -90f), 6f, RotateMode.Fast)
			         .SetEase(Ease.Linear)
			         .SetLoops(-1, LoopType.Incremental);
		}
	}
}
