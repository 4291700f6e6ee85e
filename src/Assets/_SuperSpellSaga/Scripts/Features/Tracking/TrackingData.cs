/*
 * Carries one analytics event: a name plus string attributes and float metrics, both dictionaries
 * created empty so callers can Add straight away; ToString flattens everything into one line for
 * logging.
 */
using System.Collections.Generic;

namespace Assets._SuperSpellSaga.Scripts.Features.Tracking
{
    public class TrackingData
    {
        public TrackingData()
        {
            Attributes = new Dictionary<string, string>();
            Metrics = new Dictionary<string, float>();
        }

        public string TrackingName { get; set; }
        public Dictionary<string, string> Attributes { get; set; }
        public Dictionary<string, float> Metrics { get; set; }

        public override string ToString()
        {
            // Example: name "StageStart" with Stage=Forest and no metrics gives "StageStart ->
            // Attributes: (Stage:Forest),  - Metrics: ", since each pair keeps a trailing comma
            // and space.
            return string.Format("{0} -> Attributes: {1} - Metrics: {2}",TrackingName, AttributesToString(), MetricsToString());
        }

        private string AttributesToString()
        {
            // A caller may assign null to either property; this then returns an empty string
            // instead of throwing.
            if(Attributes==null)
            {
                return string.Empty;
            }

            string ToReturn = string.Empty;
            foreach (var kvp in Attributes)
            {
                ToReturn += string.Format("({0}:{1}), ", kvp.Key, kvp.Value); 
            }
            return ToReturn;
        }

        private string MetricsToString()
        {
            if (Metrics == null)
            {
                return string.Empty;
            }

            string ToReturn = string.Empty;
            foreach (var kvp in Metrics)
            {
                ToReturn += string.Format("({0}:{1}), ", kvp.Key, kvp.Value);
            }
            return ToReturn;
        }
    }
}
