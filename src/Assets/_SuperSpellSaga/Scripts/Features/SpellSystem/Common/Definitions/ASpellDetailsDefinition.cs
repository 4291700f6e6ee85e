/*
 * Abstract ScriptableObject base for spell detail assets that keeps a serialized header, exposed
 * read-only, and leaves the icon and a level-dependent localized message to subclasses.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    public abstract class ASpellDetailsDefinition : ScriptableObject
    {
        [SerializeField]
        private string header;
        [SerializeField]
        private Sprite icon;
        
        public string Header { get{ return header; } }
        public abstract Sprite Icon { get; }

        public abstract string LocalizeMessage(int spellLevel);
    }
}
