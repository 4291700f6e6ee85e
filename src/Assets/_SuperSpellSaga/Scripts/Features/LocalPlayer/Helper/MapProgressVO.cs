/*
 * A mutable record of a map position, holding the area and stage both as an index and as a
 * definition, plus stage points.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Helper
{
    using Assets._SuperSpellSaga.Scripts.Meta.Definitions;

    public class MapProgressVO
    {
        public int areaIndex = 0;
        public AreaDefinition area = null;
        public int stageIndex = 0;
        public StageDefinition stage = null;
        public int stagePoints = 0;
    }
}
