// Stand-in for AsmodeeNet.Foundation's AnalyticsItem: a metric name and its properties.
using System.Collections.Generic;

namespace AsmodeeNet.Foundation
{
    public class AnalyticsItem
    {
        private readonly Dictionary<string, object> properties;

        public AnalyticsItem(string metricName, Dictionary<string, object> properties = null)
        {
            MetricName = metricName;
            this.properties = properties ?? new Dictionary<string, object>();
        }

        public string MetricName { get; }

        public Dictionary<string, object> ToDictionary()
        {
            return new Dictionary<string, object>(properties);
        }
    }
}
