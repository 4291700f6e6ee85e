/*
 * Base for spell-detail row handlers that holds their widget. Dispose hands the widget back, and
 * Update does nothing unless a subclass overrides it.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop
{
    public class SpellDetailHandler
    {
        protected readonly SpellDetailsEntryWidget widget;
        public SpellDetailHandler(SpellDetailsEntryWidget widget)
        {
            this.widget = widget;
        }

        public SpellDetailsEntryWidget Dispose()
        {
            return widget;
        }

        public virtual void Update(int spellLevel, bool upgradeAvailable)
        {
        }
    }
}
