// Stand-in for the studio's Root framework: the settings inspector's field attributes.
using System;

namespace Root.Settings.Internal
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DownloadSourcesOnToggleAttribute : Attribute
    {
        public DownloadSourcesOnToggleAttribute(params object[] sources)
        {
            Sources = sources;
        }

        public object[] Sources { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class NotifyPSSettingsOnValueChangeAttribute : Attribute
    {
    }
}
