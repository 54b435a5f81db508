// Stand-in for AsmodeeNet.Foundation's CoreApplication: holds the analytics manager.
namespace AsmodeeNet.Foundation
{
    public class CoreApplication
    {
        private static readonly CoreApplication instance = new CoreApplication();

        public static CoreApplication Instance { get { return instance; } }

        public AnalyticsManager AnalyticsManager { get; } = new AnalyticsManager();
    }
}
