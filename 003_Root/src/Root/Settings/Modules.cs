/*
 * Holds Unity-serialized module switches grouped by platform, which the inspector shows and edits
 * through private SerializeField fields while code reads them through getters. Shared carries the
 * cross-platform switches plus a SavingSettings object, Mobile and StandAlone each carry one
 * saving flag, and Console declares nothing.
 */
using UnityEngine;


namespace Root.Settings
{
    public class Modules
    {
        [System.Serializable]
        public class Shared
        {
            [Internal.DownloadSourcesOnToggle("Shared-Saving-Main")]
            [Tooltip("If enabled, Saving feature will be active within your game.")]
            [SerializeField]
            private bool m_usesSavingModule;

            [Internal.DownloadSourcesOnToggle("Shared-Tweening")]
            [Tooltip("If enabled, Tweening feature will be active within your game.")]
            [SerializeField]
            private bool m_usesTweeningModule = false;

            [Internal.DownloadSourcesOnToggle("Shared-ConsoleTools")]
            [Tooltip("Module to tweak the console and set customized commands.")]
            [SerializeField]
            private bool m_usesConsoleToolsModule = false;

            [Tooltip("Module to load json data from an url.")]
            [Internal.DownloadSourcesOnToggle("Shared-DataLoader")]
            [SerializeField]
            private bool m_usesDataLoaderModule = false;

            /// <summary>
            /// Created inline so Saving returns an instance even on a freshly constructed Shared.
            /// </summary>
            [SerializeField]
            private SavingSettings m_saveSettings = new SavingSettings();

            /// <summary>
            /// Getters only: values change through the serialized fields in the inspector, not from
            /// code.
            /// </summary>
            public bool UsesSaving { get { return m_usesSavingModule; } }
            public SavingSettings Saving { get { return m_saveSettings; } }

            public bool UsesTweening { get { return m_usesTweeningModule; } }
            public bool UsesDataLoader {  get { return m_usesDataLoaderModule; } }
        }
        [System.Serializable]
        public class Mobile
        {
            /// <summary>
            /// Unlike the Shared switches, this flag carries NotifyPSSettingsOnValueChange rather
            /// than a DownloadSourcesOnToggle key.
            /// </summary>
            [Internal.NotifyPSSettingsOnValueChange]
            [Tooltip("If enabled, Saving feature will be active within your game.")]
            [SerializeField]
            private bool m_uses;
            /// <summary>
            /// Exposes the single m_uses flag as UsesSaving; StandAlone repeats this shape.
            /// </summary>
            public bool UsesSaving { get { return m_uses; } }
        }

        [System.Serializable]
        public class StandAlone
        {
            [Tooltip("If enabled, Saving feature will be active within your game.")]
            [Internal.NotifyPSSettingsOnValueChange]
            [SerializeField]
            private bool m_uses;
            public bool UsesSaving { get { return m_uses; } }
        }

        /// <summary>
        /// Marked serializable but has no members, so it stores nothing.
        /// </summary>
        [System.Serializable]
        public class Console
        {

        }

    }
}
