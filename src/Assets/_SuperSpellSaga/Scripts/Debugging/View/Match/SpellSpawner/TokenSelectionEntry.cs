/*
 * One button-backed entry in the token list: SetData stores the definition and shows its icon, and
 * Select sends that definition through the signal the owning panel assigned.
 */
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;
using UnityUtilities.Communication.Signals.impl;
using UnityUtilities.UI.impl;

namespace Assets._SuperSpellSaga.Scripts.Debugging.View.Match.SpellSpawner
{
    [RequireComponent(typeof(Button))]
    public class TokenSelectionEntry : ARendererComponent<TokenDefinition>
    {
        [SerializeField]
        private Image icon;

        public Signal<TokenDefinition> SelectionSignal { get; set; }
        public Button Button => GetComponent<Button>();

        private TokenDefinition tokenDefinition;

        public void Select()
        {
            // Needs SelectionSignal to be set by the panel and SetData to be called first.
            SelectionSignal.Dispatch(tokenDefinition);
        }

        public override void SetData(TokenDefinition data)
        {
            tokenDefinition = data;
            icon.sprite = data.Visuals.Icon;
        }
    }
}
