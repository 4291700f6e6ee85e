/*
 * Plain Unity UI Text exposed through ITextComponent, adding no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityUtilities.UI.api;

namespace UnityUtilities.UI.impl
{
    public class UnityTextComponent : Text, ITextComponent
    {
    }
}
