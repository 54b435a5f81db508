// Stand-in for the online SDK's logger settings (RentaBex.Common.Plugin.Utils.AsmoLogger).
namespace RentaBex.Common.Plugin.Utils.AsmoLogger
{
    public enum Severity
    {
        Log,
        Warning
    }

    public static class AsmoLogger
    {
        public static Severity LogLevel { get; set; } = Severity.Log;
    }
}
