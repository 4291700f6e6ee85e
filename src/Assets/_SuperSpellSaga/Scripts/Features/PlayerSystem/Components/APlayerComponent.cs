/*
 * Base behaviour that, on Start, fetches one player from the subclass and hands it to every
 * IPlayerView below it, inactive ones included. Views added after Start do not receive it.
 */
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Components
{
    public abstract class APlayerComponent : MonoBehaviour
    {
        private void Start()
        {
            ApplyPlayerToComponents();
        }

        private void ApplyPlayerToComponents()
        {
            SuperSpellPlayer _player = GetPlayer();
            var children = GetComponentsInChildren<IPlayerView>(true);
            foreach (var child in children)
            {
                child.SetPlayer(_player);
            }
        }

        /// <summary>
        /// Called once, from Start; each subclass decides which player the child views show.
        /// </summary>
        protected abstract SuperSpellPlayer GetPlayer();
    }
}
