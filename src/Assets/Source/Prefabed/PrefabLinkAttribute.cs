/*
 * Property attribute for fields only; it carries no data and defines no behavior of its own.
 */
using UnityEngine;

namespace Assets.Source.Prefabed
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public sealed class PrefabLinkAttribute : PropertyAttribute
    {

    }
}
