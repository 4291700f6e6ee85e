// Stand-in for the Unity engine's Animator: nothing is animated. It keeps the parameters set on it and, per layer, the state that Play asked for; a trigger enters the state of the trigger's name. The current state's clip is the controller's clip of that name, when it has one. Entering a state, while the animator is initialized, runs the controller's state-machine behaviours (OnStateExit for the state left, OnStateEnter for the new one).
using System.Collections.Generic;
using System.Text;
using UnityEngine.Animations;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const int LayerCount = 1;

        private static uint[] s_CrcTable;

        [SerializeField]
        private RuntimeAnimatorController m_Controller;

        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private readonly Dictionary<int, int> integers = new Dictionary<int, int>();
        private readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        private readonly HashSet<int> triggers = new HashSet<int>();

        /// <summary>
        /// Per layer, the short-name hash of the current state and its name when it was asked
        /// for by name (0 and null before any state was asked for).
        /// </summary>
        private readonly int[] stateHashes = new int[LayerCount];
        private readonly string[] stateNames = new string[LayerCount];

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        /// <summary>
        /// The animator is initialized while it is enabled on an active object.
        /// </summary>
        public bool isInitialized
        {
            get { return isActiveAndEnabled; }
        }

        public int layerCount
        {
            get { return LayerCount; }
        }

        /// <summary>
        /// The CRC-32 of the name's UTF-8 bytes, as an int.
        /// </summary>
        public static int StringToHash(string name)
        {
            if (s_CrcTable == null)
            {
                var table = new uint[256];
                for (uint i = 0; i < 256; i++)
                {
                    uint value = i;
                    for (int bit = 0; bit < 8; bit++)
                    {
                        value = (value & 1) != 0 ? 0xEDB88320u ^ (value >> 1) : value >> 1;
                    }
                    table[i] = value;
                }
                s_CrcTable = table;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return unchecked((int)(crc ^ 0xFFFFFFFFu));
        }

        public void SetBool(string name, bool value)
        {
            SetBool(StringToHash(name), value);
        }

        public void SetBool(int id, bool value)
        {
            bools[id] = value;
        }

        public bool GetBool(string name)
        {
            return GetBool(StringToHash(name));
        }

        public bool GetBool(int id)
        {
            bool value;
            return bools.TryGetValue(id, out value) ? value : triggers.Contains(id);
        }

        public void SetInteger(string name, int value)
        {
            SetInteger(StringToHash(name), value);
        }

        public void SetInteger(int id, int value)
        {
            integers[id] = value;
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(StringToHash(name), value);
        }

        public void SetFloat(int id, float value)
        {
            floats[id] = value;
        }

        /// <summary>
        /// Sets the trigger and enters the state of the trigger's name on the first layer.
        /// </summary>
        public void SetTrigger(string name)
        {
            triggers.Add(StringToHash(name));
            EnterState(name, StringToHash(name), 0);
        }

        public void SetTrigger(int id)
        {
            triggers.Add(id);
            EnterState(null, id, 0);
        }

        public void ResetTrigger(string name)
        {
            ResetTrigger(StringToHash(name));
        }

        public void ResetTrigger(int id)
        {
            triggers.Remove(id);
        }

        /// <summary>
        /// Enters the named state on the layer (the first layer when layer is -1).
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            EnterState(stateName, StringToHash(stateName), layer < 0 ? 0 : layer);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            EnterState(null, stateNameHash, layer < 0 ? 0 : layer);
        }

        /// <summary>
        /// Steps the animator by the given time; nothing is animated, so states change only when
        /// asked for.
        /// </summary>
        public void Update(float deltaTime)
        {
        }

        /// <summary>
        /// Puts the parameters and layers back to their starting values.
        /// </summary>
        public void Rebind()
        {
            bools.Clear();
            integers.Clear();
            floats.Clear();
            triggers.Clear();
            for (int i = 0; i < LayerCount; i++)
            {
                stateHashes[i] = 0;
                stateNames[i] = null;
            }
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            AnimationClip clip = FindClip(layerIndex);
            return new AnimatorStateInfo(stateHashes[layerIndex], clip != null ? clip.length : 0f);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip clip = FindClip(layerIndex);
            return clip != null ? new[] { new AnimatorClipInfo(clip) } : new AnimatorClipInfo[0];
        }

        private void EnterState(string stateName, int stateHash, int layer)
        {
            if (layer >= LayerCount)
            {
                Debug.LogWarning("Animator: layer " + layer + " does not exist.");
                return;
            }
            bool notify = isInitialized && m_Controller != null;
            if (notify && stateHashes[layer] != 0)
            {
                AnimatorStateInfo left = GetCurrentAnimatorStateInfo(layer);
                foreach (StateMachineBehaviour behaviour in m_Controller.StateMachineBehaviours)
                {
                    if (behaviour != null)
                    {
                        behaviour.OnStateExit(this, left, layer, new AnimatorControllerPlayable());
                    }
                }
            }
            stateHashes[layer] = stateHash;
            stateNames[layer] = stateName;
            if (notify)
            {
                AnimatorStateInfo entered = GetCurrentAnimatorStateInfo(layer);
                foreach (StateMachineBehaviour behaviour in m_Controller.StateMachineBehaviours)
                {
                    if (behaviour != null)
                    {
                        behaviour.OnStateEnter(this, entered, layer);
                        behaviour.OnStateEnter(this, entered, layer, new AnimatorControllerPlayable());
                    }
                }
            }
        }

        private AnimationClip FindClip(int layerIndex)
        {
            if (m_Controller == null)
            {
                return null;
            }
            foreach (AnimationClip clip in m_Controller.animationClips)
            {
                if (clip != null && (clip.name == stateNames[layerIndex] || StringToHash(clip.name) == stateHashes[layerIndex]))
                {
                    return clip;
                }
            }
            return null;
        }
    }
}
