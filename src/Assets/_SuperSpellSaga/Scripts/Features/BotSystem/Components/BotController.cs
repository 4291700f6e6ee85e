/*
 * Declares a Unity component class with no members of its own.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.BotSystem.Components
{
    public class BotController : MonoBehaviour
    {
    }
}
