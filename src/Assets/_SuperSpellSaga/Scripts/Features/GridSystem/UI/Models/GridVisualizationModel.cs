/*
 * Shared set of spell definitions. GridVisualizer creates one and passes the same instance to each
 * entry visualizer it sets up.
 */
using System.Collections.Generic;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;

namespace Assets._SuperSpellSaga.Scripts.Features.GridSystem.UI.Models
{
    public class GridVisualizationModel
    {
        public readonly HashSet<SpellDefinition> SpawnedSpells = new HashSet<SpellDefinition>();
    }
}
