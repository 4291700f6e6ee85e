// Stand-in for the Adjust SDK's event: its token and the revenue it carries (none unless set).
namespace com.adjust.sdk
{
    public class AdjustEvent
    {
        public AdjustEvent(string eventToken)
        {
            this.eventToken = eventToken;
        }

        public string eventToken { get; }

        public double? revenue { get; }
    }
}
