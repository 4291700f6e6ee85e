/*
 * A per-type store of runtime state objects keyed by their exact Type, holding at most one
 * instance per type. GetRuntimeState creates and stores a new T on first request, while
 * HasRuntimeState and GetRuntimeStateIfAvailable only look up and never create.
 */
using System;
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.RuntimeStateSystem.Models {
    public class RuntimeStateModel : IRuntimeStateModel {

        private readonly Dictionary<Type, IRuntimeState> runtimeStates;

        public RuntimeStateModel() {
            runtimeStates = new Dictionary<Type, IRuntimeState>();
        }

        public T GetRuntimeState<T>() where T : class, IRuntimeState, new() {
            // The key is the exact typeof(T), so a derived state type gets its own entry, separate
            // from its base type.
            if (!runtimeStates.TryGetValue(typeof(T), out IRuntimeState state)) {
                state = new T();
                runtimeStates.Add(typeof(T), state);
            }

            return (T) state;
        }


        public bool HasRuntimeState<T>() where T : IRuntimeState {
            return runtimeStates.ContainsKey(typeof(T));
        }

        public bool GetRuntimeStateIfAvailable<T>(out T runtimeState) where T : class, IRuntimeState {
            if (runtimeStates.TryGetValue(typeof(T), out IRuntimeState state)) {
                runtimeState = (T) state;
                return true;
            } else {
                // On a miss the out value is null and the method returns false; nothing is added.
                runtimeState = null;
                return false;
            }
        }
    }
}
