/*
 * Extension that invokes an Action only when it is not null.
 */
using System;

namespace _SuperSpellSaga.Scripts.Helpers.Extensions
{
   public static class ActionExtensions
   {
      public static void TryInvoke(this Action action)
      {
         action?.Invoke();
      }
   }
}
