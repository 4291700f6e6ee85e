using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Animations
{
    /// <summary>
    /// The stage point step of the match reward replay; the match reward animator holds one in
    /// its scene but plays none of it.
    /// </summary>
    public class StagePointRewardAnimation : MonoBehaviour
    {
    }
}
