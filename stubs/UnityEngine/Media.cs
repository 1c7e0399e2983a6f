// Stand-in for the Unity engine (audio and Animator): not Unity's code, only the members these
// scripts call. Nothing is heard: a source only keeps track of what it plays and for how long.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private float m_Length;

        public float length { get { return m_Length; } }

        /// <summary>
        /// A blank clip of lengthSamples / frequency seconds.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.m_Length = (float)lengthSamples / frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1.0f;
        private double playingUntil = -1;

        /// <summary>
        /// True from Play until Stop or the end of the clip.
        /// </summary>
        public bool isPlaying { get { return Engine.unscaledTime < playingUntil; } }

        public void Play() { PlayDelayed(0.0f); }

        public void PlayDelayed(float delay)
        {
            playingUntil = Engine.unscaledTime + delay + (clip ? clip.length : 0.0f);
        }

        public void Stop() { playingUntil = -1; }
    }

    public static class AudioListener
    {
        public static float volume = 1.0f;
    }

    public enum AvatarIKGoal
    {
        LeftFoot,
        RightFoot,
        LeftHand,
        RightHand
    }

    /// <summary>
    /// Bool parameters and the IK goals a script sets, which can be read back.
    /// </summary>
    public class Animator : Behaviour
    {
        public bool applyRootMotion;
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<AvatarIKGoal, Vector3> ikPositions = new Dictionary<AvatarIKGoal, Vector3>();
        private readonly Dictionary<AvatarIKGoal, Quaternion> ikRotations = new Dictionary<AvatarIKGoal, Quaternion>();
        private readonly Dictionary<AvatarIKGoal, float> ikPositionWeights = new Dictionary<AvatarIKGoal, float>();
        private readonly Dictionary<AvatarIKGoal, float> ikRotationWeights = new Dictionary<AvatarIKGoal, float>();

        public bool GetBool(string name)
        {
            bool value;
            return bools.TryGetValue(name, out value) && value;
        }

        public void SetBool(string name, bool value) { bools[name] = value; }

        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { ikPositions[goal] = goalPosition; }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { ikRotations[goal] = goalRotation; }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { ikPositionWeights[goal] = value; }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { ikRotationWeights[goal] = value; }

        public Vector3 GetIKPosition(AvatarIKGoal goal) { Vector3 v; return ikPositions.TryGetValue(goal, out v) ? v : Vector3.zero; }
        public Quaternion GetIKRotation(AvatarIKGoal goal) { Quaternion q; return ikRotations.TryGetValue(goal, out q) ? q : Quaternion.identity; }
        public float GetIKPositionWeight(AvatarIKGoal goal) { float w; return ikPositionWeights.TryGetValue(goal, out w) ? w : 0.0f; }
        public float GetIKRotationWeight(AvatarIKGoal goal) { float w; return ikRotationWeights.TryGetValue(goal, out w) ? w : 0.0f; }
    }
}
