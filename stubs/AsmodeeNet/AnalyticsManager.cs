// Stand-in for AsmodeeNet.Foundation's AnalyticsManager: the event the project listens to.
using System;

namespace AsmodeeNet.Foundation
{
    public class AnalyticsManager
    {
        public event Action<AnalyticsItem> AnalyticsEvent;
    }
}
