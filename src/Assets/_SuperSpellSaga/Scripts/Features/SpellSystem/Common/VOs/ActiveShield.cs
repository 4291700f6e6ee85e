/*
 * Shield record whose power is set once at construction. ShieldModel compares this power to pick
 * the strongest shield.
 */
namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.VOs
{
    public class ActiveShield
    {
        public ActiveShield(int shieldPower)
        {
            ShieldPower = shieldPower;
        }

        public int ShieldPower { get; private set; }
    }
}
