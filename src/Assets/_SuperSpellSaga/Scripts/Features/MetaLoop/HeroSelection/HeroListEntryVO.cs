/*
 * Plain data pairing a Character with a flag for whether it is selected.
 */
using Assets._SuperSpellSaga.Scripts.Features.Characters.Models;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.HeroSelection
{
    public class HeroListEntryVO
    {
        public Character Character;
        public bool IsSelected;
    }
}
