/*
 * Fills an info panel with an interaction name plus two element sprites and names, and removes the
 * panel if it was never filled.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

namespace Assets._SuperSpellSaga.Scripts.Game.UI
{
    public class SpellInteractionInfoPanel : MonoBehaviour
    {
        public TextMeshProUGUI InteractionTypeText;
        public Image Element1Image;
        public Image Element2Image;
        public TextMeshProUGUI Element1NameText;
        public TextMeshProUGUI Element2NameText;

        private bool isInitialized = false;

        public void Init(string interactionName, Sprite element1, string element1Name, Sprite element2, string element2Name)
        {
            InteractionTypeText.text = interactionName;
            Element1Image.sprite = element1;
            Element2Image.sprite = element2;
            Element1NameText.text = element1Name;
            Element2NameText.text = element2Name;

            isInitialized = true;
        }

        public void Start()
        {
            // Init has to be called before Unity runs Start, e.g. right after instantiation;
            // otherwise the panel's object is destroyed on its first frame.
            if (isInitialized)
                return;
            Destroy(gameObject);
        }
    }
}
