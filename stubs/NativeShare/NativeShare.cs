// Stand-in for the native share-sheet plugin: there is no device share sheet here, so a share
// request is accepted and dropped.

public static class NativeShare
{
    /// <summary>Asks the device to share a text; nothing is shown and nothing is sent.</summary>
    public static void Share(string body, string filePath = "", string url = "", string subject = "", string mimeType = "text/html", bool chooser = false, string chooserText = "Select sharing app")
    {
    }
}
