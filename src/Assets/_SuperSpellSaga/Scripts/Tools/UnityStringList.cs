/*
 * A ScriptableObject asset, made from the editor's Create menu, that holds an editor-filled string
 * list; List returns the serialized list itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.Tools
{
    [CreateAssetMenu(fileName = "UnityStringList", menuName = "SuperSpellSaga/Collections/String List", order = 1)]
    public class UnityStringList : ScriptableObject
    {
        [SerializeField] private List<string> list;

        public List<string> List
        {
            get { return list; }
        }
    }
}
