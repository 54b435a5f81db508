// Stand-in for AsmodeeNet.Foundation's AnalyticsManager: records the items it sends and raises AnalyticsEvent.
using System;
using System.Collections.Generic;

namespace AsmodeeNet.Foundation
{
    public class AnalyticsManager
    {
        public event Action<AnalyticsItem> AnalyticsEvent;

        public readonly List<AnalyticsItem> SentItems = new List<AnalyticsItem>();

        public void LogEvent(AnalyticsItem item)
        {
            SentItems.Add(item);
            AnalyticsEvent?.Invoke(item);
        }
    }
}
