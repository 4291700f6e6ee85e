using UnityEngine;

namespace UnityUtilities.UI.api
{
    /// <summary>
    /// A text on screen whose content and color can be set.
    /// </summary>
    public interface ITextComponent
    {
        string text { get; set; }

        Color color { get; set; }
    }
}
