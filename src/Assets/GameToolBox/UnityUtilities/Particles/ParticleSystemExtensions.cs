/*
 * Returns the particle module component of type T on a particle system's GameObject, adding one
 * when none exists and forceCreation is true. A null system returns null, and so does a missing
 * module without forceCreation.
 */
using Assets.GameToolBox.UnityUtilities.Particles.Modules;
using UnityEngine;

namespace Assets.GameToolBox.UnityUtilities.Particles
{
    public static class ParticleSystemExtensions
    {
        public static T GetModule<T>(this ParticleSystem particleSystem, bool forceCreation) where T : ParticleSystemModule
        {
            if (particleSystem != null)
            {
                T module = particleSystem.GetComponent<T>();
                if (module == null && forceCreation)
                {
                    module = particleSystem.gameObject.AddComponent<T>();
                }
                return module;
            }
            return null;
        }
    }
}
