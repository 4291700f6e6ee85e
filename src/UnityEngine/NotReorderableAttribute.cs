/*
 * Property attribute for fields, declared in the UnityEngine namespace; it has no members, is
 * inherited, and can be applied once per field.
 */
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class NotReorderableAttribute : PropertyAttribute {

    }
}
