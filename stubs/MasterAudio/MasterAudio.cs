// Stand-in for Master Audio (sound manager): sounds, buses and playlist recorded; no audio is played.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public delegate void SoundFinishedEventHandler();

    public class SoundGroupVariation
    {
        internal string soundName;
        internal float endTime;

        public event SoundFinishedEventHandler SoundFinished;

        internal void Finish()
        {
            if (SoundFinished != null)
            {
                SoundFinished();
            }
        }
    }

    public class PlaySoundResult
    {
        public bool SoundPlayed;
        public SoundGroupVariation ActingVariation;
    }

    public class MasterAudio : MonoBehaviour
    {
        // With no clips, every sound is taken to last this long.
        public const float SoundLength = 1f;

        public static readonly List<string> PlayedSounds = new List<string>();
        public static readonly Dictionary<string, float> BusVolumes = new Dictionary<string, float>();
        public static string CurrentPlaylistClip;

        private static readonly List<SoundGroupVariation> playing = new List<SoundGroupVariation>();
        private static MasterAudio instance;
        private static float playlistVolume = 1f;

        public static float PlaylistMasterVolume
        {
            get { return playlistVolume; }
            set
            {
                playlistVolume = Mathf.Clamp01(value);
                Debug.Log("MasterAudio: playlist volume " + playlistVolume);
            }
        }

        public static void SetBusVolumeByName(string busName, float newVolume)
        {
            BusVolumes[busName] = Mathf.Clamp01(newVolume);
            Debug.Log("MasterAudio: bus " + busName + " volume " + BusVolumes[busName]);
        }

        /// <summary>
        /// In this stub any name counts as played, with a variation ending SoundLength seconds
        /// later, unlike Master Audio, which plays only sound groups set up on its scene object and
        /// reports others as not played.
        /// </summary>
        public static PlaySoundResult PlaySound(string sType)
        {
            PlayedSounds.Add(sType);
            if (instance == null)
            {
                playing.Clear();
                GameObject go = new GameObject("[MasterAudio]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<MasterAudio>();
            }
            SoundGroupVariation variation = new SoundGroupVariation { soundName = sType, endTime = Time.time + SoundLength };
            playing.Add(variation);
            return new PlaySoundResult { SoundPlayed = true, ActingVariation = variation };
        }

        public static bool PlaySoundAndForget(string sType)
        {
            return PlaySound(sType).SoundPlayed;
        }

        public static void FadeOutAllOfSound(string sType, float fadeTime)
        {
            foreach (SoundGroupVariation v in playing)
            {
                if (v.soundName == sType)
                {
                    v.endTime = Mathf.Min(v.endTime, Time.time + fadeTime);
                }
            }
        }

        /// <summary>
        /// This stub only records the name, while Master Audio switches its playlist controller to
        /// that clip.
        /// </summary>
        public static void TriggerPlaylistClip(string clipName)
        {
            CurrentPlaylistClip = clipName;
        }

        private void Update()
        {
            foreach (SoundGroupVariation v in playing.ToArray())
            {
                if (Time.time >= v.endTime)
                {
                    playing.Remove(v);
                    v.Finish();
                }
            }
        }
    }
}
