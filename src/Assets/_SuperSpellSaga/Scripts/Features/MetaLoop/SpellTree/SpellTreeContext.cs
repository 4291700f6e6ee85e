/*
 * An empty game context class that only derives from the shared game context type.
 */
using  Assets._SuperSpellSaga.Scripts.GameContexts;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree
{
    public class SpellTreeContext : SuperSpellSagaGameContext
    {
        public SpellTreeContext() { }
    }
}
