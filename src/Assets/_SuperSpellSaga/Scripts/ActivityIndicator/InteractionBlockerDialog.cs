/*
 * Dialog type that derives from ADialog and adds no members of its own.
 */
using Assets._SuperSpellSaga.Scripts.UISystem.View.impl;
using TMPro;
using UnityEngine;

namespace Assets._SuperSpellSaga.Scripts.ActivityIndicator
{
   public class InteractionBlockerDialog : ADialog
   {
   }
}
