// Stand-in for the text library's TextMeshProUGUI: the text component of the UI, a TMP_Text that keeps
// its text and settings; nothing is drawn.
namespace TMPro
{
    public class TextMeshProUGUI : TMP_Text
    {
    }
}
