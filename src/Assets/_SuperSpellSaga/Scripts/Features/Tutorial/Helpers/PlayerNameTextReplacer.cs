/*
 * Puts the player's name into a label on every enable. It always works from the text captured in
 * Awake, so repeated enables start from the original placeholder.
 */
using Assets._SuperSpellSaga.Scripts.Features.LocalPlayer.Models;
using GameUtilities.Communication.Registries.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Helpers
{
    public class PlayerNameTextReplacer : MonoBehaviour
    {
        [SerializeField]
        private TextMeshProUGUI txt;
        private string originalText;

        [SerializeField]
        private string keyToReplace = " #playername#";

        private void Awake()
        {
            originalText = txt.text;
        }

        private void OnEnable()
        {
            if ( GlobalContext.GetModel<IGameState>() != null )
            {
                txt.text = originalText.Replace( keyToReplace, GlobalContext.GetModel<IGameState>().PlayerName );
            }
        }   
    }
}
