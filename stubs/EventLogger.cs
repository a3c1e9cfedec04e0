// Stand-in for the add-in's event logging library (Intel.RST.HSBS.Common). The real one writes to
// the Windows event log; this one writes to System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace Intel.RST.HSBS.Common
{
    public class EventLogger
    {
        private static readonly EventLogger instance = new EventLogger();
        private EventSource source;

        public enum EventSource
        {
            IaStorDashboardApp
        }

        public static EventLogger Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// The source under which the following messages are logged.
        /// </summary>
        public void SetCurrentEventSource(EventSource eventSource)
        {
            source = eventSource;
        }

        public void LogEventMessage(string message, EventLogEntryType type, int eventId)
        {
            Trace.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} {2}: {3}", source, type, eventId, message));
        }

        public void LogException(Exception exception, int eventId)
        {
            LogEventMessage(exception.ToString(), EventLogEntryType.Error, eventId);
        }
    }
}
