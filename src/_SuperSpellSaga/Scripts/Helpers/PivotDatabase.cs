/*
 * Static name-to-Transform registry shared across the whole program. Registering an existing name
 * overwrites the previous transform, and looking up an unknown name logs a warning and returns
 * null. UseAsPivot registers a transform and hooks its GameObjectObserver destroy signal, so the
 * name is removed automatically when the object goes away.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityUtilities.Common;
using UnityUtilities.Extensions;

namespace _SuperSpellSaga.Scripts.Helpers
{
   public static class PivotDatabase
   {
      private static Dictionary<string, Transform> pivots = new Dictionary<string, Transform>();

      public static void RegisterPivot(string name, Transform pivot)
      {
         pivots[name] = pivot;
      }

      public static void UnregisterPivot(string name)
      {
         pivots.Remove(name);
      }

      public static Transform GetPivot(string pivotName)
      {
         Transform pivot = null;
         if (!pivots.TryGetValue(pivotName, out pivot))
         {
            Debug.LogWarning("Could not find pivot " + pivotName);
         }

         return pivot;
      }

      public static void UseAsPivot(this Transform transform, string name)
      {
         RegisterPivot(name, transform);
         var goObserver = transform.RequireComponent<GameObjectObserver>();
         // The listener removes the name only while it still maps to this transform.
         goObserver.OnDestroySignal.AddListener(() =>
         {
            Transform current;
            if (pivots.TryGetValue(name, out current) && ReferenceEquals(current, transform))
            {
               UnregisterPivot(name);
            }
         });
      }
   }
}
