/*
 * Turns each mana drop of the local player into a short-lived particle projector whose particles
 * fly toward a fixed pivot. Drops for other players, and for players at max level, show nothing.
 * Each drop runs its own coroutine, so drops that overlap play independently.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.ManaSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.Services;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Views
{
    public class ManaDropController :
        MonoBehaviour
    {
        [SerializeField]
        private ManaDropProjector projectorPrefab;

        [SerializeField]
        private Transform dropPivot;

        private void Start()
        {
            GlobalContext.GetSignal<DropManaSignal>().AddListener(OnDropMana);
        }

        private void OnDestroy()
        {
            GlobalContext.GetSignal<DropManaSignal>().RemoveListener(OnDropMana);
        }

        private void OnDropMana(SuperSpellPlayer player, Vector3 position)
        {
            if (player.IsLocalPlayer && !GlobalContext.GetService<PlayerLevelService>().HasPlayerMaxLevel( player ) )
            {
                StartCoroutine(PerformDrop(position));
            }
        }

        private IEnumerator PerformDrop(Vector3 position)
        {
            var projector = Instantiate(projectorPrefab);
            // Passing false keeps the prefab's local values, and the world position is then
            // overwritten with the drop point.
            projector.transform.SetParent(transform, false);
            projector.transform.position = position;

            // Waits until Emit has run for the emitter's duration before the projector is
            // destroyed.
            yield return projector.Emit(dropPivot);

            Destroy(projector.gameObject);
        }
    }
}
