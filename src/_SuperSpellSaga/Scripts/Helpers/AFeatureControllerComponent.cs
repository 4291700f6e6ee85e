/*
 * Base component that decides in Awake whether its feature is on. A subclass answers
 * IsFeatureEnabled; on true, the EnableFeature hook runs, which is empty unless overridden. On
 * false, the GameObject is destroyed or deactivated according to the serialized action.
 */
using UnityEngine;

namespace _SuperSpellSaga.Scripts.Helpers
{
   public abstract class AFeatureControllerComponent : MonoBehaviour
   {
      public enum EActions
      {
         Destroy,
         Disable
      }

      [SerializeField] private EActions action;

      private void Awake()
      {
         if (IsFeatureEnabled())
            EnableFeature();
         else
            DisableFeature(action);
      }

      protected abstract bool IsFeatureEnabled();

      protected virtual void EnableFeature()
      {
      }

      protected virtual void DisableFeature(EActions action)
      {
         switch (action)
         {
            case EActions.Destroy:
               Destroy(gameObject);
               break;
            case EActions.Disable:
               gameObject.SetActive(false);
               break;
         }
      }
   }
}
