using System.Text;

namespace ClassExtensions.Extensions
{
    /// <summary>
    /// Provides extensions methods for the <see cref="StringBuilder"/> class.
    /// The extensions defined here serve for the creation 
    /// of strings using Unity's rich text format.
    /// <para/>
    /// see https://docs.unity3d.com/Manual/StyledText.html to find out which ones
    /// exist.
    /// </summary>
    /// All methods here are documented as seen in the Unity3d-Reference.
    public static class StringBuilderExtensions
    {
        /// <summary>
        /// Format: &lt;b>Text to be displayed in bold&lt;/b>
        /// The data between the tags should be rendered bold.
        /// </summary>
        public static StringBuilder StartBold(this StringBuilder builder)
        {
            // Every Start call needs its matching End call, closed in reverse order of opening,
            // e.g. StartBold().StartItalic() … EndItalic().EndBold(); returning the builder allows
            // this chaining.
            return builder.Append("<b>");
        }

        /// <summary>
        /// Format: &lt;b>Text to be displayed in bold&lt;/b>
        /// The data between the tags should be rendered bold.
        /// </summary>
        public static StringBuilder EndBold(this StringBuilder builder)
        {
            return builder.Append("</b>");
        }

        /// <summary>
        /// Format: &lt;i>Text to be displayed in italics&lt;/i>
        /// The data between the tags should be rendered in italics.
        /// </summary>
        public static StringBuilder StartItalic(this StringBuilder builder)
        {
            return builder.Append("<i>");
        }

        /// <summary>
        /// Format: &lt;i>Text to be displayed in italics&lt;/i>
        /// The data between the tags should be rendered in italics.
        /// </summary>
        public static StringBuilder EndItalic(this StringBuilder builder)
        {
            return builder.Append("</i>");
        }

        /// <summary>
        /// Format: &lt;color=#ff0000>Text to be displayed as red&lt;/color>
        /// The data between the tags should be rendered with the specified color.
        /// 
        /// Color can be specified either as a named color (eg "red"), or as
        /// an RGB triplet with the standard hexadecimal notation RRGGBBAA.
        /// See the Color class for a list of named colors.
        /// </summary>
        public static StringBuilder StartColor(this StringBuilder builder, string hexColor)
        {
            // hexColor is inserted unchanged with no validation; a hex value needs its leading
            // '#', as in "#ff0000", while a name such as "red" is used as is.
            return builder.Append("<color=").Append(hexColor).Append(">");
        }

        /// <summary>
        /// Format: &lt;color=#ff0000>Text to be displayed as red&lt;/color>
        /// The data between the tags should be rendered with the specified color.
        /// 
        /// Color can be specified either as a named color (eg "red"), or as
        /// an RGB triplet with the standard hexadecimal notation RRGGBBAA.
        /// See the Color class for a list of named colors.
        /// </summary>
        public static StringBuilder EndColor(this StringBuilder builder)
        {
            // Closes only the innermost open color, so nested colors need one EndColor each.
            return builder.Append("</color>");
        }
    }
}
