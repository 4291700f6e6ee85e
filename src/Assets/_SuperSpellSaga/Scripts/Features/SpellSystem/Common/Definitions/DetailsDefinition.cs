/*
 * Plain details asset made from the editor's asset menu, holding a header, message and icon set in
 * the inspector and exposed only through read-only properties.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Assets._SuperSpellSaga.Scripts.Features.SpellSystem.Common.Definitions
{
    [CreateAssetMenu(fileName="Details_", menuName="SuperSpellSaga/Common/Details", order=1)]
    public class DetailsDefinition : ScriptableObject
    {
        #region inspector
        [SerializeField]
        private string header;
        [SerializeField]
        private string message;
        [SerializeField]
        private Sprite icon;
        #endregion
        public string Header { get { return header; } }
        public string Message { get { return message; } }
        public Sprite Icon { get { return icon; } }
    }
}
