/*
 * Displays a spell as a card. Init sets the card background from the spell's mana type and the
 * icon from its visuals. The tooltip action dispatches the stored spell, and Reveal fires the
 * animator trigger.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.EffectSystem.VOs;
using Assets._SuperSpellSaga.Scripts.Features.Tooltips.Signals;
using GameUtilities.Communication.Registries.impl;
using UnityEngine;

public class UIScrollObjectScript : MonoBehaviour
{
    private const string RevealedBool = "Revealed";
    private SpellDefinition spell;

    public SpriteRenderer ScrollSpriteRenderer;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private SpriteRenderer cardBackground;

    public void Init(SpellDefinition spell)
    {
        // Stops coroutines running on this component before it is reused for a new spell.
        StopAllCoroutines();
        this.spell = spell;

        cardBackground.sprite = spell.ManaType.SpellCardBackground;
        ScrollSpriteRenderer.sprite = spell.Visuals.Icon;
    }

    public void UserActionTooltip()
    {
        // Sends the spell from the last Init; before any Init it is null.
        GlobalContext.GetSignal<ShowSpellTooltipSignal>().Dispatch(spell);
    }

    public void Reveal()
    {
        this.animator.SetTrigger(RevealedBool);
    }
}
