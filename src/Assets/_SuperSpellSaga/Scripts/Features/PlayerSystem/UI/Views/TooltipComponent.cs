/*
 * An empty MonoBehaviour that declares no fields or methods of its own.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.PlayerSystem.UI.Views {
    public class TooltipComponent : MonoBehaviour {
    }
}
