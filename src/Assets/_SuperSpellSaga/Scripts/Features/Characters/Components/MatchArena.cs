/*
 * Declares a MonoBehaviour with no fields or methods, so attaching it adds no behaviour of its
 * own.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Components
{
    public class MatchArena : MonoBehaviour
    {
    }
}
