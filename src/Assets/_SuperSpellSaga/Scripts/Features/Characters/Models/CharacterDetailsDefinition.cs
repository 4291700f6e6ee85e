/*
 * Holds a character's descriptive texts (name, subtitle, sex, story, extra info) as serialized
 * ObscuredString fields. The Unity inspector sets them, and only read-only properties expose them.
 * ObscuredString keeps the values obscured in memory, and nothing in the class changes them after
 * deserialization.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Characters.Models
{
    /// <summary>
    /// Serializable so that another asset can embed it as an inspector field, as
    /// CharacterDefinition does with its details.
    /// </summary>
    [System.Serializable]
    public class CharacterDetailsDefinition
    {
        [SerializeField]
        private ObscuredString characterName;

        [SerializeField]
        private ObscuredString characterSubtitle;

        [SerializeField]
        private ObscuredString characterSex;

        [SerializeField]
        private ObscuredString story;

        [SerializeField]
        private ObscuredString additionalInfo;

        public ObscuredString CharacterName => characterName;

        public ObscuredString CharacterSubtitle => characterSubtitle;

        public ObscuredString CharacterSex => characterSex;

        public ObscuredString Story => story;

        public ObscuredString AdditionalInfo => additionalInfo;
    }
}
