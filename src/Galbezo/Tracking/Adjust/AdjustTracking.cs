/*
 * Keeps one MonoBehaviour beside the Adjust component and sends named events through Adjust's
 * static API. On Awake, the first instance becomes Instance, survives scene loads and builds the
 * id-to-token dictionary from tokenMap. Any later instance removes itself. The static helpers need
 * that Awake to have run, and an unknown event id throws KeyNotFoundException from the dictionary
 * lookup.
 */
using System.Collections.Generic;
using System.Text;
using com.adjust.sdk;
using Galbezo.Scripts.Logger;
using UnityEngine;

namespace Galbezo.Tracking.Adjust
{
    [RequireComponent(typeof(com.adjust.sdk.Adjust))]
    public class AdjustTracking : MonoBehaviour {
        private static IGalbezoLogger LOGGER = LogManager.GetLogger(typeof(AdjustTracking));

        public bool logSentEvents;
        public EventTokenMap tokenMap;


        public static AdjustTracking Instance { get; private set; }
    #pragma warning disable 0109
        /// <summary>
        /// Reads and writes Adjust's global enabled flag rather than any state on this component.
        /// </summary>
        public new static bool trackingEnabled { 
            get { return com.adjust.sdk.Adjust.isEnabled(); } 
            set { com.adjust.sdk.Adjust.setEnabled(value); } 
        }
    #pragma warning restore 0109

        private com.adjust.sdk.Adjust adjust;
        private Dictionary<string, string> eventTokenDict;

        void Awake() {
            if (Instance == null) {
                Instance = this;
                DontDestroyOnLoad(gameObject);

                adjust = GetComponent<com.adjust.sdk.Adjust>();
                eventTokenDict = tokenMap.GetDictionary();
            } else {
                // Destroys only this component, leaving the duplicate's GameObject in place.
                Destroy(this);
            }
        }

        public static string GetEventToken(string eventId) {
            return Instance.eventTokenDict[eventId];
        }

        public static AdjustEvent NewEvent(string eventId) {
            var eventToken = Instance.eventTokenDict[eventId];
            return new AdjustEvent(eventToken);
        }

        /// <summary>
        /// The event is sent before logging, so logSentEvents changes only the console output.
        /// </summary>
        public static void Track(AdjustEvent theEvent) {
            com.adjust.sdk.Adjust.trackEvent(theEvent);

            if (Instance.logSentEvents) {
                StringBuilder builder = new StringBuilder();
                builder.Append("[AdjustTracking]: Event '").Append(theEvent.eventToken).Append("' sent");
                // Revenue is nullable, and it is logged only when set and above zero.
                if (theEvent.revenue != null && theEvent.revenue > 0) {
                    builder.Append(" (Revenue: ").Append(theEvent.revenue).Append(")");
                }
                Debug.Log(builder);
            }
        }

        public static void Track(string eventId) {
            Track(NewEvent(eventId));
        }
    }
}
