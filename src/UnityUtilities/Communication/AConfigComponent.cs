/*
 * An abstract MonoBehaviour form of a config entry, so that a scene component can supply its own
 * Bind(IBinder) implementation.
 */
using UnityEngine;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using Galbezo.Scripts.Logger;

namespace UnityUtilities.Communication {
    
    public abstract class AConfigComponent : MonoBehaviour, IConfigEntry {
        public abstract void Bind(IBinder binder);
    }
}
