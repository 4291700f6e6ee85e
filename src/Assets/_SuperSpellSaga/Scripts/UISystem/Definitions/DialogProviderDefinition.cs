/*
 * Asset that holds a list of dialog prefabs and looks them up by exact runtime type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;

namespace Assets._SuperSpellSaga.Scripts.UISystem.Definitions
{
    [CreateAssetMenu(fileName = "Dialog Provider", menuName = "SuperSpellSaga/UI/Dialog Provider")]
    public class DialogProviderDefinition : ScriptableObject
    {
        [SerializeField]
        List<ADialog> dialogs;

        public ADialog GetDialog(Type dialogType)
        {
            // Linear search for an exact type match. The first matching prefab wins, subclasses do
            // not match, and null is returned when nothing matches.
            foreach (var dialog in dialogs)
            {
                if (dialog.GetType() == dialogType)
                {
                    return dialog;
                }
            }

            return null;
        }

        public IEnumerable<ADialog> GetDialogs()
        {
            // Returns the serialized list itself, not a copy.
            return dialogs;
        }
    }

}
