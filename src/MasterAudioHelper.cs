/*
 * Plays the shared button-click and screen-transition sounds by their MasterAudio names, without
 * keeping a handle to them.
 */
using DarkTonic.MasterAudio;

namespace Selrolor.WelnoNex
{
    public static class MasterAudioHelper
    {
        public static void PlayButtonSound()
        {
            MasterAudio.PlaySoundAndForget("ClickButton_Click");
        }

        public static void PlayScreenTransitionSound()
        {
            MasterAudio.PlaySoundAndForget("ScreenTransition");
        }
    }
}
