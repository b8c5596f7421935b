/*
 * Adds no members of its own; all its behaviour comes from BasePopup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Selrolor.WelnoNex.UI
{
	public class LoadingPopup : BasePopup
	{
	}
}
