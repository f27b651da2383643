using System.Collections.Generic;
using Game.Data;
using UnityEngine;

namespace Game.Managers
{
    /// <summary>
    /// Plays the clips of its record list by name through its AudioSource while sound is on;
    /// each SoundController has an AudioSource of its own.
    /// </summary>
    public class AudioManager : MonoBehaviour
    {
        /// <summary>
        /// Stored as its integer under "Game.SoundsEnabled": 0 is off, 1 is on.
        /// </summary>
        public enum State
        {
            Muted = 0,
            Playing = 1
        }

        /// <summary>
        /// A looped sound owned by its caller. With play-on-move, its volume follows the latest move
        /// speed (1 or more is full volume) and it falls silent when the speed drops to 0.
        /// </summary>
        public class SoundController
        {
            private AudioSource _source;
            private bool _playOnMove;
            private float _volume = 1f;

            public SoundController(AudioSource source)
            {
                _source = source;
            }

            public void SetPlayOnMove(bool playOnMove)
            {
                _playOnMove = playOnMove;
                _source.loop = true;
                _source.volume = 0f;
            }

            public void SetMoveSpeed(float speed)
            {
                if (_playOnMove)
                {
                    _source.volume = _volume * Mathf.Clamp01(speed);
                    if (speed > 0f && !_source.isPlaying)
                    {
                        Play();
                    }
                }
            }

            public void ResetOnMoveComplete()
            {
                _source.Stop();
            }

            public void SetLoop(bool loop)
            {
                _source.loop = loop;
            }

            public void Play()
            {
                if (Instance.GetSoundState() == State.Playing)
                {
                    _source.Play();
                }
            }

            public void Stop()
            {
                _source.Stop();
            }

            public void SetVolume(float volume)
            {
                _volume = volume;
                _source.volume = volume;
            }

            public void SetPitch(float pitch)
            {
                _source.pitch = pitch;
            }
        }

        public static AudioManager Instance;

        public List<AudioRecordData> sounds;

        private Dictionary<string, AudioClip> _clips;
        private Dictionary<string, float> _endTimes;
        private AudioSource _source;
        private List<AudioSource> _loops;

        private void Awake()
        {
            Instance = this;
            _clips = new Dictionary<string, AudioClip>();
            _endTimes = new Dictionary<string, float>();
            _source = gameObject.AddComponent<AudioSource>();
            _loops = new List<AudioSource>();
            foreach (AudioRecordData record in sounds)
            {
                _clips[record.name] = record.clip;
            }
        }

        /// <summary>
        /// Null, empty and unknown names play nothing.
        /// </summary>
        public void PlaySound(string name, float volume = 1f, float pitch = 1f)
        {
            AudioClip clip;
            if (GetSoundState() == State.Playing && name != null && _clips.TryGetValue(name, out clip))
            {
                _source.pitch = pitch;
                _source.PlayOneShot(clip, volume);
                _endTimes[name] = Time.time + clip.length;
            }
        }

        /// <summary>
        /// Does not start the clip again while it is still playing.
        /// </summary>
        public void PlayUniqueSound(string name)
        {
            float endTime;
            if (name == null || !_endTimes.TryGetValue(name, out endTime) || endTime <= Time.time)
            {
                PlaySound(name);
            }
        }

        public SoundController PerformSoundController(string name)
        {
            AudioSource source = gameObject.AddComponent<AudioSource>();
            _loops.Add(source);
            AudioClip clip;
            _clips.TryGetValue(name, out clip);
            source.clip = clip;
            return new SoundController(source);
        }

        /// <summary>
        /// Flips and saves the preference; turning sound off stops everything that plays.
        /// </summary>
        public void ToggleSounds()
        {
            PreferencesData preferences = GameManager.Instance.GetPreferencesData();
            preferences.soundState = preferences.soundState == State.Playing ? State.Muted : State.Playing;
            preferences.Save();
            if (preferences.soundState != State.Playing)
            {
                _source.Stop();
                _loops.ForEach(s => s.Stop());
            }
        }

        public State GetSoundState()
        {
            return GameManager.Instance.GetPreferencesData().soundState;
        }
    }
}
