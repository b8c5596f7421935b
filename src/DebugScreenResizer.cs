/*
 * Declares a component with no fields or methods, so attaching it to a GameObject changes nothing
 * at runtime.
 */
using UnityEngine;
namespace Selrolor.WelnoNex
{
    public class DebugScreenResizer : MonoBehaviour
    {
    }
}
