/*
 * Turns a TimeSpan into a Unity WaitForSeconds, narrowing TotalSeconds to float; the resulting
 * wait runs in scaled game time.
 */
using System;
using UnityEngine;

namespace UnityUtilities.Extensions
{
    public static class TimeSpanExtensions
    {
        public static WaitForSeconds ToYieldInstruction(this TimeSpan timeSpan)
        {
            return new WaitForSeconds((float) timeSpan.TotalSeconds);
        }
    }
}
