/*
 * Writes a signed number or arbitrary text into a TextMeshPro label with a chosen colour.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Assertions;

namespace Assets._SuperSpellSaga.Scripts.Game.UI
{
    public class CharacterNumberEffectScript : MonoBehaviour
    {
        public Color Positive;
        public Color Negative;
        public Color Neutral;
        public TextMeshProUGUI TextField;

        public void Init(int number, bool keepDefaultColor = false)
        {
            Color32 color = TextField.color;

            if (!keepDefaultColor)
            {
                // Zero takes the Negative colour yet gets a '+' sign below; e.g. 0 shows "+0" in
                // Negative, -5 shows "-5".
                color = number > 0 ? Positive : Negative;
            }

            string signText = number >= 0 ? "+" : "-";
            Init(signText + Mathf.Abs(number).ToString(), color);
        }

        public void Init(string text, Color color)
        {
            TextField.color = color;
            TextField.text = text;
        }
    }
}
