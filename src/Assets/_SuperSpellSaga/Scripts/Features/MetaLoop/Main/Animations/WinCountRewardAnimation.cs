/*
 * Charges the win-count widget after a match. It sets the widget to Charging, spawns particles at
 * the source and pulls them into the widget's anchor. It then adds the win point, plays an
 * optional sound, and switches to Collectable when the caller says the reward can be collected.
 */
using System.Collections;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree;
using Assets._SuperSpellSaga.Scripts.Features.MetaLoop.WinCountReward;
using Assets._SuperSpellSaga.Scripts.Features.SoundSystem;
using Assets.Source.Prefabed;
using Registries = GameUtilities.Communication.Registries;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    public class WinCountRewardAnimation : MonoBehaviour
    {
        [SerializeField] private MapTabPanel mapPanel;
        [SerializeField] private CurrencyParticleAnimator particleAnimator;
        [SerializeField] private AAudioProvider audioProvider;
        
        [PrefabLink]
        [SerializeField] private WinCountRewardWidget winCountRewardWidget;

        [SerializeField] private float attractionDelay = 1f;
        [SerializeField] private float countUpDelay = 0.1f;

        public IEnumerator Play(Vector2 sourcePosition, int winCount, bool isCollectable)
        {
            // Sets Charging before the particles appear, so the widget is already charging when
            // they arrive.
            winCountRewardWidget.SetState(EWinCountRewardStates.Charging, true);
            
            particleAnimator.SpawnParticles(sourcePosition);
            
            yield return new WaitForSeconds(attractionDelay);

            particleAnimator.AttractParticles(winCountRewardWidget.AttractionAnchor);
            var distance = particleAnimator.GetAttractionDistance2D(winCountRewardWidget.AttractionAnchor);
            // The wait scales with how far the particles travel. Example: countUpDelay 0.1 and a
            // distance of 12 gives 1.2 s.
            yield return new WaitForSeconds(countUpDelay * distance);

            // Receives the total victory count, not an increment.
            winCountRewardWidget.GainPoint(winCount);

            // The sound is optional; without a provider the point is still gained silently.
            if (audioProvider != null)
            {
                Registries.impl.GlobalContext.GetService<AudioPlayerService>()
                    .PlaySound(audioProvider.GetAudioClip(), EAudioCategory.Effect, false);
            }

            // When the flag is false, the widget stays in Charging.
            if (isCollectable)
            {
                winCountRewardWidget.SetState(EWinCountRewardStates.Collectable, false);
            }
        }
    }
}
