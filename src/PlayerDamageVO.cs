/*
 * An immutable record of one damage event: the caster, the target, and two ObscuredInt amounts,
 * SourceDamage and AppliedDamage. The constructor takes the target before the caster.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class PlayerDamageVO {
    public readonly SuperSpellPlayer Caster;
    public readonly SuperSpellPlayer Target;
    public readonly ObscuredInt SourceDamage;
    public readonly ObscuredInt AppliedDamage;

    public PlayerDamageVO(SuperSpellPlayer target, SuperSpellPlayer caster, ObscuredInt sourceDamage, ObscuredInt appliedDamage) {
        SourceDamage = sourceDamage;
        AppliedDamage = appliedDamage;
        Caster = caster;
        Target = target;
    }
}
