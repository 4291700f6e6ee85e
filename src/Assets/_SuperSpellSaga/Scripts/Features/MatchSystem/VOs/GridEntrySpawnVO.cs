/*
 * Bundles the inputs for spawning one grid entry: the spawn source, the owning and spawning
 * players, and an attachment. The constructor leaves the coordinates and the override flag alone,
 * so they start as null and false until a caller assigns them.
 */
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Helpers;
using Assets._SuperSpellSaga.Scripts.Features.GridSystem.Scrolls;

namespace Assets._SuperSpellSaga.Scripts.Features.MatchSystem.VOs
{
    public class GridEntrySpawnVO
    {
        public ESpawnSources Source;
        public SuperSpellPlayer Owner;
        public SuperSpellPlayer Spawner;
        public IGridEntryAttachment Attachment;

        public int? CoordinateX;
        public int? CoordinateY;
        public bool EntryOverrideAllowed;

        public GridEntrySpawnVO(ESpawnSources source, SuperSpellPlayer owner, 
            SuperSpellPlayer spawner, IGridEntryAttachment attachment)
        {
            Source = source;
            Owner = owner;
            Spawner = spawner;
            Attachment = attachment;
        }
    }
}
