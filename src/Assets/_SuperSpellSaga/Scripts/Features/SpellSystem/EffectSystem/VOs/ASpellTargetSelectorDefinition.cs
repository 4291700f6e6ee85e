/*
 * Base for Unity assets that pick spell targets: the first SelectTargets call builds a selector
 * through the subclass's CreateTargetSelector, caches it, and forwards that call and every later
 * one to it.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.VOs;
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs
{
    public abstract class ASpellTargetSelectorDefinition : ScriptableObject, ISpellTargetSelector
    {
        /// <summary>
        /// Created once, then kept, so every cast through this asset shares one selector instance.
        /// </summary>
        private ISpellTargetSelector selectorInstance;

        public void SelectTargets(SpellCastVO castData, List<SuperSpellPlayer> targetList)
        {
            if(selectorInstance == null)
            {
                selectorInstance = CreateTargetSelector();
            }

            selectorInstance.SelectTargets(castData, targetList);
        }

        protected abstract ISpellTargetSelector CreateTargetSelector();
    }
}
