/*
 * Feature controller whose check always returns false, so Awake always applies the configured
 * disable action.
 */
using UnityEngine;

namespace _SuperSpellSaga.Scripts.Helpers
{
   public class DevelopmentFeatureController : AFeatureControllerComponent
   {
      [SerializeField] private bool showInEditor;

      protected override bool IsFeatureEnabled()
      {
         return false;
      }
   }
}
