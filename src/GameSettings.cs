/*
 * Stores the music, sound and notification toggles in player prefs and applies the audio toggles
 * to MasterAudio. Each toggle defaults to on when nothing is stored. Each setter saves the value
 * first and then applies it. InitializeGameSettings reapplies the stored music and sound states.
 * The notification state is saved, but applying it does nothing.
 */
using DarkTonic.MasterAudio;
using Selrolor.WelnoNex.IAP;
 
namespace Selrolor.WelnoNex 
{
	public static class GameSettings
	{
		private static readonly string MusicSettingKey = "MusicSetting";
		private static readonly string SoundSettingKey = "SoundSetting";
		private static readonly string NotificationSettingKey = "NotificationSetting";
        

		public static void InitializeGameSettings()
		{
			DoMusicState(GetMusicState());
			DoSoundState(GetSoundState());
		}
        
		public static bool GetMusicState()
		{
			return PlayerPrefsExtras.GetBool(MusicSettingKey, true);
		}
		
		public static void SetMusicState(bool state)
		{
			PlayerPrefsExtras.SetBool(MusicSettingKey, state);
			DoMusicState(state);
		}

		private static void DoMusicState(bool state)
		{
            // Music is either full or silent, because the playlist master volume is set to 1 or 0.
            MasterAudio.PlaylistMasterVolume = state ? 1 : 0;
		}

		public static bool GetSoundState()
		{
			return PlayerPrefsExtras.GetBool(SoundSettingKey, true);
		}
		
		public static void SetSoundState(bool state)
		{
			PlayerPrefsExtras.SetBool(SoundSettingKey, state);
			DoSoundState(state);
		}
        
		private static void DoSoundState(bool state)
		{
			MasterAudio.SetBusVolumeByName("Sounds", state ? 1 : 0);
		}


		public static bool GetNotificationState()
		{
			return PlayerPrefsExtras.GetBool(NotificationSettingKey, true);
		}
		
		public static void SetNotificationState(bool state)
		{
			PlayerPrefsExtras.SetBool(NotificationSettingKey, state);
			DoNotificationState(state);
		}
        
		private static void DoNotificationState(bool state)
		{
		}
	}
}
