/*
 * Debug switches that isolate rendering costs during a match. Each public method flips one piece
 * of state: the listed UI canvases, the static visualizer flags for prefabs and projectiles, the
 * arena object, or the game camera. They are suited to UI button hooks.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.Visuals;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Debugging
{
    public class MatchPerformancePanel : MonoBehaviour
    {
        public Camera gameCamera;
        public Canvas[] uiCanvases;
        public GameObject arena;

        public void ToggleUI()
        {
            // Each canvas is flipped on its own, so a canvas that starts in a different state from
            // the others stays out of step with them.
            foreach (Canvas canvase in uiCanvases)
            {
                canvase.enabled = !canvase.enabled;
            }
        }

        public void TogglePrefabVisuals()
        {
            // The flag is static, so the change affects every prefab visualizer, not just one
            // owned by this panel.
            PrefabVisualizer.Disable = !PrefabVisualizer.Disable;
        }

        public void ToggleProjectiles()
        {
            ProjectileVisualizer.DisableProjectiles = !ProjectileVisualizer.DisableProjectiles;
        }

        public void ToggleArena()
        {
            arena.SetActive(!arena.activeSelf);
        }

        public void ToggleCamera()
        {
            gameCamera.enabled = !gameCamera.enabled;
        }

    }
}
