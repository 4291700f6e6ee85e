// Stand-in for the Unity engine's Animator: nothing is animated. It keeps the bool and trigger parameters
// set on it (no shipped controller has a number parameter) and runs its controller's states on the host's
// frames (and on Update): when it starts (enabled on an active object) it enters the default state, or the
// state Play asked for; then, in each update, it takes the transitions whose conditions hold (consuming
// their triggers), those with exit time once the state has played its length. Entering and leaving a state
// runs the state-machine behaviours of the state and of the layer (OnStateEnter, OnStateExit). Disabled, it
// starts again from the default state.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine.Animations;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const int LayerCount = 1;

        /// <summary>How many transitions one update may take at most (a loop of transitions ends there).</summary>
        private const int MaxTransitionsPerUpdate = 8;

        private static uint[] s_CrcTable;

        [SerializeField]
        private RuntimeAnimatorController m_Controller;

        private readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();
        private readonly HashSet<int> triggers = new HashSet<int>();

        /// <summary>
        /// Per layer, the short-name hash of the current state, its name when known, and how long it has
        /// played (0 and null before the animator started).
        /// </summary>
        private readonly int[] stateHashes = new int[LayerCount];
        private readonly string[] stateNames = new string[LayerCount];
        private readonly float[] stateTimes = new float[LayerCount];

        /// <summary>Per layer, the state that Play asked for, entered in the next update, and its normalized time.</summary>
        private readonly int[] playHashes = new int[LayerCount];
        private readonly string[] playNames = new string[LayerCount];
        private readonly float[] playTimes = new float[LayerCount];

        /// <summary>Whether the animator has entered its first state since it was enabled or rebound.</summary>
        private bool started;

        /// <summary>
        /// A new controller starts from its default state and parameters in the next update.
        /// </summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set
            {
                if (m_Controller != value)
                {
                    m_Controller = value;
                    Rebind();
                }
            }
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

        /// <summary>No shipped controller has a number parameter: the value is not kept.</summary>
        public void SetInteger(int id, int value)
        {
        }

        public void SetFloat(string name, float value)
        {
            SetFloat(StringToHash(name), value);
        }

        /// <summary>No shipped controller has a number parameter: the value is not kept.</summary>
        public void SetFloat(int id, float value)
        {
        }

        /// <summary>
        /// Sets the trigger; the transition that uses it consumes it during the animator's update.
        /// </summary>
        public void SetTrigger(string name)
        {
            SetTrigger(StringToHash(name));
        }

        public void SetTrigger(int id)
        {
            triggers.Add(id);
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
        /// Asks for the named state on the layer (the first layer when layer is -1); it is entered
        /// in the next update, at the normalized time given.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            AskForState(stateName, StringToHash(stateName), layer < 0 ? 0 : layer, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            AskForState(null, stateNameHash, layer < 0 ? 0 : layer, normalizedTime);
        }

        /// <summary>
        /// Steps the animator by the given time at once, as its update in a frame does.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (isInitialized)
            {
                Advance(deltaTime);
            }
        }

        /// <summary>
        /// Puts the parameters and layers back to their starting values; the default state is
        /// entered again in the next update.
        /// </summary>
        public void Rebind()
        {
            bools.Clear();
            triggers.Clear();
            for (int i = 0; i < LayerCount; i++)
            {
                stateHashes[i] = 0;
                stateNames[i] = null;
                stateTimes[i] = 0f;
                playHashes[i] = 0;
                playNames[i] = null;
            }
            started = false;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            ControllerState state = FindState(layerIndex);
            return new AnimatorStateInfo(stateHashes[layerIndex], state != null ? state.length : 0f, state != null ? StringToHash("Base Layer." + state.name) : 0);
        }

        /// <summary>
        /// Transitions are taken at once here, with no blend, so a layer is never in one.
        /// </summary>
        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        /// <summary>
        /// The state a blending transition leads to: none here (see IsInTransition).
        /// </summary>
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        /// <summary>
        /// The clips of the state a blending transition leads to: none here (see IsInTransition).
        /// </summary>
        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex)
        {
            return new AnimatorClipInfo[0];
        }

        /// <summary>
        /// The clip of the current state: named after the state, of its length.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            ControllerState state = FindState(layerIndex);
            return state != null ? new[] { new AnimatorClipInfo(new AnimationClip(state.name, state.length)) } : new AnimatorClipInfo[0];
        }

        /// <summary>
        /// The animators' update of a frame: the enabled animators of active objects advance, the
        /// others start again from their default state when they are enabled again.
        /// </summary>
        internal static void RunFrame(float deltaTime)
        {
            foreach (Animator animator in GameObject.All.Where(g => g && !g.IsAsset).SelectMany(g => g.ComponentList.OfType<Animator>()).ToList())
            {
                if (animator.isActiveAndEnabled)
                {
                    animator.Advance(deltaTime);
                }
                else if (animator && animator.started)
                {
                    animator.Rebind();
                }
            }
        }

        private void AskForState(string stateName, int stateHash, int layer, float normalizedTime)
        {
            if (layer >= LayerCount)
            {
                Debug.LogWarning("Animator: layer " + layer + " does not exist.");
                return;
            }
            playHashes[layer] = stateHash;
            playNames[layer] = stateName;
            playTimes[layer] = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
        }

        /// <summary>
        /// Starts the animator or enters the state Play asked for, then lets the time pass, taking
        /// each transition as its conditions and exit time allow.
        /// </summary>
        private void Advance(float deltaTime)
        {
            if (m_Controller == null)
            {
                return;
            }
            const int layer = 0;
            if (!started)
            {
                started = true;
                if (playHashes[layer] == 0 && !string.IsNullOrEmpty(m_Controller.DefaultState))
                {
                    AskForState(m_Controller.DefaultState, StringToHash(m_Controller.DefaultState), layer, 0f);
                }
            }
            if (playHashes[layer] != 0)
            {
                EnterState(playNames[layer], playHashes[layer], layer);
                ControllerState played = FindState(layer);
                stateTimes[layer] = played != null ? playTimes[layer] * played.length : 0f;
                playHashes[layer] = 0;
                playNames[layer] = null;
            }
            float remaining = deltaTime;
            for (int taken = 0; taken < MaxTransitionsPerUpdate && stateHashes[layer] != 0;)
            {
                ControllerState state = FindState(layer);
                ControllerTransition transition = m_Controller.AnyStateTransitions
                    .Where(t => t.to != stateNames[layer])
                    .Concat(state != null ? state.transitions : new List<ControllerTransition>())
                    .FirstOrDefault(t => CanTake(t, state, layer));
                if (transition == null)
                {
                    if (remaining <= 0f)
                    {
                        break;
                    }
                    stateTimes[layer] += remaining;
                    remaining = 0f;
                    continue;
                }
                foreach (ControllerCondition condition in transition.conditions)
                {
                    triggers.Remove(StringToHash(condition.parameter));
                }
                float played = transition.hasExitTime && state != null ? stateTimes[layer] - state.length : 0f;
                EnterState(transition.to, StringToHash(transition.to), layer);
                stateTimes[layer] = played;
                taken++;
            }
        }

        private bool CanTake(ControllerTransition transition, ControllerState state, int layer)
        {
            if (transition.hasExitTime && stateTimes[layer] < (state != null ? state.length : 0f))
            {
                return false;
            }
            if (!transition.hasExitTime && transition.conditions.Count == 0)
            {
                return false;
            }
            return transition.conditions.All(condition => condition.Holds(ParameterValue(condition.parameter)));
        }

        /// <summary>
        /// The parameter's value (a trigger set as true); the controller's default until it is set.
        /// </summary>
        private bool ParameterValue(string name)
        {
            int id = StringToHash(name);
            bool boolValue;
            if (triggers.Contains(id))
            {
                return true;
            }
            if (bools.TryGetValue(id, out boolValue))
            {
                return boolValue;
            }
            ControllerParameter parameter = m_Controller.FindParameter(name);
            return parameter != null && parameter.Default;
        }

        /// <summary>
        /// Leaves the current state (OnStateExit) and enters the new one (OnStateEnter), running the
        /// behaviours of the state and of the layer.
        /// </summary>
        private void EnterState(string stateName, int stateHash, int layer)
        {
            if (stateHashes[layer] != 0)
            {
                AnimatorStateInfo left = GetCurrentAnimatorStateInfo(layer);
                foreach (StateMachineBehaviour behaviour in BehavioursOf(layer))
                {
                    behaviour.OnStateExit(this, left, layer, new AnimatorControllerPlayable());
                }
            }
            stateHashes[layer] = stateHash;
            stateNames[layer] = stateName ?? (FindState(layer) != null ? FindState(layer).name : null);
            stateTimes[layer] = 0f;
            AnimatorStateInfo entered = GetCurrentAnimatorStateInfo(layer);
            foreach (StateMachineBehaviour behaviour in BehavioursOf(layer))
            {
                behaviour.OnStateEnter(this, entered, layer);
                behaviour.OnStateEnter(this, entered, layer, new AnimatorControllerPlayable());
            }
        }

        private List<StateMachineBehaviour> BehavioursOf(int layer)
        {
            ControllerState state = FindState(layer);
            IEnumerable<StateMachineBehaviour> own = state != null ? state.behaviours : new StateMachineBehaviour[0];
            return own.Concat(m_Controller.StateMachineBehaviours).Where(behaviour => behaviour != null).ToList();
        }

        private ControllerState FindState(int layer)
        {
            return m_Controller != null ? m_Controller.FindState(stateHashes[layer]) : null;
        }
    }
}
