/*
 * Serializable toast data: a required localization key, an optional icon sprite, and a text color
 * that defaults to white.
 */
using System;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.UISystem.VOs
{
    [Serializable]
    public class ToastVO
    {
        public string
            MessageLocaKey;

        public Sprite
            Icon;

        public Color 
            TextColor = Color.white;

        public ToastVO(string messageLocaKey)
        {
            // An empty key is rejected too, with the same ArgumentNullException.
            if (string.IsNullOrEmpty(messageLocaKey))
            {
                throw new ArgumentNullException("messageLocaKey");
            }
            
            MessageLocaKey = messageLocaKey;
        }
    }
}
