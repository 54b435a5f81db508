// Stand-in for the studio's Root framework: the settings inspector's field attributes.
using System;

namespace Root.Settings.Internal
{
    [AttributeUsage(AttributeTargets.Field)]
    public class DownloadSourcesOnToggleAttribute : Attribute
    {
        public DownloadSourcesOnToggleAttribute(string source)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class NotifyPSSettingsOnValueChangeAttribute : Attribute
    {
    }
}
