/*
 * A serializable record that pairs a sound name with its clip and a global flag.
 */
using System;
using UnityEngine;

namespace Game.Data
{
    [Serializable]
    public class AudioRecordData
    {
        public string name;
        public AudioClip clip;
        public bool global;
    }
}
