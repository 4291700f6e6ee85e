/*
 * Tags a GameObject with an identifier set in the inspector and read through Identifier.
 */
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Features.Tutorial.Components
{
    public class TutorialComponent : MonoBehaviour
    {
        [SerializeField] private string identifier;
        
        public string Identifier => identifier;
    }
}
