/*
 * Shows a character's health number as text on a TextMeshPro label, written through ToString each
 * time SetHealth is called.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using CodeStage.AntiCheat.ObscuredTypes;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.MetaLoop.SpellTree.View
{
    public class CharacterHealthWidget : AWidget
    {
        [SerializeField]
        private TextMeshProUGUI healthTxt;
        public void SetHealth(ObscuredInt health)
        {
            healthTxt.text = health.ToString();
        }
    }
}
