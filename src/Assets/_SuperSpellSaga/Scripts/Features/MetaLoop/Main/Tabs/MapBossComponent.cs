/*
 * Marker whose transform AreaMapWidget uses to place the boss widget and boss visuals.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.Main.Tabs
{
    public class MapBossComponent : MonoBehaviour
    {
    }
}
