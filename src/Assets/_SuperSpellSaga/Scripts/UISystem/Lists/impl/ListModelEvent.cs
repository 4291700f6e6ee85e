/*
 * Immutable record of one list model change, holding its kind and the element index it affected.
 */
namespace Assets._SuperSpellSaga.Scripts.UISystem.Lists.impl
{
    public class ListModelEvent
    {
        public readonly EListModelEvents EvenType;
        public readonly int ElementIndex;

        public ListModelEvent(EListModelEvents evenType, int elementIndex)
        {
            EvenType = evenType;
            ElementIndex = elementIndex;
        }
    }
}
