// Stand-in for AsmodeeNet.Foundation's AnalyticsItem: a metric name and its (here empty) properties.
using System.Collections.Generic;

namespace AsmodeeNet.Foundation
{
    public class AnalyticsItem
    {
        public string MetricName { get; set; }

        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>();
        }
    }
}
