/*
 * Requests a new grid entry for a target player by dispatching a spawn signal. The incoming
 * attachment serves only as a template: a fresh attachment of the same kind is built, so the
 * spawned entry does not share the caller's instance. An optional coordinate fixes the spawn
 * position.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls.impl;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Signals;
using Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tutorial;
using GameUtilities.Communication.Registries.impl;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectComponents
{
    public class SpawnGridEntryComponent
    {
        public SpawnGridEntryComponent()
        {
        }

        public SuperSpellPlayer Caster { get; set; }

        public SuperSpellPlayer Spawner { get; set; }

        public void Execute(SuperSpellPlayer caster, SuperSpellPlayer target, ESpawnSources source,
            IGridEntryAttachment attachment, GridCoordinateVO coordinate = null)
        {
            GridEntrySpawnVO data = new GridEntrySpawnVO(source, target, caster, CreateAttachment(attachment));

            // Without a coordinate, CoordinateX and CoordinateY keep whatever values
            // GridEntrySpawnVO sets by default.
            if (coordinate != null)
            {
                data.CoordinateX = coordinate.X;
                data.CoordinateY = coordinate.Y;
            }

            GlobalContext.GetSignal<SpawnGridEntrySignal>().Dispatch(data);
        }

        private IGridEntryAttachment CreateAttachment(IGridEntryAttachment attachment)
        {
            // Spell and token attachments are cast to their concrete types. Any other type falls
            // through to a mana attachment built from its ManaType.
            if (attachment.Type == EAttachmentTypes.Spell)
            {
                return new SpellEntryAttachment(((SpellEntryAttachment)attachment).Spell);
            }
            else if (attachment.Type == EAttachmentTypes.Token)
            {
                TokenEntryAttachment srcDef = (TokenEntryAttachment)attachment;
                // The new token's owner is the Caster property, not the caster argument of
                // Execute. Caster must therefore be set before Execute when token attachments are
                // spawned.
                return new TokenEntryAttachment(Caster, srcDef.Definition, srcDef.TokenLevel);
            }

            return new ManaEntryAttachment(attachment.ManaType);
        }
    }
}
