/*
 * Serializable pair of a display name and a TokenDetailsDefinition, exposed through read-only
 * properties for TokenDefinition.Description.
 */
using System;
using Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Tokens.Definitions
{
    [Serializable]
    public class TokenDescription
    {
        [SerializeField]
        private string name;
        
        [SerializeField]
        private TokenDetailsDefinition details;

        public string Name
        {
            get { return this.name; }
        }

        public TokenDetailsDefinition Details
        {
            get { return this.details; }
        }
    }
}
