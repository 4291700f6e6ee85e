/*
 * A ScriptableObject form of a config entry, which a GameContextDefinition lists in its serialized
 * configs and passes to the context it creates.
 */
using UnityEngine;
using GameUtilities.Communication.Configs.api;
using GameUtilities.Communication.Registries.api;
using Galbezo.Scripts.Logger;

namespace UnityUtilities.Communication {
    
    public abstract class AConfigDefinition : ScriptableObject, IConfigEntry {

        public abstract void Bind(IBinder binder);
    }
}
